/*
 * Runs ant colony optimisation for the minimum weight vertex cover problem on top of
 * RAntAbstractColony, which holds the ants, graph, best paths and pheromone limits in inherited
 * fields. GuessQualitySolution runs one greedy ant to seed the best path and the tau range.
 * GlobalUpdateRule evaporates every node's pheromone. When GraphConstant reports a correction
 * step, CorrectConstantGraph cuts pheromone on costly nodes of the best cover. Both corrections
 * score a node by its value divided by the edges left uncovered without it, using UnCoveredWithout
 * on a scratch path; node values come from the visualiser given to SetVisualisation, so it must be
 * set before a correction.
 */
using System;
using RAntsPluginInterface.RAntSystem;

namespace RAntsMWVCPPlugin
{
    /// <summary>
    /// colony for minimum weight vertex cover problems
    /// </summary>
    class RAntMWVCPColony : RAntAbstractColony
    {
        /// <summary>
        /// The correction data is created here, so the suspicion values that DestroyMinQuality
        /// reads exist from construction on.
        /// </summary>
        public RAntMWVCPColony(int nNumberOfAnts)
            : base(nNumberOfAnts)
        {
            mCorrectionData = new RAntMWVCPCorrectionData();
        }

        public override void SetColonySize(int nSize)
        {
            base.SetColonySize(nSize);
            // The array is sized by nSize but filled up to mNumberOfAnts, so base.SetColonySize
            // must run first; SetAntParams comes after the loop so it sees the new ants, not the
            // old array.
            mAnts = new RAntMWVCP[nSize];
            for (int i = 0; i < mNumberOfAnts; i++)
            {
                mAnts[i] = new RAntMWVCP();
            }
            SetAntParams();
        }

        public override double ComparePaths(RAntAbstractGraphPath A, RAntAbstractGraphPath B)
        {
            return 0;
        }

        public override bool ComparePaths(double ValueA, double ValueB)
        {
            return ValueA > ValueB;
        }

        public override void CreatePaths(int Size)
        {
            mBestIterationPath = new RAntMWVCPGraphPath(Size);
            mBestPath = new RAntMWVCPGraphPath(Size);
        }

        /// <summary>
        /// The colony builds its own RAntMWVCPGraph and fills it with Copy from the caller's graph.
        /// The ants are pointed at that instance through SetAntGraphs before the base class
        /// finishes. The cast requires nGraph to be an RAntMWVCPGraph.
        /// </summary>
        public override void CopyGraph(RAntAbstractGraph nGraph)
        {
            mGraph = new RAntMWVCPGraph(nGraph.Size);
            mGraph.Copy((RAntMWVCPGraph)nGraph);
            SetAntGraphs();
            base.CopyGraph(nGraph);
        }

        public override void SetVisualisation(RAntAbstractVisualiseGraph nVisualise)
        {
            mVisualiser = (RAntMWVCPVisualiseGraph)nVisualise;
            mBestIterationPath = new RAntAbstractGraphPath(nVisualise.Size);
            mBestPath = new RAntAbstractGraphPath(nVisualise.Size);
            mBestPathValue = double.MaxValue;
        }

        /// <summary>
        /// Scales every node's tau by one minus half the global evaporation; for example,
        /// EvaporationGlobal 0.1 multiplies all tau by 0.95.
        /// </summary>
        public override void GlobalUpdateRule()
        {
            mGraph.MultTau(1.0 - mParams.EvaporationGlobal * 0.5);
        }

        /// <summary>
        /// the graph is corrected every 25 iterations
        /// </summary>
        public override bool GraphConstant()
        {
            // True at total iterations 1, 26, 51 and so on, since only those leave remainder 1
            // after division by 25.
            return (mIterationCounterTotal % 25) == 1;
        }

        public override void CorrectConstantGraph()
        {
            // Both corrections work on the colony's best cover. Max residue lowers one node and
            // min quality lowers up to NumberOfDestruction nodes, each by scaling tau with 0.001.
            DestroyMaxResidue((RAntMWVCPGraphPath)mBestPath, 0.001);
            DestroyMinQuality((RAntMWVCPGraphPath)mBestPath, 0.001);
        }

        /// <summary>
        /// number of edges left uncovered when the node at Index is taken out of Path
        /// </summary>
        private int UnCoveredWithout(RAntMWVCPGraphPath Path, RAntMWVCPGraphPath tPath, int Index)
        {
            // tPath is scratch space supplied by the caller; Reset and ClearCovered empty it so
            // the count reflects only the nodes added below.
            tPath.Reset();
            tPath.ClearCovered();
            for (int j = 0; j < Path.CurrentStep; j++)
                if (Index != j)
                    tPath.AddPoint(Path.GetElement(j));
            // For example, cover {2, 5, 7} with Index 1 rebuilds {2, 7} and counts the edges that
            // neither of those nodes touches.
            return tPath.NumberOfUnCovered();
        }

