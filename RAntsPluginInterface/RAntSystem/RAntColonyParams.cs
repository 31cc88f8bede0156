/*
 * Holds an ant colony's tunable numbers as plain settable properties, each backed by a private
 * field and seeded in the constructor; the class checks no ranges and does not use the values
 * itself.
 */
namespace RAntsPluginInterface.RAntSystem
{
    public class RAntColonyParams
    {
        private double mAlfa;

        private double mBeta;

        private double mExploration;

        private double mEvaporationLocal;

        private double mEvaporationGlobal;

        private double mEvaporationLocalConst;

        public double Exploration
        {
            get { return mExploration; }
            set { mExploration = value; }
        }

        public double EvaporationGlobal
        {
            get { return mEvaporationGlobal; }
            set { mEvaporationGlobal = value; }
        }

        /// <summary>
        /// By the attribute's formula, with defaults 0.1 and 0.1 a Tau of 1 becomes 1*0.9 + 0.1*0.1
        /// = 0.91.
        /// </summary>
        [System.ComponentModel.Description("Tau[R,S]= Tau[R,S]* (1-EvaporationLocal) \n + EvaporationLocal* EvaporationLocalConst")]
        public double EvaporationLocal
        {
            get { return mEvaporationLocal; }
            set { mEvaporationLocal = value; }
        }

        [System.ComponentModel.Description("Tau[R,S]= Tau[R,S]* (1-EvaporationLocal) \n + EvaporationLocal* EvaporationLocalConst")]
        public double EvaporationLocalConst
        {
            get { return mEvaporationLocalConst; }
            set { mEvaporationLocalConst = value; }
        }

        /// <summary>
        /// Alfa and Beta are exponents; with defaults 2 and 1, Tau 0.5 and heuristic 4 give 0.25*4
        /// = 1.
        /// </summary>
        [System.ComponentModel.Description("Tau[R,S]**Alfa * heuristic[R,S]**Beta")]
        public double Alfa
        {
            get { return mAlfa; }
            set { mAlfa = value; }
        }

        [System.ComponentModel.Description("tau[r,s]**alfa + heuristic[r,s]**beta")]
        public double Beta
        {
            get { return mBeta; }
            set { mBeta = value; }
        }

        /// <summary>
        /// Sets the defaults only; callers may change any value later through the setters.
        /// </summary>
        public RAntColonyParams()
        {
            mAlfa = 2;
            mBeta = 1;
            mEvaporationLocal = 0.1;
            mEvaporationLocalConst = 0.1;
            mEvaporationGlobal = 0.1;
            mExploration = 0.1;
        }
    }
}
