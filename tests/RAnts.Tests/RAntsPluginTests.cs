/*
 * Runs xUnit tests on the plug-in side. They cover plug-in loading through RAntPluginHolder, full
 * runs of the MWVCP and both TSP plug-in clusters, and single pieces such as long-edge correction,
 * rank-based update, information exchange, correction data, edge intersection and path growth. Run
 * takes a cluster through Initialize, start, waiting and GetBestPath, and the assertion helpers
 * check the best colony against geometry or cover rules recomputed in the test. Private fields are
 * read by reflection where internal results are compared. Temporary folders are deleted once their
 * asserts pass.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using RAntGUI;
using RAntsMWVCPPlugin;
using RAntsPluginInterface.RAntSystem;
using Xunit;

namespace RAnts.Tests
{
    /// <summary>
    /// plug-in side: RAntPluginHolder, the three plug-ins and the RAntsPluginInterface.RAntSystem classes
    /// </summary>
    public class RAntsPluginTests
    {
        /// <summary>
        /// Polls every 20 ms against one 60-second deadline shared by all colonies, so a colony
        /// that never stops fails its assert instead of hanging the run.
        /// </summary>
        private static void WaitForColonies(RAntAbstractColonyCluster Cluster)
        {
            DateTime End = DateTime.Now.AddSeconds(60);
            for (int i = 0; i < Cluster.NumberOfColonies; i++)
            {
                while (Cluster.IsColonyActive(i) && DateTime.Now < End)
                    Thread.Sleep(20);
                Assert.False(Cluster.IsColonyActive(i));
            }
        }

        /// <summary>
        /// Initialize(0) runs before MaxIterations is set, and GetBestPath runs after every colony
        /// has stopped, so BestColony and BestPathValue reflect finished runs.
        /// </summary>
        private static RAntAbstractColonyCluster Run(RAntAbstractColonyCluster Cluster, int Iterations)
        {
            Cluster.Initialize(0);
            for (int i = 0; i < Cluster.NumberOfColonies; i++)
                Cluster.GetColony(i).MaxIterations = Iterations;
            Cluster.StartColonies();
            WaitForColonies(Cluster);
            Cluster.GetBestPath();
            return Cluster;
        }

        /// <summary>
        /// Recomputes the tour length from the node positions and closes the loop with the modulo;
        /// for 4 nodes, i = 3 pairs element 3 with element 0. Every node must be visited, and both
        /// the cluster value and the path's own value must match to 9 decimals.
        /// </summary>
        private static void AssertTour(RAntAbstractColonyCluster Cluster)
        {
            RAntAbstractColony Colony = Cluster.GetColony(Cluster.BestColony);
            RAntAbstractGraphPath Path = Colony.BestPath;
            Kord[] Positions = Colony.GetVisualisation().GetPath();
            bool[] Visited = new bool[Positions.Length];
            double Length = 0;
            for (int i = 0; i < Path.CurrentStep; i++)
            {
                Visited[Path.GetElement(i)] = true;
                Length += Kord.Distance(Positions[Path.GetElement(i)], Positions[Path.GetElement((i + 1) % Path.CurrentStep)]);
            }
            Assert.All(Visited, Assert.True);
            Assert.Equal(Length, Cluster.BestPathValue, 9);
            Assert.Equal(Length, Path.Value, 9);
        }

        private static void AssertSamePath(RAntAbstractGraphPath Expected, RAntAbstractGraphPath Actual)
        {
            Assert.Equal(Expected.CurrentStep, Actual.CurrentStep);
            for (int i = 0; i < Expected.CurrentStep; i++)
                Assert.Equal(Expected.GetElement(i), Actual.GetElement(i));
        }

        [Fact]
        public void HolderLoadsThePluginsOfThePluginsFolder()
        {
            // A fresh GUID folder keeps test runs apart; the assemblies go into its Plugins
            // subfolder, while the holder is given the parent folder.
            string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string Plugins = Path.Combine(Folder, "Plugins");
            Directory.CreateDirectory(Plugins);
            foreach (string f in new[] { "RAntsMWVCPPlugin.dll", "RAntsTSPPlugin.dll", "RAntsPluginTSP.dll" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f), Path.Combine(Plugins, f));
            RAntPluginHolder Holder = new RAntPluginHolder(10);

            Holder.LoadPluginsFromDirectory(Folder);

            // Three assemblies are copied but only two plug-ins are expected, MWVCPPlugin at index
            // 0 and TSPPlugin at 1, so RAntsPluginTSP.dll does not appear through directory
            // loading.
            Assert.Equal(2, Holder.MaxIndex);
            Assert.Equal(new[] { "MWVCPPlugin", "TSPPlugin" }, new[] { Holder.GetName(0), Holder.GetName(1) });
            Assert.NotNull(Holder.GetCluster("TSPPlugin"));
            Assert.NotNull(Holder.GetCluster(0));
            // Looking up an unknown name gives null.
            Assert.Null(Holder.GetCluster("NoSuchPlugin"));
            // Cleanup is reached only when every assert above has passed.
            Directory.Delete(Folder, true);
        }

        [Fact]
        public void MwvcpPluginCoversEveryEdgeAtTheCostOfItsNodes()
        {
            RAntAbstractColonyCluster Cluster = Run(new RAntsMWVCPPlugin.PluginInfo().GetCluster(), 30);

            RAntAbstractColony Colony = Cluster.GetColony(Cluster.BestColony);
            RAntAbstractGraphPath Path = Colony.BestPath;
            RAntMWVCPVisualiseGraph Graph = (RAntMWVCPVisualiseGraph)Colony.GetVisualisation();
            bool[] Chosen = new bool[Graph.Size];
            double Cost = 0;
            for (int i = 0; i < Path.CurrentStep; i++)
            {
                Chosen[Path.GetElement(i)] = true;
                Cost += Graph.GetNodeValue(Path.GetElement(i));
            }
            // Each unordered edge is checked once, with j > i. The chosen nodes must touch every
            // edge, and BestPathValue must equal their summed values exactly, with no tolerance.
            for (int i = 0; i < Graph.Size; i++)
                for (int j = i + 1; j < Graph.Size; j++)
                    if (Graph.GetConnection(i, j))
                        Assert.True(Chosen[i] || Chosen[j], "edge " + i + "-" + j + " not covered");
            Assert.Equal(Cost, Cluster.BestPathValue);
        }

        [Fact]
        public void TspPluginFindsAClosedTourThroughEveryNode()
        {
            AssertTour(Run(new RAntsTSPPlugin.PluginInfo().GetCluster(), 30));
        }

        [Fact]
        public void OlderPluginTspAddedByHandFindsAClosedTourThroughEveryNode()
        {
            RAntPluginHolder Holder = new RAntPluginHolder(10);
            RAntsPluginTSP.PluginInfo Info = new RAntsPluginTSP.PluginInfo();
            // The plug-in is added to the holder directly under its Name, and its cluster is then
            // looked up as "PluginTSP".
            Holder.AddPlugin(new RAntPlugin(Info.Name, Info));

            AssertTour(Run(Holder.GetCluster("PluginTSP"), 30));
        }

        [Fact]
        public void OptimalCoverSearchFindsTheCheapestCover()
        {
            RAntMWVCPVisualiseGraph Graph = new RAntMWVCPVisualiseGraph(12);
            Graph.InitRandom();
            Graph.CreateGraph();
            bool[,] Edges = new bool[Graph.Size, Graph.Size];
            for (int i = 0; i < Graph.Size; i++)
                for (int j = 0; j < Graph.Size; j++)
                    Edges[i, j] = Graph.GetConnection(i, j);
            double Cheapest = double.MaxValue;
            // Brute force over all 2^12 = 4096 subsets. Bit i of Set marks node i as chosen, an
            // edge i-j with neither end chosen rules the subset out, and i != j ignores
            // self-loops.
            for (int Set = 0; Set < 1 << Graph.Size; Set++)
            {
                double Cost = 0;
                bool Covers = true;
                for (int i = 0; i < Graph.Size; i++)
                {
                    if ((Set >> i & 1) == 1)
                        Cost += Graph.GetNodeValue(i);
                    for (int j = 0; j < Graph.Size; j++)
                        if (Edges[i, j] && i != j && (Set >> i & 1) == 0 && (Set >> j & 1) == 0)
                            Covers = false;
                }
                if (Covers)
                    Cheapest = Math.Min(Cheapest, Cost);
            }

            // The graph's own search is compared with the brute-force minimum through its private
            // BestValue field, read by reflection.
            Graph.CalculateOptimalPath(0, Edges, Graph.NumberOfEdges, 0);

            Assert.Equal(Cheapest, typeof(RAntMWVCPVisualiseGraph).GetField("BestValue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Graph));
        }

        private static void AssertLongestEdgeCut(RAntAbstractColony Colony, RAntAbstractGraph Graph, Action<RAntAbstractGraphPath> DestroyLongEdges)
        {
            // a path of 7 nodes: its edge 0-1 is the longest, its edge 2-3 the shortest
            double[] Lengths = { 10, 5, 1, 4.5, 5.5, 4, 5 };
            // Edge i joins node i and node (i + 1) mod 7, so the last length, 5, belongs to edge
            // 6-0. All tau start at 1, and this path becomes the colony's best path.
            RAntAbstractGraphPath Path = new RAntAbstractGraphPath();
            Graph.ResetTau(1);
            for (int i = 0; i < Lengths.Length; i++)
            {
                Graph.setDelta(i, (i + 1) % Lengths.Length, Lengths[i]);
                Path.AddPoint(i);
            }
            Colony.SetGraph(Graph);
            Colony.SetBestGraphPath(Path);

            // The correction repeats until edge 0-1 changes, at most 100 times. Its tau must end
            // at 1 × 0.01, and the shortest edge, 2-3, must keep 1.
            for (int n = 0; n < 100 && Graph.getTau(0, 1) == 1; n++)
                DestroyLongEdges(Colony.BestPath);

            Assert.Equal(0.01, Graph.getTau(0, 1), 9);
            Assert.Equal(1, Graph.getTau(2, 3));
        }

        [Fact]
        public void LongEdgeCorrectionCutsTheLongestEdgeOfTheBestPath()
        {
            RAntsPluginTSP.RAntTspColony Older = new RAntsPluginTSP.RAntTspColony(1);
            // The same check runs against both TSP plug-in colonies, each with its own graph type.
            AssertLongestEdgeCut(Older, new RAntsPluginTSP.RAntTspGraph(7), P => Older.DestroyLongEdges(P, 0.01));
            RAntsTSPPlugin.RAntTspColony Newer = new RAntsTSPPlugin.RAntTspColony(1);
            AssertLongestEdgeCut(Newer, new RAntsTSPPlugin.RAntTspGraph(7), P => Newer.DestroyLongEdges(P, 0.01));
        }

        [Fact]
        public void RankBasedUpdateRewardsTheBestAnt()
        {
            RAntAbstractColonyCluster Cluster = new RAntsTSPPlugin.PluginInfo().GetCluster();
            Cluster.Initialize(0);
            RAntAbstractColony Colony = Cluster.GetColony(0);
            // With correction and elitism off, RankBasedMax 1 and EvaporationLocal 1, each edge of
            // the best tour after one Iterate is expected to hold exactly 1 / BestPathValue; for
            // example, a tour of length 4 gives 0.25.
            Colony.UsePeheromoneCorrection = false;
            Colony.CalculationInfo.RankBased = true;
            Colony.CalculationInfo.RankBasedMax = 1;
            Colony.CalculationInfo.ElitismType = RAntCalculationInfo.RAntElitistType.NoElitism;
            Colony.Params.EvaporationLocal = 1;

            Colony.Iterate();

            // mGraph is private to RAntAbstractColony, so the colony's graph is read by
            // reflection.
            RAntAbstractGraph Graph = (RAntAbstractGraph)typeof(RAntAbstractColony).GetField("mGraph", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Colony);
            RAntAbstractGraphPath Best = Colony.BestPath;
            for (int i = 0; i < Best.CurrentStep; i++)
                Assert.Equal(1 / Colony.BestPathValue, Graph.getTau(Best.GetElement(i), Best.GetElement((i + 1) % Best.CurrentStep)), 9);
        }

        [Fact]
        public void InitCircleKeepsTheNodesOnTheScreen()
        {
            RAntAbstractVisualiseGraph Graph = new RAntAbstractVisualiseGraph(50);

            // All 50 circle positions must fall inside the unit square, with both coordinates
            // between 0 and 1.
            Graph.InitCircle();

            foreach (Kord Node in Graph.GetPath())
            {
                Assert.InRange(Node.X, 0, 1);
                Assert.InRange(Node.Y, 0, 1);
            }
        }

        /// <summary>
        /// ResetBestPath runs first, then colony i receives Values[i]; Values must not be longer
        /// than the cluster's colony count.
        /// </summary>
        private static void SetValues(RAntAbstractColonyCluster Cluster, double[] Values)
        {
            Cluster.ResetBestPath();
            for (int i = 0; i < Values.Length; i++)
                Cluster.GetColony(i).BestPathValue = Values[i];
        }

        /// <summary>
        /// Every call starts from the same values {5, 2, 7, 3, 9}, so each topology's result can be
        /// read against that start.
        /// </summary>
        private static double[] Exchange(RAntAbstractColonyCluster Cluster, RAntAbstractColonyCluster.RNetworkTopologies Topology)
        {
            SetValues(Cluster, new double[] { 5, 2, 7, 3, 9 });
            Cluster.Topology = Topology;
            Cluster.InformationExchange();
            double[] Values = new double[Cluster.NumberOfColonies];
            for (int i = 0; i < Values.Length; i++)
                Values[i] = Cluster.GetColony(i).BestPathValue;
            return Values;
        }

        [Fact]
        public void InformationExchangeFollowsTheTopologyAndSavesClusterSteps()
        {
            RAntAbstractColonyCluster Cluster = new RAntsTSPPlugin.PluginInfo().GetCluster();
            Cluster.NumberOfColonies = 5;
            Run(Cluster, 5);
            RAntAbstractGraphPath Best = new RAntAbstractGraphPath();
            Best.Copy(Cluster.GetColony(1).BestPath);

            // With ReplaceWorst, the worst colony (9, index 4) takes the best value 2 and colony
            // 1's path, and the others keep theirs.
            Assert.Equal(new double[] { 5, 2, 7, 3, 2 }, Exchange(Cluster, RAntAbstractColonyCluster.RNetworkTopologies.ReplaceWorst));
            AssertSamePath(Best, Cluster.GetColony(4).BestPath);
            // FullyConnected spreads the best value 2 and its path to every colony.
            Assert.Equal(new double[] { 2, 2, 2, 2, 2 }, Exchange(Cluster, RAntAbstractColonyCluster.RNetworkTopologies.FullyConnected));
            for (int i = 0; i < Cluster.NumberOfColonies; i++)
                AssertSamePath(Best, Cluster.GetColony(i).BestPath);
            // For Ring, the expected values trace as follows: in order, each colony takes the
            // better of itself and the next one, and colony 4 sees colony 0 already changed to 2,
            // giving {2, 2, 3, 3, 2}.
            Assert.Equal(new double[] { 2, 2, 3, 3, 2 }, Exchange(Cluster, RAntAbstractColonyCluster.RNetworkTopologies.Ring));
            // RingSwich rotates the values so that colony i holds colony i + 1's value;
            // ParallelIndependentRuns leaves them unchanged.
            Assert.Equal(new double[] { 2, 7, 3, 9, 5 }, Exchange(Cluster, RAntAbstractColonyCluster.RNetworkTopologies.RingSwich));
            Assert.Equal(new double[] { 5, 2, 7, 3, 9 }, Exchange(Cluster, RAntAbstractColonyCluster.RNetworkTopologies.ParallelIndependentRuns));

            string Base = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // Results land in Base\Name\. The first line of TestClusterSteps.txt must be "1 2",
            // and the summary must name the best value 2 at index 1, with two spaces before Index.
            string Folder = Base + "\\" + Cluster.Name + "\\";
            Cluster.SaveResults(Base);
            string[] Steps = File.ReadAllLines(Folder + "TestClusterSteps.txt");
            Assert.Equal(5, Steps.Length);
            Assert.Equal("1 2", Steps[0]);
            Assert.Contains("correction Best: 2  Index:1", File.ReadAllText(Folder + "rezultati.txt"));
            // Each file is deleted by name so that the non-recursive Directory.Delete finds an
            // empty folder.
            File.Delete(Folder + "rezultati.txt");
            File.Delete(Folder + "TestClusterSteps.txt");
            for (int i = 0; i < Cluster.NumberOfColonies; i++)
                File.Delete(Folder + "Test" + i + ".txt");
            Directory.Delete(Folder);
        }

        [Fact]
        public void CorrectionDataLosesSuspicionOnlyWhenTold()
        {
            // Both correction data classes, built for 3 nodes, must behave alike. Suspicion starts
            // at 1.0, one LooseSuspision lowers only that node to 0.9, and ResetSuspision restores
            // 1.0.
            RAntAbstractCorrectionData Plugin = new RAntMWVCPCorrectionData(3);
            global::RAntSystem.MCS.RAntMCSCorrectionData Program = new global::RAntSystem.MCS.RAntMCSCorrectionData(3);

            Assert.Equal(1.0, Plugin.GetSuspicion(1), 9);
            Assert.Equal(1.0, Program.GetSuspicion(1), 9);
            Plugin.LooseSuspision(1);
            Program.LooseSuspision(1);
            Assert.Equal(0.9, Plugin.GetSuspicion(1), 9);
            Assert.Equal(0.9, Program.GetSuspicion(1), 9);
            Assert.Equal(1.0, Plugin.GetSuspicion(0), 9);
            Assert.Equal(1.0, Program.GetSuspicion(0), 9);
            Plugin.ResetSuspision();
            Program.ResetSuspision();
            Assert.Equal(1.0, Plugin.GetSuspicion(1), 9);
            Assert.Equal(1.0, Program.GetSuspicion(1), 9);
        }

        [Fact]
        public void EdgesIntersectOnlyWhenTheyCross()
        {
            Edge Diagonal = new Edge(0, 0, 1, 1);

            // The unit-square diagonals cross at (0.5, 0.5), and the collinear segment from (2,2)
            // to (3,3) never meets the first one. The segment from (1,0) to (0.6,0.4) lies on the
            // other diagonal but stops before (0.5, 0.5), so it must not count.
            Assert.True(Diagonal.Intersect(new Edge(0, 1, 1, 0)));
            Assert.False(Diagonal.Intersect(new Edge(2, 2, 3, 3)));
            Assert.False(Diagonal.Intersect(new Edge(1, 0, 0.6, 0.4)));
        }

        [Fact]
        public void GraphPathGrowsPastItsFirstSize()
        {
            // A starting size of 2 must not cap the path: all 60 added points are kept, in order.
            RAntAbstractGraphPath Path = new RAntAbstractGraphPath(2);

            for (int i = 0; i < 60; i++)
                Path.AddPoint(i);

            Assert.Equal(60, Path.CurrentStep);
            Assert.Equal(59, Path.GetElement(59));
        }
    }
}
