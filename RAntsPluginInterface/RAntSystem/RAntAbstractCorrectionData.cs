using System;
using System.Drawing.Design;

namespace RAntsPluginInterface.RAntSystem
{
    /// <summary>
    /// base class for correction pheromone edges on edges suspected to be in a local minimum.  
    /// 
    /// </summary>
    public class RAntAbstractCorrectionData
    {
        //this class is for correction of heuristics, in case when the system is not optimizing anymore and is in the local minimum

        #region members

        private int mNumberOfDestruction;

        #endregion

        #region properties


         /// <summary>
        /// how many destructions coefficents would you like to calucalte
        /// </summary>
        public int NumberOfDestruction
        {
            get { return mNumberOfDestruction; }
            set { mNumberOfDestruction = value; }
        }


        #endregion

        #region methods

        public RAntAbstractCorrectionData()
        {
            // The default is 5 destruction coefficients.
            mNumberOfDestruction = 5;

        }

        /// <summary>
        /// for constatnt graph we want to rember corrections so that we can correct graph next time
        /// </summary>
        /// <returns></returns>
        public virtual double CheckSuspicion(int Index)
        {
            // The base class returns 1.0 for every index, and the other virtual members do
            // nothing. Subclasses supply the actual correction.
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
        #endregion

    }
}
