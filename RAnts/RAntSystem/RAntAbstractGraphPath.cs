/*
 * Stores a sequence of node indexes in a buffer that grows by 50 entries when full. CurrentStep
 * counts the valid entries, and Value holds a score set by callers or subclasses. ResetPath(int)
 * starts a new path at a random node through the virtual AddPoint, so subclasses see the start
 * point as an ordinary addition. Entries beyond CurrentStep are stale, yet GetElements returns the
 * whole buffer including them.
 */
using System;

namespace RAntSystem
{
    class RAntAbstractGraphPath 
    {
        protected int[] mPath;
        protected int mCurrentStep;
        protected double mValue;

        public virtual void ResetPath()
        {
            mCurrentStep = 0;
        }
        public virtual int GetElement(int Index)
        {

            return mPath[Index];
        }

        public double Value
        {
            get
            {
                return mValue;
            }
            set
            {
                mValue = value;
            }
        }

        public int CurrentStep
        {
            get
            {
                return mCurrentStep;
            }
            set
            {
                mCurrentStep = value;
            }
        }
       
        public RAntAbstractGraphPath()
        {
            mPath = new int[50];
            CurrentStep = 0;
        }

        public RAntAbstractGraphPath(int PathSize)
        {
            
            mPath = new int[PathSize];
            CurrentStep = 0;
        }

        public virtual void Reset()
        {
            CurrentStep = 0;
        }


        public virtual void ResetPath(int MaxIndex)
        {
            System.Random r = new System.Random();
            CurrentStep = 0;
            // The start node is drawn from 0 to MaxIndex - 1 by an unseeded Random.
            AddPoint(r.Next(MaxIndex));

        }
        public virtual void AddPoint(int NewPoint)
        {
            if (!(CurrentStep < mPath.Length)) Array.Resize(ref mPath, mPath.Length + 50);

            mPath[CurrentStep] = NewPoint;
            CurrentStep += 1;
        }
        public virtual void Copy(RAntAbstractGraphPath New)
        {
            // The buffer only ever grows here, never shrinks. Only the first CurrentStep entries
            // of the source are copied, along with its value.
            if (New.mPath.Length > mPath.Length)
            {
                mPath = new int[New.mPath.Length];
            }
                     
                
            for (int i = 0; i < New.CurrentStep; i++ )
            {
                mPath[i] = New.mPath[i];
             }
            CurrentStep = New.CurrentStep;
            mValue = New.mValue;
        }

        public virtual int[] GetElements()
        {
            return mPath;
        }

        public virtual int GetCurrentElement()
        {
            // An empty path reports node 0, the same as a path that ends at node 0.
            if (CurrentStep == 0) return 0;
            else return mPath[CurrentStep - 1];
        }
    }
}
