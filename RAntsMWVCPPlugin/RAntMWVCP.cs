/*
 * An ant builds a set of graph nodes that together touch every edge while keeping their total cost
 * low. SetGraph binds the ant to a graph, sizes its free-node list and copies the original edges
 * into the path. StartIteration restores the graph's edges and heuristics, resets the path and
 * cuts the start node's edges. On each step, CalculatePosibilities weights the free nodes and
 * LocalUpdateRule updates pheromone for the chosen node. MoreMoves ends the walk, then
 * PathFoundUpdateRule deposits pheromone inversely to the cover's cost.
 */
using System;
using System.Windows.Forms;
using RAntsPluginInterface.RAntSystem;


namespace RAntsMWVCPPlugin
{
    class RAntMWVCP:RAntAbstract
    {
        public RAntMWVCPGraph MCSGraph 
        {
            get { return (RAntMWVCPGraph)mGraph; }
        }

        public RAntMWVCP(int Size) 
        {
            mPath = new RAntMWVCPGraphPath(Size);
        }
        public RAntMWVCP()
        {
            mPath = new RAntMWVCPGraphPath(50);
        }


        /// <summary>
        /// Builds a cumulative distribution: each entry holds the running sum of heuristic^Alfa
        /// times tau^Beta, and afterwards every entry is divided by the total, so the last one is
        /// 1. For weights 2, 3 and 5 the entries become 0.2, 0.5 and 1.0. Both graph lookups ignore
        /// TestIndex, so only the candidate node matters.
        /// </summary>
        public override void CalculatePosibilities(int TestIndex)
        {
            double Sum = 0;
            double Heuristics, Tau;
            for (int i = 0; i < mNumberOfFreeNodes; i++)
            {
                Heuristics = Math.Pow(mGraph.getHeuristic(TestIndex, mFreeGraphNodes[i]), mParams.Alfa);
                Tau = Math.Pow(mGraph.getTau(TestIndex, mFreeGraphNodes[i]), mParams.Beta);

                Sum += Tau*Heuristics;

                mFreeGraphNodesPosibility[i] = Sum;
            }
            for (int i = 0; i < mNumberOfFreeNodes; i++)
                mFreeGraphNodesPosibility[i] = mFreeGraphNodesPosibility[i] / Sum;
        }



        public override void SetGraph(RAntAbstractGraph N)
        {
            mGraph = (RAntMWVCPGraph)N;
            InitNodes(mGraph.Size);
            ((RAntMWVCPGraphPath)mPath).SetConnections((RAntMWVCPGraph)N);
                 }





        public override int LocalUpdateRule()
        {
            FillFreeNode(BestIndex);

            // A local update needs a previous and a current element, so it runs only from the
            // second step on.
            if (mPath.CurrentStep > 1)
            {
                int CurrentElement = mPath.GetCurrentElement();
                int PreviousElement = mPath.GetElement(mPath.CurrentStep - 2);
                mGraph.RefreshTauPoint(PreviousElement, CurrentElement, mParams.EvaporationLocal, mGraph.GetInitTau());
            }
            return 1;
        }





        public override int PathFoundUpdateRule()
        {
            double PathValue = CalculatePathValue();
            // An incomplete cover is valued at SizeOfGraph * 300, so it still deposits, though
            // only 1/15000 for 50 nodes. A full cover deposits the inverse of its summed node
            // costs.
            if (PathValue > 0)
                mGraph.RefreshTau(mPath, 1 / PathValue, mParams.EvaporationGlobal);
            return 1;
        }

        public override bool MoreMoves()
        {
            // Building stops once every edge is covered, and in any case after 500 steps.
            if (((RAntMWVCPGraphPath)mPath).AllCovered())
                return false;
            return mPath.CurrentStep < 500;
        }



        public override void StartIteration()
        {
            // Edges and heuristics are restored before the path is reset. The start element that
            // the reset yields then has its edges cut from the graph.
            MCSGraph.ResetConnections();
            mPath.ResetPath(mGraph.Size);
            MCSGraph.RemoveNode(mPath.GetCurrentElement());
            InitNodes(mGraph.Size);
            FillFreeNode(mPath.GetCurrentElement());
        }

        public override void UpdateData()
        {
            // Cuts every edge of the node just added from the graph's current connections.
            MCSGraph.RemoveNode(mPath.GetCurrentElement());

        }

        public override void ResetPath()
        {
            mPath.Reset();
            MCSGraph.RemoveNode(mPath.GetCurrentElement());
            ((RAntMWVCPGraphPath)mPath).ClearCovered();
            mPath.Reset();

        }

        public override double CalculatePathValue()
        {
            ((RAntMWVCPGraphPath)mPath).CalculatePathValue(MCSGraph);
            return mPath.Value;
        }

        /// <summary>
        /// Sums the inverse costs of the chosen nodes; costs 20 and 50 give 0.05 + 0.02 = 0.07.
        /// </summary>
        public double CalculateNodeValue()
        {
            return ((RAntMWVCPGraphPath)mPath).CalculateNodeValue(MCSGraph);
        }
        public virtual void Test()
        { }


    }
}
