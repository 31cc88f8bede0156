/*
 * Keeps pheromone and heuristic values per node instead of per edge, on a graph whose node links
 * and node costs come from an MCS visualisation graph. A node's heuristic is its count of current
 * links divided by its cost. CoverNode removes a node's links from the working connection matrix,
 * and ResetConnections restores them from OriginalConnections and recomputes every heuristic. The
 * per-node tau overrides the base getTau, so base code that reads through getTau sees node values.
 */
using System;
using RAntCommon;

namespace RAntSystem.MCS
{
    class RAntMCSGraph:RAntAbstractGraph
    {
        /// <summary>
        /// Each array has one entry per node and is indexed like the rows of Connections.
        /// Connections is the working copy that CoverNode edits, and OriginalConnections stays as
        /// loaded.
        /// </summary>
        private double[] HeuristicsCover;
        private double[] TauCover;
        private bool[,] Connections;
        private bool[,] OriginalConnections;
        private double[] NodeCost;

        /// <summary>
        /// The source node r is ignored, so every edge into s reads the same value.
        /// </summary>
        public override double getTau(int r, int s)
        {
            return TauCover[s];
        }

        public double GetTau(int Index)
        {
            return TauCover[Index];
        }

        public void MultTau(int Index, double value)
        {
            TauCover[Index] *= value;
        }

        public void SetTau(int I, int J, double value)
        {
            TauCover[I] = TauCover[J] = value;
        }

        public bool GetConnection(int i, int j)
        {
            return Connections[i, j];
        }

        public bool GetOriginalConnection(int i, int j)
        {
            return OriginalConnections[i, j];
        }

        public double GetNodeCost(int Index)
        {
            return NodeCost[Index];
        }
     
        /// <summary>
        /// Clamps each node's value to the TauMin..TauMax range held by the base class. Example:
        /// with bounds 0.1 and 1, the value 0.05 becomes 0.1 and 3 becomes 1.
        /// </summary>
        public override void UseMinMax()
        {
            for (int i = 0; i < Size; i++)
            {
                if (TauCover[i] < TauMin)
                    TauCover[i] = TauMin;
                if (TauCover[i] > TauMax)
                    TauCover[i] = TauMax;
            }
        }

        public RAntMCSGraph(int nSize)
            :base(nSize)
        {
            InitObjects();
        }

        public RAntMCSGraph(Kord[] Init)
            : base(Init)
        {
            InitObjects();
        }

        /// <summary>
        /// Sizes every array from Size, so Size must already be set. Every entry starts at zero or
        /// false.
        /// </summary>
        private void InitObjects()
        {
            HeuristicsCover = new double[Size];
            TauCover = new double[Size];
            Connections = new bool[Size, Size];
            OriginalConnections = new bool[Size, Size];
            NodeCost = new double[Size];
        }

        /// <summary>
        /// A is cast to RAntMCSVisualiseGraph, so any other visualisation type throws
        /// InvalidCastException. CreateFromKordList also fills the base distance and pheromone
        /// matrices.
        /// </summary>
        public RAntMCSGraph(RAntCommon.RAntAbstractVisualiseGraph A)
            : base(A.Size)
        {
            InitObjects();

            RAntMCSVisualiseGraph B = (RAntMCSVisualiseGraph)A;

            CreateFromKordList(B.GetPath());

            for (int i = 0; i < B.Size; i++)
            {
                NodeCost[i] = B.GetNodeValue(i);
                for (int j = 0; j < B.Size; j++)
                {
                    Connections[i, j] = B.GetConnection(i, j);
                    OriginalConnections[i, j] = B.GetConnection(i, j);
                }
            }

        }

        /// <summary>
        /// Only steps below A.CurrentStep are updated, one node per step. Example: OldTau 0.5, P
        /// 0.1 and DeltaTau 2 give 0.45 + 0.2 = 0.65.
        /// </summary>
        public override void RefreshTau(RAntAbstractGraphPath A, double DeltaTau, double P)
        {
            double OldTau;
            int CurrentPos;


            for (int Step = 0; Step < A.CurrentStep; Step++)
            {
                CurrentPos = A.GetElement(Step);
                OldTau = TauCover[CurrentPos];
                TauCover[CurrentPos] = OldTau * (1 - P) + P * DeltaTau;
            }
        }

        /// <summary>
        /// InitObjects reallocates the arrays after the base copy, so TauCover and HeuristicsCover
        /// stay at zero until ResetTau and CalculateHeuristic fill them.
        /// </summary>
        public override void Copy(RAntAbstractGraph nGraph)
        {
            base.Copy(nGraph);
            InitObjects();

            for (int i = 0; i < Size; i++)
            {
                NodeCost[i] = ((RAntMCSGraph)nGraph).GetNodeCost(i);
                for (int j = 0; j < ((RAntMCSGraph)nGraph).Size; j++)
                {
                    OriginalConnections[i, j] = ((RAntMCSGraph)nGraph).GetOriginalConnection(i, j);
                    Connections[i, j] = ((RAntMCSGraph)nGraph).GetConnection(i, j);
                }
            }
        }

        public void CalculateHeuristic()
        {
            for (int i = 0; i < Size; i++)
                CalculateHeuristicForNode(i);
        }

        /// <summary>
        /// Example: a node linked to 3 others with cost 2 gets 1.5. Under double division, a cost
        /// of 0 gives positive infinity, or NaN when the node also has no links.
        /// </summary>
        private void CalculateHeuristicForNode(int index)
        {
            double HeuristicValue = 0;
            for (int i = 0; i < Size; i++)
                if (Connections[index, i])
                    HeuristicValue++;

            //COVER COST
            HeuristicsCover[index] = HeuristicValue / NodeCost[index];
        }

        public override double getHeuristic(int Previus, int Next)
        {
            return HeuristicsCover[Next];
        }

        /// <summary>
        /// Clears both the row and the column, so the node's neighbours lose a link. Heuristics are
        /// not recomputed here.
        /// </summary>
        public void CoverNode(int index)
        {
            for (int i = 0; i < Size; i++)
                Connections[index, i] = Connections[i, index] = false;
        }

        public void RemoveNode(int Index)
        {
            CoverNode(Index);
        }

        public void ResetConnections()
        {
            for (int i = 0; i < Size; i++)
                for (int j = 0; j < Size; j++)
                    Connections[i, j] = OriginalConnections[i, j];

            CalculateHeuristic();
        }

        public override void ResetTau(double ResetValue)
        {
            for (int r = 0; r < Size; r++)
            {
                TauCover[r] = ResetValue;
            }

        }

        public override void ResetTau()
        {
            for (int r = 0; r < Size; r++)
            {
                TauCover[r] = InitTau;
            }

        }
        public override void MultTau(double MultValue)
        {
            for (int r = 0; r < Size; r++)
            {
                TauCover[r] = TauCover[r] * MultValue;
            }
        }
    }
}
