/*
 * Records the nodes an ant has chosen and tracks which graph edges still lack a chosen endpoint.
 * Connections holds the full adjacency copied from the graph. ActiveConnections starts as a copy
 * and loses every edge touching a node added in AddPoint, while Covered marks chosen nodes and
 * their neighbours. The cover is complete when no active edge remains, and CalculatePathValue
 * scores it by node cost, with a fixed penalty when it is incomplete. SizeOfGraph stays 0 until
 * SetConnections or ResetPath(int) sets it, so the loops do nothing before then.
 */
using RAntCommon;

namespace RAntSystem.MCS
{
    class RAntMCSGraphPath : RAntAbstractGraphPath
    {
        bool[] Covered; // Covered Nodes
        bool[,] Connections; // All connections
        bool[,] ActiveConnections; // All connections not cut
        /// <summary>
        /// The number of nodes in use. Every loop runs to this value rather than to the array
        /// length.
        /// </summary>
        int SizeOfGraph;

        public RAntMCSGraphPath(int size)
            : base(size)
        {
            Covered = new bool[size];
            Connections = new bool[size, size];
            ActiveConnections = new bool[size, size];

        }

        public void ResetActiveConnection()
        {
            // Marks every edge of the graph as not yet covered again.
            for (int i = 0; i < SizeOfGraph; i++)
            {
                for (int j = 0; j < SizeOfGraph; j++)
                {
                    ActiveConnections[i, j] = Connections[i, j];
                }
            }


        }


        public void SetConnections(bool[,] nConnections)
        {
            // Copies only the SizeOfGraph by SizeOfGraph corner, so the source must be at least
            // that large.
            for (int i = 0; i < SizeOfGraph; i++)
            {
                for (int j = 0; j < SizeOfGraph; j++)
                {
                    Connections[i, j] = nConnections[i, j];
                }
            }



        }

        public void ClearCovered()

        {
            for (int i = 0; i < SizeOfGraph; i++)
            {
                Covered[i] = false;
            }

            ResetActiveConnection();

        }

        private void  AddNodeToActiveConnection(int index)
        {

            for (int i = 0; i < SizeOfGraph; i++)
            {
                ActiveConnections[i, index] = false;
                ActiveConnections[index, i] = false;
            }

        }


        public  override void AddPoint(int NewPoint)
        {
            
            base.AddPoint(NewPoint);
            // The chosen node and each of its neighbours in the original graph are marked covered.
            // Then every edge touching the node is removed from the active set, which is what
            // AllCovered tests.
            Covered[NewPoint] = true;
            for (int i = 0; i < SizeOfGraph; i++)
            {
                if (Connections[i, NewPoint]) Covered[i] = true;

            }
            AddNodeToActiveConnection(NewPoint);
        }

        public double CalculateCoverdValue(RAntMCSGraph MCSGraph)
        {
            double ret = 0;
            for (int i = 0; i < SizeOfGraph; i++)
            {
                // Sums the costs of all covered nodes, chosen ones and their neighbours, and also
                // stores the total as Value.
                if (Covered[i]) ret = ret + MCSGraph.GetNodeCost(i);
            }
            Value = ret;

            return ret;
        }

        public bool AllCovered()
        {
            return (NumberOfUnCovered() == 0);
        }

        public int NumberOfUnCovered()
        {
            int ret = 0;
            for (int i = 0; i < SizeOfGraph; i++)
            {
                // Only pairs with j > i are counted, so each undirected edge counts once and
                // self-connections on the diagonal are ignored.
                for (int j = i + 1; j < SizeOfGraph; j++)
                {
                    if (ActiveConnections[i, j]) ret++;
                }

            }

            return ret;
        }



        public double CalculatePathValue(RAntMCSGraph MCSGraph)
        {
            
            double ret = 0;
            if (!AllCovered())
            {
                // An incomplete cover gets a fixed penalty instead of a cost; with 20 nodes that
                // is 6000.
                Value = SizeOfGraph * 300;
                return Value;
            }

            for (int i = 0; i < mCurrentStep; i++)
            {

                ret =   ret  + MCSGraph.GetNodeCost(mPath[i]);

            }
            Value = ret;
            return ret;
        }


        /// <summary>
        /// Değeri Hesaplanır
        /// </summary>
        public double CalculateNodeValue(RAntMCSGraph MCSGraph)
        {

            double ret = 0;

            for (int i = 0; i < mCurrentStep; i++)
            {

                // Adds the reciprocal of each chosen node's cost, so cheaper nodes contribute
                // more.
                ret = ret + 1 / MCSGraph.GetNodeCost(mPath[i]);

            }

            return ret;
        }

        public override void ResetPath()
        {
            base.ResetPath();
            
            ClearCovered();

        }

        public override void ResetPath(int MaxIndex)
        {
            // SizeOfGraph is set first so that the reset spans the whole graph. Coverage is
            // cleared before base.ResetPath because the base adds the random start point through
            // the overridden AddPoint, which marks its coverage; clearing afterwards would erase
            // it.
            SizeOfGraph = MaxIndex;
            ClearCovered();
            base.ResetPath(MaxIndex);
        }

        public  void SetConnections(RAntMCSGraph N)
        {
            // The arrays are reallocated at the graph's size, replacing the ones sized by the
            // constructor, and the original connections are copied. ActiveConnections stays empty
            // until ClearCovered or ResetActiveConnection runs.
            Connections = new bool[N.Size, N.Size];
            Covered = new bool[N.Size];
            ActiveConnections = new bool[N.Size, N.Size];
            for (int i = 0; i < N.Size; i++)
            {
                for (int j = 0; j < N.Size; j++)
                {
                    Connections[i, j] = N.GetOriginalConnection(i, j);
                }


            }
            SizeOfGraph = N.Size;

        }
    }
}
