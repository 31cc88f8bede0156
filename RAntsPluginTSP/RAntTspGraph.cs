/*
 * Tour graph holding distances and pheromone for each ordered node pair, with the TSP pheromone
 * update along a closed tour.
 */
using RAntsPluginInterface.RAntSystem;

namespace RAntsPluginTSP
{
    class RAntTspGraph : RAntAbstractGraph
    {

        #region Constructors

        public RAntTspGraph(int nSize)
            : base(nSize)
        {
        }

        /// <summary>
        /// Fills the full distance matrix, diagonal included, and sets every tau to 0.15.
        /// </summary>
        public RAntTspGraph(Kord[] Init)
        {
            double InitTau = 0.15;

            for (int row = 0; row < Init.Length; row++)
            {
                for (int column = 0; column < Init.Length; column++)
                {
                    setDelta(row, column, Kord.Distance(Init[row], Init[column]));
                    setTau(row, column, InitTau);
                }
            }
        }
        #endregion 

        #region RAntAbstractGraph Metods

        /// <summary>
        /// Blends each edge of the closed tour, from the last node back to the first, as
        /// tau*(1-P)+P*DeltaTau; tau 0.1, P 0.1 and DeltaTau 0.002 give 0.0902.
        /// </summary>
        public override void RefreshTau(RAntAbstractGraphPath A, double DeltaTau, double P)
        {
            double tau;
            int pointa;
            int pointb;

            for (int PathIndex = 0; PathIndex < A.CurrentStep; PathIndex++)
            {
                pointa = A.GetElement(PathIndex);
                pointb = A.GetElement((PathIndex + 1) % A.CurrentStep);
                tau = getTau(pointa, pointb);
                setTau(pointa, pointb, tau * (1 - P) + (P) * DeltaTau);
            }
        }

        #endregion
    }
}
