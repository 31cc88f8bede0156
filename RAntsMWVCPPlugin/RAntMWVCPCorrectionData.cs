/*
 * Keeps one suspicion coefficient per index. Each coefficient starts at 1 and shrinks
 * geometrically each time LooseSuspision is called for its index.
 */
using System;
using RAntsPluginInterface.RAntSystem;

namespace RAntsMWVCPPlugin
{
     class RAntMWVCPCorrectionData:RAntAbstractCorrectionData
    {
        double[] mCorrectionCoefficients;
        double mLooseSuspicionCoef;
        int mNumberOfCoefficients;
        void DefaultValueOfSuspision()
        {
            // Each call multiplies by 0.90, so three calls leave 0.9^3 = 0.729.
            mLooseSuspicionCoef = 0.90;
        }
        /// <summary>
        /// Allocates no array, so SetNumberOfCoefficients must run before any lookup.
        /// </summary>
        public RAntMWVCPCorrectionData()
        {
            DefaultValueOfSuspision();

        }
        public RAntMWVCPCorrectionData(int Size) 
        {
            DefaultValueOfSuspision();
            SetNumberOfCoefficients(Size);
        }

        private RAntMWVCPCorrectionData(double nLooseSuspicionCoef)
        {
            mLooseSuspicionCoef = nLooseSuspicionCoef;
        }

        public override void SetNumberOfCoefficients(int nNumberOfCoefficients)
        {
            mNumberOfCoefficients = nNumberOfCoefficients;
            mCorrectionCoefficients = new double[mNumberOfCoefficients];
            // Reallocates the array and sets every coefficient back to 1.
            ResetSuspision();
        }

        public override void LooseSuspision(int Index)
        {
            mCorrectionCoefficients[Index] *= mLooseSuspicionCoef;
         }
        public override double GetSuspicion(int Index)
        {
            return mCorrectionCoefficients[Index];
        }

        public override void ResetSuspision()
        {
            for (int i = 0; i < mNumberOfCoefficients; i++)
                mCorrectionCoefficients[i] = 1;

        }
     }
}
