using System;

namespace RAntsPluginInterface.RAntSystem
{
    /// <summary>
    /// a class which describes a path in a graph
    /// </summary>
    public class RAntAbstractGraphPath
    {//tego nie mozna jakos abstrachowac gdyz moze byc wypelniony roznymi typami przeszukiwania
        //struktura danychwektor indexow wezolow
        //wartosc sciezki

        /// <summary>
        /// structure with visited nodes
        /// </summary>
        protected int[] mPath;
        /// <summary>
        /// length of path
        /// </summary>
        protected int mCurrentStep;
        /// <summary>
        /// value of path
        /// </summary>
        protected double mValue;

        /// <summary>
        /// reset path
        /// </summary>
        public virtual void ResetPath()
        {
            
            // Only the step count is rewound. Old entries stay in mPath beyond CurrentStep and are
            // overwritten by later AddPoint calls.
            mCurrentStep= 0;
        }

        /// <summary>
        /// gets element from structure at index
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        public virtual int GetElement(int Index)
        {
            // The index is not checked against CurrentStep. Past it, stale or zero entries come
            // back; past the array length, it throws.
            return mPath[Index];
        }

        /// <summary>
        /// set and  get value
        /// </summary>
        public double Value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        /// <summary>
        /// set and get length of a path
        /// </summary>
        public int CurrentStep
        {
            get { return mCurrentStep; }
            set { mCurrentStep = value; }
        }
        /// <summary>
        /// basic constructor);
        /// </summary>
        public RAntAbstractGraphPath()
        {
            mPath = new int[50];
            CurrentStep = 0;
        }
        /// <summary>
        /// constructor with size;
        /// </summary>
        /// <param name="PathSize"></param>
        public RAntAbstractGraphPath(int PathSize)
        {
            mPath = new int[PathSize];
            CurrentStep = 0;
        }
        /// <summary>
        /// reset
        /// </summary>
        public virtual void Reset()
        {

            CurrentStep = 0;
        }

        /// <summary>
        /// /reset and set statr index
        /// </summary>
        /// <param name="MaxIndex"></param>
        public virtual void ResetPath(int MaxIndex)
        {
            // The start node is drawn from [0, MaxIndex), so MaxIndex must be positive.
            Random Rand = new Random();
            CurrentStep = 0;
            AddPoint(Rand.Next(MaxIndex));
        }

        /// <summary>
        /// add point to a structure increment current step, increment size of structure if needed
        /// </summary>
        /// <param name="NewPoint"></param>
        public virtual void AddPoint(int NewPoint)
        {
            // Grows by 50 slots when full, e.g. 50 stored entries become an array of 100, so
            // adding never runs out of room.
            if (CurrentStep >= mPath.Length)
                Array.Resize<int>(ref mPath, mPath.Length + 50);
            mPath[CurrentStep] = NewPoint;
            CurrentStep++;
        }

        /// <summary>
        /// depp copy method - copies structure, path become the same than path new
        /// </summary>
        /// <param name="New"></param>
        public virtual void Copy(RAntAbstractGraphPath New)
        {
        // Reallocates only when the source array is longer. Otherwise the existing array is kept,
        // and entries past New.CurrentStep keep their old values.
        if (New.mPath.Length > mPath.Length)
            {
                mPath = new int[New.mPath.Length];

            }
            for (int i = 0; i < New.CurrentStep; i++)
            {
                mPath[i] = New.mPath[i];
            }
            CurrentStep = New.CurrentStep;
            mValue = New.mValue;
        }

        /// <summary>
        /// get the structure
        /// </summary>
        /// <returns></returns>
        public virtual int[] GetElements()
        {
           // Returns the internal array, not a copy. Its length can exceed CurrentStep, so only
           // the first CurrentStep entries are meaningful, and writes through it change this path.
           return mPath;
        }
        /// <summary>
        /// get the last element from a structure
        /// </summary>
        /// <returns></returns>
        public virtual int GetCurrentElement()
        {
          
            // An empty path reports node 0, which cannot be told apart from a path ending at node
            // 0.
            if (CurrentStep == 0)
                return 0;
            else
                return mPath[CurrentStep - 1];
        }
    }
}