        /// <summary>
        /// lowers the pheromone of the node whose cost is highest for the edges only it covers
        /// </summary>
        private void DestroyMaxResidue(RAntMWVCPGraphPath Path, double Koef)
        {
            // The scratch path gets the graph's connections once, and UnCoveredWithout then
            // rebuilds it for every node.
            RAntMWVCPGraphPath tPath = new RAntMWVCPGraphPath(mGraph.Size);
            tPath.SetConnections((RAntMWVCPGraph)mGraph);
            double uaValue;
            double tNodeValue;
            double tBestExploration = 0.0;
            int tDestroyedNode = 0;
            for (int i = 0; i < Path.CurrentStep; i++)
            {
                uaValue = UnCoveredWithout(Path, tPath, i);
                tNodeValue = ((RAntMWVCPVisualiseGraph)mVisualiser).GetNodeValue(Path.GetElement(i));
                // This is the cost per edge that only this node covers. Value 6 leaving 3 edges
                // uncovered scores 2, and value 4 leaving 1 scores 4, so the second node wins. A
                // node whose removal uncovers nothing scores double.MaxValue and is picked first.
                if (uaValue != 0.0)
                    uaValue = tNodeValue / uaValue;
                else
                    uaValue = double.MaxValue;
                // The strict comparison keeps the first node on ties; because tBestExploration
                // starts at 0, any positive score replaces it.
                if (uaValue > tBestExploration)
                {
                    tBestExploration = uaValue;
                    tDestroyedNode = Path.GetElement(i);
                }
            }
            ((RAntMWVCPGraph)mGraph).MultTau(tDestroyedNode, Koef);
        }

        /// <summary>
        /// lowers the pheromone of the nodes of worst quality, weighted by their suspicion
        /// </summary>
        private void DestroyMinQuality(RAntMWVCPGraphPath Path, double Koef)
        {
            RAntMWVCPGraphPath tPath = new RAntMWVCPGraphPath(mGraph.Size);
            tPath.SetConnections((RAntMWVCPGraph)mGraph);
            double uaValue;
            double Residue;
            int z;
            Random Rand = new Random();
            // Both arrays are sized by the graph, so the best path must hold no more nodes than
            // the graph has; only the first CurrentStep entries are used.
            int[] Nodes = new int[mGraph.Size];
            double[] Qualities = new double[mGraph.Size];
            for (int i = 0; i < Path.CurrentStep; i++)
            {
                uaValue = UnCoveredWithout(Path, tPath, i);
                Residue = ((RAntMWVCPVisualiseGraph)mVisualiser).GetNodeValue(Path.GetElement(i));
                if (uaValue > 0.0)
                    uaValue = Residue / uaValue;
                else
                    uaValue = double.MaxValue;
                // The ratio is weighted by the node's suspicion, so a node whose suspicion was
                // already lowered below 1.0 ranks below an otherwise equal node.
                Qualities[i] = uaValue * mCorrectionData.GetSuspicion(Path.GetElement(i));
                Nodes[i] = Path.GetElement(i);
            }
            // This exchange sort over all pairs leaves Qualities in descending order, with Nodes
            // moved alongside. For example, [1, 3, 2] becomes [3, 2, 1], so the highest-scoring
            // nodes come first.
            for (int i = 0; i < Path.CurrentStep; i++)
                for (int j = 0; j < Path.CurrentStep; j++)
                {
                    if (Qualities[i] > Qualities[j])
                    {
                        uaValue = Qualities[i];
                        Qualities[i] = Qualities[j];
                        Qualities[j] = uaValue;
                        z = Nodes[i];
                        Nodes[i] = Nodes[j];
                        Nodes[j] = z;
                    }
                }
            // At most NumberOfDestruction nodes are handled, fewer when the cover is smaller; each
            // handled node also loses suspicion, so it ranks lower in the next correction.
            for (int i = 0; i < mCorrectionData.NumberOfDestruction && i < Path.CurrentStep; i++)
            {
                if (Rand.Next(1) == 0)
                    ((RAntMWVCPGraph)mGraph).MultTau(Nodes[i], Koef);
                mCorrectionData.LooseSuspision(Nodes[i]);
            }
        }

        /// <summary>
        /// a greedy ant gives the first solution and the pheromone limits
        /// </summary>
        public override void GuessQualitySolution()
        {
            // Exploration is zeroed for the greedy run and restored afterwards, so later
            // iterations use the configured value.
            double tExploration = mParams.Exploration;
            mParams.Exploration = 0;
            mAnts[0].StartIteration();
            // Move is called until it returns false, which ends the ant's cover.
            while (mAnts[0].Move())
            {
            }
            double t = mAnts[0].CalculatePathValue();
            mHeuristicPathValue = t;
            mBestPath.Copy(mAnts[0].GetPath());
            mBestPathValue = mAnts[0].CalculatePathValue();
            mParams.EvaporationLocalConst = ((RAntMWVCP)mAnts[0]).CalculateNodeValue();
            mParams.Exploration = tExploration;
            // The limits come from the greedy value t. With t = 20, 10 nodes and EvaporationGlobal
            // 0.1, the initial tau is 0.05, the minimum is 0.0005 and the maximum is about 0.0556.
            mGraph.SetInitTau(1 / t);
            mGraph.SetTauMin(1.0 / (t * mGraph.Size * mGraph.Size));
            mGraph.SetTauMax(1.0 / (t * (1 - mParams.EvaporationGlobal)));
            mGraph.ResetTau();
            // The greedy path has already been copied into mBestPath before the ant's own path is
            // reset.
            mAnts[0].ResetPath();
            // Step 0 records the greedy value and is added while holding the CalculationsStep
            // lock.
            lock (CalculationsStep)
            {
                mCalcutaionSteps.AddStep(0, mBestPathValue);
            }
        }

        public override void Test()
        {
            mAnts[0].PathFoundUpdateRule();
        }
    }
}
