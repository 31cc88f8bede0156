/*
 * Base correction data with neutral defaults: five destructions per pass, suspicion 1.0
 * everywhere, and no-op state changes. Subclasses override the suspicion methods to keep real
 * per-node values.
 */
using System;

namespace RAntSystem
{
    class RAntAbstractCorrectionData
    {
        private int mNumberOfDestruction;
        public int NumberOfDestruction
        {
            get
            {
                return mNumberOfDestruction;
            }
            set
            {
                mNumberOfDestruction = value;
            }
        }
        public RAntAbstractCorrectionData()
        {
            // DestroyMinQuality uses this as its upper bound on nodes weakened per correction.
            mNumberOfDestruction = 5;
        }
        public virtual double CheckSuspicion(int Index)
        {
            return 1.0;
        }
        public virtual void ResetSuspision()
        {
        }
        public virtual void LooseSuspision(int Index)
        {
        }
        public virtual double GetSuspicion(int Index)
        {
            return 1.0;
        }
        public virtual void SetNumberOfCoefficients(int nNumberOfCoefficients)
        {
        }
    }
}
