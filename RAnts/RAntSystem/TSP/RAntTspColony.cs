/*
 * Colony for the travelling salesman problem. It fills the colony with RAntTsp ants, treats
 * smaller path values as better, and builds its graph from the visualiser's node coordinates. When
 * correction is on, every 25th iteration weakens pheromone on crossing and long edges of the best
 * tour. GuessQualitySolution runs one greedy tour to seed the initial pheromone level.
 */
namespace RAntSystem.TSP
{
    using RAntCommon;

    /// <summary>
    /// coloniy for traveling salesman problems
    /// </summary>
    internal class RAntTspColony : RAntAbstractColony
    {
        public RAntTspColony()
        {
        }

        public RAntTspColony(int nNumberOfAnts) : base(nNumberOfAnts)
        {
        }

        /// <summary>
        /// Rebuilds the ant array from scratch, dropping the old ants and their paths, and hands
        /// each new ant the current params.
        /// </summary>
        public override void SetColonySize(int nSize)
        {
            base.SetColonySize(nSize);
            mAnts = new RAntTsp[nSize];
            for (int N = 0; N < mNumberOfAnts; N++)
            {
                mAnts[N] = new RAntTsp();
            }
            SetAntParams();
        }

        public override bool ComparePaths(double ValueA, double ValueB)
        {
            // True when ValueA is greater, meaning ValueB is the shorter tour; equal values keep
            // the current best.
            return ValueA > ValueB;
        }

        public override double ComparePaths(RAntAbstractGraphPath A, RAntAbstractGraphPath B)
        {
            return A.Value - B.Value;
        }

        public override void Initialize1(int GraphSize)
        {
            base.Initialize1(GraphSize);
            mVisualiser.InitRandom();
            mGraph = new RAntTspGraph(1);
            // Random node positions become the graph through their coordinate list; both best
            // paths are then filled with the order 0 to n-1 so they hold a full tour before any
            // iteration.
            mGraph.CreateFromKordList(mVisualiser.GetPath());
            SetGraph(mGraph);
            mBestPath = new RAntAbstractGraphPath(mVisualiser.Size);
            mBestIterationPath = new RAntAbstractGraphPath(mVisualiser.Size);
            BestIterationPathValue = double.MaxValue;
            BestPathValue = double.MaxValue;
            for (int N = 0; N < mVisualiser.Size; N++)
            {
                mBestPath.AddPoint(N);
                mBestIterationPath.AddPoint(N);
            }
        }

        public override void SetGraph(RAntAbstractGraph nGraph)
        {
            // mGraph must be set before SetAntGraphs, which hands that field to every ant.
            mGraph = nGraph;
            SetAntGraphs();
            base.SetGraph(nGraph);
        }

        public override void CopyGraph(RAntAbstractGraph nGraph)
        {
            mGraph = new RAntTspGraph(nGraph.Size);
            mGraph.Copy((RAntTspGraph) nGraph);
            SetAntGraphs();
            base.CopyGraph(nGraph);
        }

        public override void GlobalUpdateRule()
        {
        }

        public override bool GraphConstant()
        {
            // True on iterations 1, 26, 51 and so on of mIterationCounter.
            if (mIterationCounter%25 == 1)
                return true;
            return false;
        }

        public override void CorrectConstantGraph()
        {
            // Crossing edges are weakened by 0.1 first, then long edges by 0.01 or ten times that.
            DestroyIntersecting(mBestPath, 0.1);
            DestroySuspiciousPath(mBestPath, 0.01);
        }

        public void DestroyIntersecting(RAntAbstractGraphPath DestroyPath, double koef)
        {
            int index1A, index1B;
            int index2A, index2B;
            // Checks each edge of the closed tour against edges 2 to n-2 positions ahead, which
            // skips the neighbours that share a node. Each crossing pair is found twice, once from
            // each edge, so MultTau is applied twice to both edges.
            for (int index1 = 0; index1 < DestroyPath.CurrentStep; index1++)
            {
                index1A = DestroyPath.GetElement(index1);
                index1B = DestroyPath.GetElement((index1 + 1)%DestroyPath.CurrentStep);
                for (int index2 = 2; index2 < DestroyPath.CurrentStep - 1; index2++)
                {
                    index2A = DestroyPath.GetElement((index1 + index2)%DestroyPath.CurrentStep);
                    index2B = DestroyPath.GetElement((index1 + index2 + 1)%DestroyPath.CurrentStep);
                    if (mVisualiser.EdgesIntesrct(index1A, index1B, index2A, index2B))
                    {
                        mGraph.MultTau(index1A, index1B, koef);
                        mGraph.MultTau(index2A, index2B, koef);
                    }
                }
            }
        }

