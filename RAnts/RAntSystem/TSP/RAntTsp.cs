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
            double valueAlfa = 0;
            double NewValue;
            double PosibilityValue;
            for (int i = 0; i < mNumberOfFreeNodes; i++)
            {
                NewValue = Math.Pow(mGraph.getHeuristic(TestIndex, mFreeGraphNodes[i]), mParams.Alfa);
                PosibilityValue = Math.Pow(mGraph.getTau(TestIndex, mFreeGraphNodes[i]), mParams.Beta);
                valueAlfa += PosibilityValue*NewValue;
                mFreeGraphNodesPosibility[i] = valueAlfa;
            }
            for (int i = 0; i < mNumberOfFreeNodes; i++)
            {
                mFreeGraphNodesPosibility[i] = mFreeGraphNodesPosibility[i]/valueAlfa;
            }
        }

        public override void SetGraph(RAntAbstractGraph N)
        {
            mGraph = (RAntTspGraph) N;
            InitNodes(mGraph.Size);
            mPath = new RAntTspGraphPath(N.Size);
        }


        public override int LocalUpdateRule()
        {
            FillFreeNode(BestIndex);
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
