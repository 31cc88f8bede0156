/*
 * Colony that builds a tour graph from the visualiser's random points and manages its ants, best
 * paths and pheromone corrections. Initialize1 creates the points and the graph and seeds the best
 * values with double.MaxValue. GuessQualitySolution runs one tour with ant 0 to scale the starting
 * pheromone. Every 25th iteration GraphConstant triggers CorrectConstantGraph, which weakens
 * pheromone on crossing and long edges of the best path.
 */
using RAntsPluginInterface.RAntSystem;
using System;



namespace RAntsPluginTSP
{
    class RAntTspColony : RAntAbstractColony
    {

        #region Constructors

        public RAntTspColony()
        {
        }

        public RAntTspColony(int nNumberOfAnts)
            : base(nNumberOfAnts)
        {
        }

        #endregion

        #region RAntAbstractColony Members

        /// <summary>
        /// Creates one RAntTsp per ant; SetAntParams runs only after the array is filled.
        /// </summary>
        public override void SetColonySize(int nSize)
        {
            base.SetColonySize(nSize);
            mAnts = new RAntTsp[nSize];
            for (int i = 0; i < mNumberOfAnts; i++)
            {
                mAnts[i] = new RAntTsp();
            }
            SetAntParams();
        }

        public override bool ComparePaths(double ValueA, double ValueB)
        {
            return ValueA > ValueB;
        }

        /// <summary>
        /// Negative when A has the smaller value, zero when the values are equal.
        /// </summary>
        public override double ComparePaths(RAntAbstractGraphPath A, RAntAbstractGraphPath B)
        {
            return A.Value - B.Value;
        }

        /// <summary>
        /// The best path and the iteration-best path start as the order 0..Size-1 with value
        /// double.MaxValue, so any measured tour value falls below them.
        /// </summary>
        public override void Initialize1(int GraphSize)
        {
            base.Initialize1(GraphSize);

            mVisualiser.InitRandom();
            mGraph = new RAntTspGraph(1);
            mGraph.CreateFromKordList(mVisualiser.GetPath());

            SetGraph(mGraph);

            mBestPath = new RAntAbstractGraphPath(mVisualiser.Size);
            mBestIterationPath = new RAntAbstractGraphPath(mVisualiser.Size);
            BestIterationPathValue = double.MaxValue;
            BestPathValue = double.MaxValue;
            for (int I = 0; I < mVisualiser.Size; I++)
            {
                mBestPath.AddPoint(I);
                mBestIterationPath.AddPoint(I);
            }
        }


        public override void SetGraph(RAntAbstractGraph nGraph)
        {
            mGraph = nGraph;
            SetAntGraphs();
            base.SetGraph(nGraph);
        }

        /// <summary>
        /// Builds a new graph of the same size, fills it from nGraph and hands it to the ants
        /// before the base call.
        /// </summary>
        public override void CopyGraph(RAntAbstractGraph nGraph)
        {
            mGraph = new RAntTspGraph(nGraph.Size);
            mGraph.Copy((RAntTspGraph)nGraph);
            SetAntGraphs();
            base.CopyGraph(nGraph);
        }

        public override void GlobalUpdateRule()
        {
        }

