/*
 * Ant for the travelling salesman problem. It fills the selection probabilities, removes each
 * chosen node from its free list, lays local pheromone on each new edge, and deposits pheromone
 * along its finished tour.
 */
using System;

namespace RAntSystem.TSP
{
    /// <summary>
    /// ant of TSP colony 
    /// </summary>
    internal class RAntTsp : RAntAbstract
    {

        public override void CalculatePosibilities(int TestIndex)
        {
            // Weights are heuristic^Alfa times tau^Beta, kept as running sums and then divided by
            // the total so the last entry is 1: weights 1 and 3 give 0.25 and 1.0.
            double Sum = 0;
            double Heuristic;
            double Tau;
            for (int i = 0; i < mNumberOfFreeNodes; i++)
            {
                Heuristic = Math.Pow(mGraph.getHeuristic(TestIndex, mFreeGraphNodes[i]), mParams.Alfa);
                Tau = Math.Pow(mGraph.getTau(TestIndex, mFreeGraphNodes[i]), mParams.Beta);
                Sum += Tau*Heuristic;
                mFreeGraphNodesPosibility[i] = Sum;
            }
            for (int i = 0; i < mNumberOfFreeNodes; i++)
            {
                mFreeGraphNodesPosibility[i] = mFreeGraphNodesPosibility[i]/Sum;
            }
        }

        public override void SetGraph(RAntAbstractGraph N)
        {
            // The cast throws if the graph is not a RAntTspGraph.
            mGraph = (RAntTspGraph) N;
            InitNodes(mGraph.Size);
            mPath = new RAntTspGraphPath(N.Size);
        }


        public override int LocalUpdateRule()
        {
            FillFreeNode(BestIndex);
            // An edge needs at least two points; the edge from the previous to the current node is
            // refreshed with the local evaporation rate and the graph's initial tau.
            if (mPath.CurrentStep > 1)
            {
                int Current = mPath.GetCurrentElement();
                int OldOne = mPath.GetElement(mPath.CurrentStep - 2);
                mGraph.RefreshTauPoint(OldOne, Current,
                                       mParams.EvaporationLocal,
                                       mGraph.GetInitTau());
            }
            return 1;
        }

        public override int PathFoundUpdateRule()
        {
            // Reads the length stored by CalculatePathValue, so that call must come first; a zero
            // or negative length deposits nothing.
            double b = mPath.Value;
            if (b > 0)
                mGraph.RefreshTau(mPath, 1/b, mParams.EvaporationGlobal);
            return 1;
        }

        public override bool MoreMoves()
        {
            return (mNumberOfFreeNodes > 0);
        }

        public override void StartIteration()
        {
            mPath.ResetPath(mGraph.Size);
            InitNodes(mGraph.Size);
        }

    }
}
