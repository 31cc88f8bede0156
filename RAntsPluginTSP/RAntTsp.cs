/*
 * Ant for the travelling-salesman plugin. It turns pheromone and heuristic values into cumulative
 * choice probabilities over the unvisited nodes, and lays local pheromone on each edge as it
 * walks. Once a tour is done it deposits global pheromone. StartIteration clears the path and the
 * free-node list before each tour, and MoreMoves ends the walk when no free node remains.
 */
using System;
using RAntsPluginInterface.RAntSystem;

namespace RAntsPluginTSP
{
    class RAntTsp : RAntAbstract
    {
        #region Methods

        /// <summary>
        /// Stores running sums of tau^Beta times heuristic^Alfa, then divides them by the total so
        /// the last entry is 1; weights 1 and 3 give 0.25 and 1.0.
        /// </summary>
        public override void CalculatePosibilities(int TestIndex)
        {
            double Probability = 0;

            double eta;
            double tau;

            for (int I = 0; I < mNumberOfFreeNodes; I++)
            {
                eta = Math.Pow(mGraph.getHeuristic(TestIndex, mFreeGraphNodes[I]), mParams.Alfa);
                tau = Math.Pow(mGraph.getTau(TestIndex, mFreeGraphNodes[I]), mParams.Beta);
                Probability += tau * eta;
                mFreeGraphNodesPosibility[I] = Probability;
            }

            for (int I = 0; I < mNumberOfFreeNodes; I++)
            {
                mFreeGraphNodesPosibility[I] = mFreeGraphNodesPosibility[I] / Probability;
            }
        }

        public override void SetGraph(RAntAbstractGraph N)
        {
            mGraph = (RAntTspGraph)N;
            InitNodes(mGraph.Size);
            mPath = new RAntTspGraphPath(N.Size);
        }

        /// <summary>
        /// From the second step on, moves the edge between the previous node (CurrentStep-2) and
        /// the current one toward the initial tau.
        /// </summary>
        public override int LocalUpdateRule()
        {
            FillFreeNode(BestIndex);
            if (mPath.CurrentStep > 1)
            {
                int pointa = mPath.GetCurrentElement();
                int pointb = mPath.GetElement(mPath.CurrentStep - 1 - 1);
                mGraph.RefreshTauPoint(pointb, pointa, mParams.EvaporationLocal, mGraph.GetInitTau());
            }
            return 1;
        }

        public override int PathFoundUpdateRule()
        {
            double value = mPath.Value;
            if (value > 0)
            {
                mGraph.RefreshTau(mPath, 1 / value, mParams.EvaporationGlobal);
            }
            return 1;
        }

        public override bool MoreMoves()
        {
            return mNumberOfFreeNodes > 0;
        }

        public override void StartIteration()
        {
            mPath.ResetPath(mGraph.Size);
            InitNodes(mGraph.Size);
        }

        #endregion
    }
}