        /// <summary>
        /// True on iterations 1, 26, 51 and so on, where the counter modulo 25 equals 1.
        /// </summary>
        public override bool GraphConstant()
        {
            if ((mIterationCounter % 25 == 1))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Crossing edges of the best path get their tau scaled by 0.1, then selected long edges by
        /// 0.01.
        /// </summary>
        public override void CorrectConstantGraph()
        {
            DestroyIntersecting(mBestPath, 0.1);
            DestroySuspiciousPath(mBestPath, 0.01);
        }

        /// <summary>
        /// For each tour edge, tests the edges 2 to CurrentStep-2 positions ahead, which skips the
        /// two neighbours that share an endpoint. With 6 steps, edge 0-1 is checked against edges
        /// 2-3, 3-4 and 4-5. A crossing pair is found from both of its edges, so each of those
        /// edges is scaled by koef twice.
        /// </summary>
        public void DestroyIntersecting(RAntAbstractGraphPath DestroyPath, double koef)
        {
            int pointa1;
            int pointa2;
            int pointb1;
            int pointb2;
            for (int PathIndex1 = 0; PathIndex1 < DestroyPath.CurrentStep; PathIndex1++)
            {
                pointa1 = DestroyPath.GetElement(PathIndex1);
                pointa2 = DestroyPath.GetElement((PathIndex1 + 1) % DestroyPath.CurrentStep);
                for (int PathIndex2 = 2; PathIndex2 < DestroyPath.CurrentStep - 1; PathIndex2++)
                {
                    pointb1 = DestroyPath.GetElement((PathIndex1 + PathIndex2) % DestroyPath.CurrentStep);
                    pointb2 = DestroyPath.GetElement((PathIndex1 + PathIndex2 + 1) % DestroyPath.CurrentStep);
                    if (mVisualiser.EdgesIntesrct(pointa1, pointa2, pointb1, pointb2))
                    {
                        mGraph.MultTau(pointa1, pointa2, koef);
                        mGraph.MultTau(pointb1, pointb2, koef);
                    }
                }
            }
        }

        public void DestroyLongEdges(RAntAbstractGraphPath DestroyPath, double koef)
        {
            int tmp;
            int pointa1;
            int pointa2;
            double tmp2;

            int[] tmpIndex = new int[DestroyPath.CurrentStep];
            double[] tmpDelta = new double[DestroyPath.CurrentStep];

            for (int i = 0; i < DestroyPath.CurrentStep; i++)
            {
                tmpIndex[i] = i;
                tmpDelta[i] = mGraph.getDelta(DestroyPath.GetElement(i), DestroyPath.GetElement((i + 1) % mBestPath.CurrentStep));
            }


            // The exchange loop leaves tmpDelta in descending order, with tmpIndex holding each
            // edge's start position, so index 0 is the longest edge.
            for (int i = 0; i < DestroyPath.CurrentStep; i++)
            {
                for (int j = 0; j < DestroyPath.CurrentStep; j++)
                {
                    if (tmpDelta[i] > tmpDelta[j])
                    {
                        tmp = tmpIndex[j];
                        tmpIndex[j] = tmpIndex[i];
                        tmpIndex[i] = tmp;

                        tmp2 = tmpDelta[j];

                        tmpDelta[j] = tmpDelta[i];

                        tmpDelta[i] = tmp2;
                    }
                }
            }

            Random rnd = new Random();
            int rand;
            // Only the longest CurrentStep/7 edges are considered (10 of 70). Rank i is picked
            // when Next(i+4) is below 3, a chance of 3/(i+4), which is 3/4 for the longest edge.
            for (int i = 0; i < mBestPath.CurrentStep / 7; i++)
            {
                rand = rnd.Next(i + 4);
                if (rand < 3)
                {
                    // Scales the chosen edge and its two neighbours: the longest edge by koef,
                    // later ranks by koef*10.
                    for (int p = -1; p < 2; p++)
                    {
                        pointa1 = DestroyPath.GetElement((tmpIndex[i] + p + mBestPath.CurrentStep) % mBestPath.CurrentStep);
                        pointa2 = DestroyPath.GetElement((1 + tmpIndex[i] + p + mBestPath.CurrentStep) % mBestPath.CurrentStep);
                        if (i == 0)
                        {
                            mGraph.MultTau(pointa1, pointa2, koef);
                        }
                        else
                        {
                            mGraph.MultTau(pointa1, pointa2, koef * 10);
                        }
                    }
                }
            }


        }

        public void DestroySuspiciousPath(RAntAbstractGraphPath DestroyPath, double koef)
        {
            DestroyLongEdges(DestroyPath, koef);
        }

        /// <summary>
        /// Walks ant 0 to the end with Exploration held at 0. It then sets tau and the initial tau
        /// to 1/value, and the local evaporation constant to 1/(value*steps). A tour of length 500
        /// with 70 steps gives 0.002 and about 0.0000286.
        /// </summary>
        public override void GuessQualitySolution()
        {
            double tmpExploration;
            tmpExploration = mParams.Exploration;
            mParams.Exploration = 0;

            while (mAnts[0].Move()) ;

            double value;

            value = mAnts[0].CalculatePathValue();

            mGraph.ResetTau(1 / value);
            mParams.EvaporationLocalConst = 1 / (value * mAnts[0].GetPath().CurrentStep);
            mParams.Exploration = tmpExploration;
            mGraph.SetInitTau(1 / value);
        }
        #endregion

        #region Visualisation methods

        /// <summary>
        /// Keeps its own copy of the visualiser and resets the best paths, with the best value set
        /// to double.MaxValue.
        /// </summary>
        public override void CopyVisualisation(RAntAbstractVisualiseGraph nVisualise)
        {
            mVisualiser = new RAntTspVisualiseGraph(nVisualise.Size);
            mVisualiser.Copy(nVisualise);

            mBestIterationPath = new RAntAbstractGraphPath(nVisualise.Size);
            mBestPath = new RAntAbstractGraphPath(nVisualise.Size);
            mBestPathValue = double.MaxValue;
        }

        /// <summary>
        /// Uses the passed visualiser itself; any type other than RAntTspVisualiseGraph throws
        /// InvalidCastException.
        /// </summary>
        public override void SetVisualisation(RAntAbstractVisualiseGraph nVisualise)
        {
            mVisualiser = (RAntTspVisualiseGraph)nVisualise;
            mBestIterationPath = new RAntAbstractGraphPath(nVisualise.Size);
            mBestPath = new RAntAbstractGraphPath(nVisualise.Size);
            mBestPathValue = double.MaxValue;
        }

        #endregion
    }
}
