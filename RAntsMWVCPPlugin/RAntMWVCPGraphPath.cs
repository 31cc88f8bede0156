/*
 * Tracks which nodes an ant has chosen, which nodes those choices touch and which edges remain
 * uncovered. Connections keeps the original edges. ActiveConnections starts as a copy of it and
 * loses each chosen node's row and column. The cover is complete when no active edge remains above
 * the diagonal. SetConnections(graph) or ResetPath(size) must run first, since SizeOfGraph bounds
 * every loop.
 */
using RAntsPluginInterface.RAntSystem;

namespace RAntsMWVCPPlugin
{
    public class RAntMWVCPGraphPath : RAntAbstractGraphPath
    {
       /// <summary>
       /// True for each chosen node and for each neighbour of a chosen node.
       /// </summary>
       bool[] Covered;
       bool[,] Connections;
       bool[,] ActiveConnections;
       /// <summary>
       /// Stays 0 after construction, which makes every loop empty until a size is set.
       /// </summary>
       int SizeOfGraph;
        public RAntMWVCPGraphPath(int size)
            : base(size)
        {
            Covered = new bool[size];
            Connections = new bool[size,size];
            ActiveConnections = new bool[size, size];


         }

        public void ResetActiveConnection()
        {
            for (int i = 0; i < SizeOfGraph; i++)
                for (int j = 0; j < SizeOfGraph; j++)
                    ActiveConnections[i, j] = Connections[i, j];
        }

        public void SetConnections(bool[,] nConnections)
        {
            for (int i = 0; i < SizeOfGraph; i++)
                for (int j = 0; j < SizeOfGraph; j++)
                    Connections[i, j] = nConnections[i, j];
        }
        public void ClearCovered()
        {
           for (int i = 0; i < SizeOfGraph; i++)
            {
                Covered[i] = false;
             }
           ResetActiveConnection();
        }

        private void AddNodeToActiveConnection(int index)
        {
            for (int i = 0; i < SizeOfGraph; i++)
            {
                ActiveConnections[i, index] = false;
                ActiveConnections[index, i] = false;
            }

        }

        /// <summary>
        /// Marks the new node and its neighbours as covered, then removes all of its edges from the
        /// active set.
        /// </summary>
        public override void AddPoint(int NewPoint)
        {
            base.AddPoint(NewPoint);
            Covered[NewPoint] = true;
            for (int i = 0; i < SizeOfGraph; i++)
                if (Connections[i, NewPoint])
                    Covered[i] = true;
            AddNodeToActiveConnection(NewPoint);
        }

        /// <summary>
        /// Sums the costs of covered nodes, neighbours included, and stores the result in Value.
        /// </summary>
        public double CalculateCoverdValue(RAntMWVCPGraph MCSGraph)
        {
            double SumOfCover = 0;
            for (int i = 0; i < SizeOfGraph; i++)
                if (Covered[i])
                    SumOfCover += MCSGraph.GetNodeCost(i);
            Value= SumOfCover;
            return SumOfCover;
        }

        public bool AllCovered()
        {
            return NumberOfUnCovered() == 0;
        }
        /// <summary>
        /// Counts only i &lt; j, so each edge counts once and self-entries on the diagonal are
        /// ignored.
        /// </summary>
        public int  NumberOfUnCovered()
        {
            int NumberOfUnCovered = 0;
            for (int i = 0; i < SizeOfGraph; i++)
                for (int j = i + 1; j < SizeOfGraph; j++)
                    if (ActiveConnections[i, j])
                        NumberOfUnCovered++;
            return NumberOfUnCovered;
        }
        /// <summary>
        /// An incomplete cover gets the penalty SizeOfGraph * 300; a full cover gets the sum of its
        /// chosen nodes' costs.
        /// </summary>
        public double CalculatePathValue(RAntMWVCPGraph MCSGraph)
        {
            double Sum = 0;
            int i;
            if (!AllCovered())
            {
                Value = SizeOfGraph * 300;
                return Value;
            }
            for (i = 0; i < mCurrentStep; i++)
            {
                Sum += MCSGraph.GetNodeCost(mPath[i]);
            }
            Value = Sum;
            return Sum;
        }

        public double CalculateNodeValue(RAntMWVCPGraph MCSGraph)
        {
            double Sum = 0;
            for (int i = 0; i < mCurrentStep; i++)
            {
                Sum += 1.0 / MCSGraph.GetNodeCost(mPath[i]);
            }
            return Sum;
        }

        public override void ResetPath()
        {
            base.ResetPath();
            ClearCovered();
        }

        public override void ResetPath(int MaxIndex)
        {
            // The size must be set before ClearCovered, which uses it as its loop bound.
            SizeOfGraph = MaxIndex;
            ClearCovered();
            base.ResetPath(MaxIndex);
        }

        /// <summary>
        /// Reallocates all three arrays at the graph's size and copies its original edges;
        /// ActiveConnections is filled by the next ClearCovered.
        /// </summary>
        public  void SetConnections(RAntMWVCPGraph N)
        {
            Connections = new bool[N.Size, N.Size];
            Covered = new bool[N.Size];
            ActiveConnections = new bool[N.Size, N.Size];
            for (int i = 0; i < N.Size; i++)
                for (int j = 0; j < N.Size; j++)
                    Connections[i, j] = N.GetOriginalConnection(i, j);
            SizeOfGraph = N.Size;

        }
    }
}