        public void DestroyLongEdges(RAntAbstractGraphPath DestroyPath, double koef)
        {
            int IndexTemp;
            int hoodEdges1;
            int hoodEdges2;
            double DeltaTemp;
            int[] List = new int[DestroyPath.CurrentStep];
            double[] DeltaList = new double[DestroyPath.CurrentStep];
            // Stores each tour edge's length with its start position.
            for (int index1 = 0; index1 < DestroyPath.CurrentStep; index1++)
            {
                List[index1] = index1;
                DeltaList[index1] = mGraph.getDelta(
                    DestroyPath.GetElement(index1),
                    DestroyPath.GetElement((index1 + 1)%mBestPath.CurrentStep));
            }
            // This double loop, swapping on greater, ends in descending order, so List[0] is the
            // start of the longest edge.
            for (int index1 = 0; index1 < DestroyPath.CurrentStep; index1++)
            {
                for (int index2 = 0; index2 < DestroyPath.CurrentStep; index2++)
                {
                    if (DeltaList[index1] > DeltaList[index2])
                    {
                        IndexTemp = List[index2];
                        List[index2] = List[index1];
                        List[index1] = IndexTemp;
                        DeltaTemp = DeltaList[index2];
                        DeltaList[index2] = DeltaList[index1];
                        DeltaList[index1] = DeltaTemp;
                    }
                }
            }
            System.Random rand = new System.Random();
            // Considers the longest n/7 edges, for example 10 in a 70-node tour. The edge at rank
            // k is picked with chance 3/(k+4), so the longest with 3/4. A picked edge and its two
            // neighbours get MultTau: koef for the longest, 10*koef for the rest.
            for (int index1 = 0; index1 < mBestPath.CurrentStep/7; index1++)
            {
                int s = rand.Next(index1 + 4);
                if (s < 3)
                    for (int index2 = -1; index2 < 2; index2++)
                    {
                        hoodEdges1 =
                            DestroyPath.GetElement((List[index1] + index2 + mBestPath.CurrentStep)%mBestPath.CurrentStep);
                        hoodEdges2 = DestroyPath.GetElement(
                            (1 + List[index1] + index2 + mBestPath.CurrentStep)%mBestPath.CurrentStep);
                        if (index1 == 0)
                            mGraph.MultTau(hoodEdges1, hoodEdges2, koef);
                        else
                            mGraph.MultTau(hoodEdges1, hoodEdges2, 10.0d*koef);
                    }
            }
        }


        public void DestroySuspiciousPath(RAntAbstractGraphPath DestroyPath, double koef)
        {
            DestroyLongEdges(DestroyPath, koef);
        }

        public override void GuessQualitySolution()
        {
            // Forces the greedy rule for one tour of ant 0, then sets all tau and the initial tau
            // to 1/L and EvaporationLocalConst to 1/(L*steps). A length of 200 over 50 steps gives
            // 0.005 and 0.0001, and Exploration is restored afterwards.
            double ExplorationSave = mParams.Exploration;
            mParams.Exploration = 0.0;
            do
            {
            } while (mAnts[0].Move());
            double Value = mAnts[0].CalculatePathValue();
            mGraph.ResetTau(1.0/Value);
            mParams.EvaporationLocalConst =
                1.0/(Value*mAnts[0].GetPath().CurrentStep);
            mParams.Exploration = ExplorationSave;
            mGraph.SetInitTau(1.0/Value);
        }

        public override void CopyVisualisation(RAntAbstractVisualiseGraph nVisualise)
        {
            mVisualiser = new RAntTspVisualiseGraph(nVisualise.Size);
            mVisualiser.Copy(nVisualise);
            mBestIterationPath = new RAntAbstractGraphPath(nVisualise.Size);
            mBestPath = new RAntAbstractGraphPath(nVisualise.Size);
            mBestPathValue = double.MaxValue;
        }

        public override void SetVisualisation(RAntAbstractVisualiseGraph nVisualise)
        {
            // The cast throws unless a TSP visualiser is passed; the best paths are resized to its
            // node count and the best value is reset.
            mVisualiser = (RAntTspVisualiseGraph) nVisualise;
            // init others      
            mBestIterationPath = new RAntAbstractGraphPath(nVisualise.Size);
            mBestPath = new RAntAbstractGraphPath(nVisualise.Size);
            mBestPathValue = double.MaxValue;
        }
    }
}
