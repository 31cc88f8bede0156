/*
 * Per-node suspicion store for MCS correction. Coefficients start at 1.0 and shrink by a constant
 * factor each time a node is chosen for destruction. The colony multiplies node scores by these
 * values.
 */
using System;

namespace RAntSystem.MCS
{
    class RAntMCSCorrectionData: RAntAbstractCorrectionData
    {
        private double[] mCorrectionCoefficients;
        private double mLooseSuspicionCoef;
        private int mNumberOfCoefficients;
        private void DefaultValueOfSuspision()
        {
            mLooseSuspicionCoef = 0.9;
        }
        /// <summary>
        /// The coefficient array stays null until SetNumberOfCoefficients is called.
        /// </summary>
        public RAntMCSCorrectionData()
        {
            DefaultValueOfSuspision();
        }
        public RAntMCSCorrectionData(int Size)
        {
            DefaultValueOfSuspision();
            SetNumberOfCoefficients(Size);
        }
        private RAntMCSCorrectionData(double nLooseSuspicionCoef)
        {
            mLooseSuspicionCoef = nLooseSuspicionCoef;
        }
        /// <summary>
        /// Reallocating discards all earlier suspicion and resets every entry to 1.0.
        /// </summary>
        public override void SetNumberOfCoefficients(int nNumberOfCoefficients)
        {
            mNumberOfCoefficients = nNumberOfCoefficients;
            mCorrectionCoefficients = new double [mNumberOfCoefficients];
            ResetSuspision();
        }
        public override void LooseSuspision(int Index)
        {
            // With the default 0.9, two calls leave an entry at 0.81.
            mCorrectionCoefficients[Index] *= mLooseSuspicionCoef;
        }
        public override double GetSuspicion(int Index)
        {
            return mCorrectionCoefficients[Index];
        }
        public override void ResetSuspision()
        {
            for (int i = 0; i < mNumberOfCoefficients; i++)
                mCorrectionCoefficients[i] = 1.0;
        }
    }
}
