/*
 * Ant colony specialisation that pairs MCS ants, graph, paths and visualiser, and periodically
 * weakens pheromone on selected nodes of the best path. GuessQualitySolution runs one greedy ant
 * to seed the pheromone bounds. Every 25 iterations, GraphConstant triggers CorrectConstantGraph,
 * whose two passes score each best-path node by what removing it would leave uncovered. Per-node
 * suspicion values from mCorrectionData scale that score and decay once a node has been chosen.
 */
using System;
using RAntSystem;
using RAntCommon;

namespace RAntSystem.MCS
{
    class RAntMCSColony : RAntAbstractColony
    {
        public RAntMCSColony()
        {
            mCorrectionData = new RAntMCSCorrectionData();
        }
        public RAntMCSColony(int nNumberOfAnts)
            : base(nNumberOfAnts)
        {
            mCorrectionData = new RAntMCSCorrectionData();
        }
        public override void SetColonySize(int nSize)
        {
            base.SetColonySize(nSize);
            // The array is sized by nSize, but the loop fills only mNumberOfAnts slots. The ants
            // must exist before SetAntParams runs.
            mAnts = new RAntMCS[nSize];
            for (int i = 0; i < mNumberOfAnts; i++)
            {
                mAnts[i] = new RAntMCS();
            }
            SetAntParams();
        }
        public override double ComparePaths(RAntAbstractGraphPath A, RAntAbstractGraphPath B)
        {
            return 0;
        }
        public override void Initialize1(int GraphSize)
        {
            base.Initialize1(GraphSize);
            mVisualiser.InitRandom();
            // The graph is built from the visualiser's freshly randomised coordinate list.
            // SetGraph then hands it to every ant.
            mGraph = new RAntMCSGraph(1);
            mGraph.CreateFromKordList(mVisualiser.GetPath());
            SetGraph(mGraph);
            mBestPath = new RAntMCSGraphPath(mVisualiser.Size);
            mBestIterationPath = new RAntMCSGraphPath(mVisualiser.Size);
            BestIterationPathValue = double.MaxValue;
            BestPathValue = double.MaxValue;
            // Both best paths start out holding every node 0..Size-1 with value double.MaxValue,
            // so the first real solution replaces them.
            for (int i = 0; i < mVisualiser.Size; i++)
            {
                mBestPath.AddPoint(i);
                mBestIterationPath.AddPoint(i);
            }
        }
        public override void SetGraph(RAntAbstractGraph nGraph)
        {
            // mGraph is assigned before SetAntGraphs so the ants receive the new graph rather than
            // the previous one.
            mGraph = nGraph;
            SetAntGraphs();
            base.SetGraph(nGraph);
        }
        public override void CopyGraph(RAntAbstractGraph nGraph)
        {
            mGraph = new RAntMCSGraph(nGraph.Size);
            // The cast requires nGraph to be an RAntMCSGraph, otherwise it throws
            // InvalidCastException.
            mGraph.Copy((RAntMCSGraph)nGraph);
            SetAntGraphs();
            base.CopyGraph(nGraph);
        }
        public override void GlobalUpdateRule()
        {
            // Scales every tau by 1 - EvaporationGlobal/2. For example, EvaporationGlobal 0.2
            // gives a factor of 0.9.
            mGraph.MultTau(1.0-mParams.EvaporationGlobal*0.5);
        }
        public override bool GraphConstant() // warunek powtórzenia algorytmu
        {
            // True on total iterations 1, 26, 51 and so on.
            if ((mIterationCounterTotal % 25) == 1)
                return true;
            else
                return false;
        }
        public override void CorrectConstantGraph() // algorytm
        {
            // Both passes use a factor of 0.001. DestroyMaxResidue runs first and always picks
            // exactly one node, while DestroyMinQuality can pick up to NumberOfDestruction nodes.
            DestroyMaxResidue((RAntMCSGraphPath)mBestPath, 0.001);
            DestroyMinQuality((RAntMCSGraphPath)mBestPath, 0.001);
        }
        /// <summary>
        /// Removes each path node in turn, counts the nodes left uncovered, and scores the node as
        /// its value divided by that count. Example: value 4 with 2 uncovered scores 2. Zero
        /// uncovered scores double.MaxValue, so a redundant node beats any finite score. The strict
        /// comparison keeps the first of equal scores. If no score exceeds 0, tDestroyedNode stays
        /// 0.
        /// </summary>
        private void DestroyMaxResidue(RAntMCSGraphPath Path, double Koef)
        {
            RAntMCSGraphPath tPath = new RAntMCSGraphPath(mGraph.Size);
            tPath.SetConnections((RAntMCSGraph)mGraph);
            double uaValue;
            double tNodeValue; 
            double tBestExploration = 0.0;
            int tDestroyedNode=0;
            for (int i = 0; i < Path.CurrentStep; i++)
            {
                // tPath is reused for every candidate, so its points and coverage must be cleared
                // each time.
                tPath.Reset();
                tPath.ClearCovered();
                for (int j = 0; j < Path.CurrentStep; j++)
                    if (i != j)
                        tPath.AddPoint(Path.GetElement(j));
                uaValue = tPath.NumberOfUnCovered();
                tNodeValue = ((RAntMCSVisualiseGraph)mVisualiser).GetNodeValue(Path.GetElement(i));
                if (uaValue != 0.0)
                    uaValue = tNodeValue / uaValue;
                else
                    uaValue = double.MaxValue;
                if (uaValue > tBestExploration)
                {
                    tBestExploration = uaValue;
                    tDestroyedNode = Path.GetElement(i);
                }
            }
            ((RAntMCSGraph)mGraph).MultTau(tDestroyedNode, Koef);
        }
        /// <summary>
        /// Scores nodes like DestroyMaxResidue but multiplies each score by the node's suspicion.
        /// It then sorts and passes the first NumberOfDestruction nodes to MultTau. Each chosen
        /// node's suspicion also decays, which lowers its score in later corrections.
        /// </summary>
        private void DestroyMinQuality(RAntMCSGraphPath Path, double Koef)
        {
            RAntMCSGraphPath tPath = new RAntMCSGraphPath(mGraph.Size);
            tPath.SetConnections((RAntMCSGraph)mGraph);
            double uaValue;
            double[] Qualities;
            int[] Nodes;
            int z;
            double Residue; 
            Random Rand = new Random();
            Nodes = new int[mGraph.Size];
            Qualities = new double[mGraph.Size];
            for (int i = 0; i < Path.CurrentStep; i++) // obliczanie jakości poszczególnych punktów
            {
                tPath.Reset();
                tPath.ClearCovered();
               
                for (int j = 0; j < Path.CurrentStep; j++)
                    if (i != j)
                        tPath.AddPoint(Path.GetElement(j));
                uaValue = tPath.NumberOfUnCovered();
                Residue = ((RAntMCSVisualiseGraph)mVisualiser).GetNodeValue(Path.GetElement(i));
                if (uaValue > 0.0)
                    uaValue = Residue / uaValue;
                else
                    uaValue = double.MaxValue;
                Qualities[i] = uaValue*mCorrectionData.GetSuspicion(Path.GetElement(i));
                Nodes[i] = Path.GetElement(i);
            }
            //bubble sort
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
            //destroy worst features
            for (int i = 0; i < mCorrectionData.NumberOfDestruction && i < Path.CurrentStep; i++)
            {
                // Rand.Next(1) returns 0 on every call, so every selected node is multiplied.
                if (Rand.Next(1) == 0)
                    ((RAntMCSGraph)mGraph).MultTau(Nodes[i], Koef);
                mCorrectionData.LooseSuspision(Nodes[i]);
            }
        }
        /// <summary>
        /// Differs from DestroyMinQuality in three ways: it multiplies node value by the uncovered
        /// count, applies no suspicion, and stores path positions in Nodes instead of node ids.
        /// </summary>
        private void DestroyMinQualityPair(RAntMCSGraphPath Path, double Koef)
        {
            RAntMCSGraphPath tPath = new RAntMCSGraphPath(mGraph.Size);
            tPath.SetConnections((RAntMCSGraph)mGraph);
            double uaValue;
            double[] Qualities;
            double t;
            int[] Nodes;
            int z;
            Random Rand = new Random();
            Nodes = new int[mGraph.Size];
            Qualities = new double[mGraph.Size];
            for (int i = 0; i < Path.CurrentStep; i++) // obliczanie jakości poszczególnych punktów
            {
                tPath.Reset();
                tPath.ClearCovered();
                for (int j = 0; j < Path.CurrentStep; j++)
                    if (i != j)
                        tPath.AddPoint(Path.GetElement(j));
                uaValue = tPath.NumberOfUnCovered();
                t = ((RAntMCSVisualiseGraph)mVisualiser).GetNodeValue(Path.GetElement(i));
                if (uaValue > 0.0)
                    uaValue = t * uaValue;
                else
                    uaValue = double.MaxValue;
                Qualities[i] = uaValue;
                Nodes[i] = i;
            }
            //bubble sort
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
            //destroy worst features
            for (int i = 0; i < mCorrectionData.NumberOfDestruction && i < Path.CurrentStep; i++)
            {
                if (Rand.Next(1) == 0)
                ((RAntMCSGraph)mGraph).MultTau(Nodes[i], Koef);
            }
        }
        public override void GuessQualitySolution()
        {
            double tExploration = mParams.Exploration;
            // Exploration is set to zero only for this single ant run and restored afterwards.
            mParams.Exploration = 0;
            mAnts[0].StartIteration();
            // The ant keeps stepping until Move returns false.
            do ; while(mAnts[0].Move());
            double t = mAnts[0].CalculatePathValue();
            mHeuristicPathValue = t;
            mBestPath.Copy(mAnts[0].GetPath());
            mBestPathValue = mAnts[0].CalculatePathValue();
            mParams.EvaporationLocalConst = ((RAntMCS)mAnts[0]).CalculateNodeValue();
            mParams.Exploration = tExploration;
            // Pheromone bounds come from the greedy path value t. Example: t = 10, Size 20 and
            // EvaporationGlobal 0.1 give init tau 0.1, min 1/4000 and max 1/9.
            mGraph.SetInitTau(1/t);
            mGraph.SetTauMin(1.0 / (t * mGraph.Size * mGraph.Size));
            mGraph.SetTauMax(1.0 / (t * (1 - mParams.EvaporationGlobal)));
            mGraph.ResetTau();
            mAnts[0].ResetPath();
            // CalculationsStep is a static shared lock, so step records are serialised across
            // colonies.
            lock (RAntAbstractColony.CalculationsStep)
            {
                mCalcutaionSteps.AddStep(0, mBestPathValue);
            }
        }
        public override void CopyVisualisation(RAntAbstractVisualiseGraph nVisualise)
        {
            mVisualiser = new RAntMCSVisualiseGraph(nVisualise.Size);
            mVisualiser.Copy(nVisualise);
            // These are plain abstract paths, whereas CreatePaths and Initialize1 create MCS
            // paths.
            mBestIterationPath = new RAntAbstractGraphPath(nVisualise.Size);
            mBestPath = new RAntAbstractGraphPath(nVisualise.Size);
            mBestPathValue = double.MaxValue;
        }
        public override void SetVisualisation(RAntAbstractVisualiseGraph nVisualise)
        {
            // Throws InvalidCastException unless the argument is an RAntMCSVisualiseGraph.
            mVisualiser = (RAntMCSVisualiseGraph)nVisualise;
            mBestIterationPath = new RAntAbstractGraphPath(nVisualise.Size);
            mBestPath = new RAntAbstractGraphPath(nVisualise.Size);
            mBestPathValue = double.MaxValue;
        }
        public override bool ComparePaths(double ValueA, double ValueB)
        {
            // Equal values return false.
            return ValueA > ValueB;
        }

        

        public override void Test()
        {
            mAnts[0].PathFoundUpdateRule();
        }

        public override void CreatePaths(int Size)
        {
            mBestIterationPath = new RAntMCSGraphPath(Size);
            mBestPath = new RAntMCSGraphPath(Size);
        }
    }
}
