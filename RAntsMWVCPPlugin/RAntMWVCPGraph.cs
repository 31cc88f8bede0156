/*
 * Holds the solver's view of the graph: a cost per node, the untouched edge matrix, a working edge
 * matrix and one pheromone and heuristic value per node. Pheromone is stored per node, not per
 * edge, so the pair-taking lookups use only their second index. Ants cut edges from the working
 * matrix as they choose nodes, and ResetConnections restores it from the original and recomputes
 * the heuristics. Global updates blend new pheromone into every node on a finished path.
 */
using System;
using System.Windows.Forms;
using RAntsPluginInterface.RAntSystem;
using RAntsPluginInterface;

namespace RAntsMWVCPPlugin
{
    public class RAntMWVCPGraph : RAntAbstractGraph
    {
        /// <summary>
        /// Degree divided by cost for each node, filled only by CalculateHeuristic.
        /// </summary>
        double[] HeuristicsCover;
        double[] TauCover;
        /// <summary>
        /// Working edges; CoverNode clears these, while OriginalConnections stays as built.
        /// </summary>
        bool[,] Connections;
        bool[,] OriginalConnections;
        double[] NodeCost;



        /// <summary>
        /// Pheromone belongs to the target node, so r is ignored.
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
            TauCover[Index] = TauCover[Index] * value;
        }

        /// <summary>
        /// Writes the same value to both nodes.
        /// </summary>
        public void SetTau(int I, int J, double value)
        {
            TauCover[I]=TauCover[J] = value ;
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
        /// Clamps each node's pheromone into the range TauMin to TauMax.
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

        public RAntMWVCPGraph(int nSize)
            : base(nSize)
        {
            InitObjects();

        }

        public RAntMWVCPGraph(Kord[] Init)
            : base(Init)
        {
            InitObjects();
        }

        private void InitObjects()
        {
            HeuristicsCover = new double[Size];
            TauCover = new double[Size];

            Connections = new bool[Size, Size];
            OriginalConnections = new bool[Size, Size];
            NodeCost = new double[Size];


        }

        /// <summary>
        /// Copies the edges into both matrices and takes each node's cost from the visualiser's
        /// integer weight.
        /// </summary>
        public RAntMWVCPGraph(RAntAbstractVisualiseGraph A)
            : base(A.Size)
        {
            InitObjects();
            RAntMWVCPVisualiseGraph MWVCPVisualise = (RAntMWVCPVisualiseGraph)A;
            CreateFromKordList(MWVCPVisualise.GetPath());
            for (int i = 0; i < A.Size; i++)
            {
                NodeCost[i] = MWVCPVisualise.GetNodeValue(i);
                for (int j = 0; j < A.Size; j++)
                {
                    Connections[i, j] = MWVCPVisualise.GetConnection(i, j);
                    OriginalConnections[i, j] = MWVCPVisualise.GetConnection(i, j);

                }
            }
        }

        /// <summary>
        /// Blends DeltaTau into every node on the path: old 1, P 0.1 and DeltaTau 0.01 give 0.9 +
        /// 0.001 = 0.901.
        /// </summary>
        public override void RefreshTau(RAntAbstractGraphPath A, double DeltaTau, double P)
        {
            double OldTau;
            int s;
            for (int j = 0; j < A.CurrentStep; j++)
            {
                s = A.GetElement(j);
                OldTau = TauCover[s];
                TauCover[s] = OldTau * (1 - P) + P * DeltaTau;
            }
        }


        public override void Copy(RAntAbstractGraph nGraph)
        {
            base.Copy(nGraph);
            // Allocates fresh arrays, then copies the node costs and both edge matrices; pheromone
            // and heuristics stay at zero.
            InitObjects();
            for (int i = 0; i < nGraph.Size; i++)
            {
                NodeCost[i] = ((RAntMWVCPGraph)nGraph).GetNodeCost(i);
                for (int j = 0; j < nGraph.Size; j++)
                {
                    OriginalConnections[i, j] = ((RAntMWVCPGraph)nGraph).GetOriginalConnection(i, j);
                    Connections[i, j] = ((RAntMWVCPGraph)nGraph).GetConnection(i, j);
                }

            }

        }

        public void CalculateHeuristic()
        {
            for (int i = 0; i < Size; i++)
                CalculateHeuristicForNode(i);
        }
        /// <summary>
        /// Counts every true entry in the row, including the diagonal. A node with three neighbours
        /// plus itself at cost 40 gets 4/40 = 0.1. Cutting edges later does not change this value
        /// until CalculateHeuristic runs again.
        /// </summary>
        private void CalculateHeuristicForNode(int index)
        {
            double Degree = 0;
            for (int j = 0; j < Size; j++)
            {
                if (Connections[index, j])
                    Degree++;
            }
            HeuristicsCover[index] = Degree / NodeCost[index];

        }

        public override double getHeuristic(int Previus, int Next)
        {
            return HeuristicsCover[Next];
        }

        /// <summary>
        /// Clears both the row and the column, self-entry included, so the node has no working
        /// edges left.
        /// </summary>
        public void CoverNode(int index)
        {
            for (int i = 0; i < Size; i++)
            {
                Connections[i, index] = Connections[index, i] = false;
            }
        }


        public void RemoveNode(int Index)
        {
            CoverNode(Index);
        }

        /// <summary>
        /// Restores every working edge from the original and recomputes all heuristics from the
        /// restored degrees.
        /// </summary>
        public void ResetConnections()
        {
            for (int i = 0; i < Size; i++)
                for (int j = 0; j < Size; j++)
                    Connections[i, j] = OriginalConnections[i, j];
            CalculateHeuristic();
        }


        public override void ResetTau(double ResetValue)
        {
            for (int i = 0; i < Size; i++)
                TauCover[i] = ResetValue;
        }

        public override void ResetTau()
        {
            for (int i = 0; i < Size; i++)
                TauCover[i] = InitTau;
        }

        public override void MultTau(double MultValue)
        {
            for (int i = 0; i < Size; i++)
                TauCover[i] = TauCover[i] * MultValue;
        }


    }
}
