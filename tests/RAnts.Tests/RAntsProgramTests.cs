/*
 * Tests the RAntSystem classes of the main program. TSP and MCS clusters are built directly, then
 * started, stopped, resumed, drawn and saved, and units such as selection, choice of the cluster's
 * best colony, long-edge correction, min-max clamping, edges and paths are tested alone.
 * NewTspCluster runs Initialize(15) before Run, which only sets MaxIterations, starts the colonies
 * and waits. Best paths are read from the private mBestPath field by reflection and checked
 * against positions or edge cover recomputed in the test.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using RAntCommon;
using RAntSystem;
using RAntSystem.MCS;
using RAntSystem.TSP;
using Xunit;

namespace RAnts.Tests
{
    /// <summary>
    /// RAnts.exe side: the RAntSystem classes as RAntsMain calls them
    /// </summary>
    public class RAntsProgramTests
    {
        /// <summary>
        /// Polls every 20 ms against one 60-second deadline shared by all colonies, then requires
        /// each colony to be inactive.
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
        /// This Run neither initializes the cluster nor calls GetBestPath, so callers must
        /// initialize first.
        /// </summary>
        private static void Run(RAntAbstractColonyCluster Cluster, int Iterations)
        {
            for (int i = 0; i < Cluster.NumberOfColonies; i++)
                Cluster.GetColony(i).MaxIterations = Iterations;
            Cluster.StartColonies();
            WaitForColonies(Cluster);
        }

        private static RAntAbstractColonyCluster NewTspCluster(int nNumberOfColonies)
        {
            RAntAbstractColonyCluster Cluster = new RAntTspColonyCluster(nNumberOfColonies);
            Cluster.Initialize(15);
            return Cluster;
        }

        private static RAntAbstractGraphPath BestPath(RAntAbstractColony Colony)
        {
            // The object returned is the colony's own path, so LongEdgeCorrection can fill it
            // directly.
            FieldInfo Field = typeof(RAntAbstractColony).GetField("mBestPath", BindingFlags.NonPublic | BindingFlags.Instance);
            return (RAntAbstractGraphPath)Field.GetValue(Colony);
        }

        /// <summary>
        /// The length includes the closing edge from the last node back to the first through the
        /// modulo. It must match both BestPathValue and the path's stored Value to 9 decimals, and
        /// every node must appear.
        /// </summary>
        private static void AssertTour(RAntAbstractColony Colony)
        {
            RAntAbstractGraphPath Path = BestPath(Colony);
            Kord[] Positions = Colony.GetVisualisation().GetPath();
            bool[] Visited = new bool[Positions.Length];
            double Length = 0;
            for (int i = 0; i < Path.CurrentStep; i++)
            {
                Visited[Path.GetElement(i)] = true;
                Length += Kord.Distance(Positions[Path.GetElement(i)], Positions[Path.GetElement((i + 1) % Path.CurrentStep)]);
            }
            Assert.All(Visited, Assert.True);
            Assert.Equal(Length, Colony.BestPathValue, 9);
            Assert.Equal(Length, Path.Value, 9);
        }

        [Fact]
        public void TspClusterFindsAClosedTourThroughEveryNode()
        {
            RAntAbstractColonyCluster Cluster = NewTspCluster(1);
            Run(Cluster, 30);

            AssertTour(Cluster.GetColony(0));
        }

        [Fact]
        public void RankBasedColonyStillFindsATour()
        {
            RAntAbstractColonyCluster Cluster = NewTspCluster(1);
            // Rank-based mode is switched on after Initialize and before the start, and the result
            // must still be a full closed tour.
            Cluster.GetColony(0).CalculationInfo.RankBased = true;
            Run(Cluster, 30);

            AssertTour(Cluster.GetColony(0));
        }

        [Fact]
        public void MwvcpClusterCoversEveryEdgeAtTheCostOfItsNodes()
        {
            RAntAbstractColonyCluster Cluster = new RAntMCSColonyCluster(1);
            Cluster.Initialize(15);
            Run(Cluster, 30);

            RAntAbstractColony Colony = Cluster.GetColony(0);
            RAntAbstractGraphPath Path = BestPath(Colony);
            RAntMCSVisualiseGraph Graph = (RAntMCSVisualiseGraph)Colony.GetVisualisation();
            bool[] Chosen = new bool[Graph.Size];
            double Cost = 0;
            for (int i = 0; i < Path.CurrentStep; i++)
            {
                Chosen[Path.GetElement(i)] = true;
                Cost += Graph.GetNodeValue(Path.GetElement(i));
            }
            // Each edge i-j with j > i must have at least one chosen end, and the cost must equal
            // BestPathValue exactly.
            for (int i = 0; i < Graph.Size; i++)
                for (int j = i + 1; j < Graph.Size; j++)
                    if (Graph.GetConnection(i, j))
                        Assert.True(Chosen[i] || Chosen[j], "edge " + i + "-" + j + " not covered");
            Assert.Equal(Cost, Colony.BestPathValue);
        }

        [Fact]
        public void StopEndsARunningColony()
        {
            RAntAbstractColonyCluster Cluster = NewTspCluster(1);
            // With int.MaxValue iterations, only StopColonies ends the run; the colony must be
            // active right after the start and inactive within the wait.
            Cluster.GetColony(0).MaxIterations = int.MaxValue;
            Cluster.StartColonies();
            Assert.True(Cluster.IsColonyActive(0));

            Cluster.StopColonies();
            WaitForColonies(Cluster);
        }

        [Fact]
        public void ResumeRunsAFinishedColonyAgain()
        {
            RAntAbstractColonyCluster Cluster = NewTspCluster(1);
            Run(Cluster, 30);

            // Resuming a finished colony runs MaxIterations again: the per-run counter shows 30
            // while the total reaches 60.
            Cluster.ResumeColonies();
            WaitForColonies(Cluster);

            Assert.Equal(30, Cluster.GetColony(0).IterationCounter);
            Assert.Equal(60, Cluster.GetColony(0).IterationCounterTotal);
        }

        [Fact]
        public void DisplayDrawsTheRedBestPath()
        {
            RAntAbstractColonyCluster Cluster = NewTspCluster(1);
            Run(Cluster, 30);
            Bitmap Screen = new Bitmap(200, 200);

            // Drawing goes to a 200×200 bitmap with null as the second argument, and the scan
            // stops at the first pixel whose ARGB equals Color.Red exactly.
            Cluster.SetColonyScreen(0, Graphics.FromImage(Screen), null);
            Cluster.Display();

            bool Red = false;
            for (int x = 0; x < Screen.Width && !Red; x++)
                for (int y = 0; y < Screen.Height && !Red; y++)
                    Red = Screen.GetPixel(x, y).ToArgb() == Color.Red.ToArgb();
            Assert.True(Red);
        }

        [Fact]
        public void SaveResultsWritesTheSummaryAndTheColonySteps()
        {
            RAntAbstractColonyCluster Cluster = NewTspCluster(2);
            Run(Cluster, 30);
            string Base = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string Folder = Base + "\\" + Cluster.Name + "\\";

            // With two colonies, the summary must report colony 0 under "correction Average" and
            // colony 1 under "nocorrection Best". The last line of Test0.txt must be the best
            // iteration and value, separated by a space.
            Cluster.SaveResults(Base);

            string Summary = File.ReadAllText(Folder + "rezultati.txt");
            Assert.Contains("correction Average: " + Cluster.GetColony(0).BestPathValue, Summary);
            Assert.Contains("nocorrection Best: " + Cluster.GetColony(1).BestPathValue, Summary);
            string[] Steps = File.ReadAllLines(Folder + "Test0.txt");
            RAntAbstractColony Colony = Cluster.GetColony(0);
            Assert.Equal(Colony.BestPathIteration + " " + Colony.BestPathValue, Steps[Steps.Length - 1]);
            foreach (string f in new[] { "rezultati.txt", "Test0.txt", "Test1.txt" })
                File.Delete(Folder + f);
            Directory.Delete(Folder);
        }

        [Fact]
        public void ApplyCopiesCalculationInfoIntoTheSelectedColonies()
        {
            RAntAbstractColonyCluster Cluster = new RAntTspColonyCluster(4);
            Cluster.CalculationInfo.RankBased = true;

            // Over indices 0 to 3, the selection "i%3=1" is expected to pick only colony 1, so
            // only colony 1 receives RankBased; the cluster is not initialized for this.
            Cluster.SetSelection("i%3=1");
            Cluster.SetCalcualtionForSelection();

            for (int i = 0; i < 4; i++)
                Assert.Equal(i == 1, Cluster.GetColony(i).CalculationInfo.RankBased);
        }

        [Fact]
        public void ClusterUpdatePicksTheColonyWithTheLowestValue()
        {
            RAntAbstractColonyCluster Cluster = NewTspCluster(4);
            // The colony values are set by hand after a zero-iteration run; of {5, 2, 7, 3}, the
            // lowest, 2 at index 1, must be chosen.
            Run(Cluster, 0);
            double[] Values = { 5, 2, 7, 3 };
            for (int i = 0; i < 4; i++)
                Cluster.GetColony(i).BestPathValue = Values[i];

            Cluster.GetBestPath();

            Assert.Equal(1, Cluster.BestColony);
            Assert.Equal(2, Cluster.BestPathValue);
        }

        [Fact]
        public void EdgesIntersectOnlyWhenTheyCross()
        {
            Edge Diagonal = new Edge(0, 0, 1, 1);

            Assert.True(Diagonal.Intersect(new Edge(0, 1, 1, 0)));
            Assert.False(Diagonal.Intersect(new Edge(2, 2, 3, 3)));
            Assert.False(Diagonal.Intersect(new Edge(1, 0, 0.6, 0.4)));
        }

        [Fact]
        public void GraphPathGrowsPastItsFirstSize()
        {
            RAntAbstractGraphPath Path = new RAntAbstractGraphPath(2);

            for (int i = 0; i < 60; i++)
                Path.AddPoint(i);

            Assert.Equal(60, Path.CurrentStep);
            Assert.Equal(59, Path.GetElement(59));
            // GetCurrentElement must return the last point added.
            Assert.Equal(59, Path.GetCurrentElement());
        }

        [Fact]
        public void LongEdgeCorrectionCutsTheLongestEdgeOfTheBestPath()
        {
            // a path of 7 nodes: its edge 0-1 is the longest, its edge 2-3 the shortest
            double[] Lengths = { 10, 5, 1, 4.5, 5.5, 4, 5 };
            RAntTspGraph Graph = new RAntTspGraph(7);
            RAntTspColony Colony = new RAntTspColony(1);
            Graph.ResetTau(1);
            Colony.SetGraph(Graph);
            // Edge i joins node i and node (i + 1) mod 7, and all tau start at 1. The points go
            // straight into the colony's own best path, so DestroyLongEdges acts on the object the
            // colony holds.
            RAntAbstractGraphPath Path = BestPath(Colony);
            for (int i = 0; i < Lengths.Length; i++)
            {
                Graph.setDelta(i, (i + 1) % Lengths.Length, Lengths[i]);
                Path.AddPoint(i);
            }

            // The correction repeats until edge 0-1 (length 10) changes, at most 100 times. Its
            // tau must end at 0.01, and edge 2-3 (length 1) must stay at 1.
            for (int n = 0; n < 100 && Graph.getTau(0, 1) == 1; n++)
                Colony.DestroyLongEdges(Path, 0.01);

            Assert.Equal(0.01, Graph.getTau(0, 1), 9);
            Assert.Equal(1, Graph.getTau(2, 3));
        }

        [Fact]
        public void InitCircleKeepsTheNodesOnTheScreen()
        {
            RAntAbstractVisualiseGraph Graph = new RAntAbstractVisualiseGraph(50);

            // All 50 positions must lie in the unit square.
            Graph.InitCircle();

            foreach (Kord Node in Graph.GetPath())
            {
                Assert.InRange(Node.X, 0, 1);
                Assert.InRange(Node.Y, 0, 1);
            }
        }

        [Fact]
        public void UseMinMaxClampsPheromone()
        {
            RAntTspGraph Tsp = new RAntTspGraph(1);
            // Edges 0-1 and 1-2 are set outside [0.01, 1] and must be clamped to 1 and 0.01; edge
            // 0-2 is never set and is expected at 0.2.
            Tsp.CreateFromKordList(new[] { new Kord(0, 0), new Kord(1, 0), new Kord(0, 1) });
            Tsp.setTau(0, 1, 5);
            Tsp.setTau(1, 2, 0.001);
            Tsp.SetTauMin(0.01);
            Tsp.SetTauMax(1);
            Tsp.UseMinMax();
            Assert.Equal(1, Tsp.getTau(0, 1));
            Assert.Equal(0.01, Tsp.getTau(1, 2));
            Assert.Equal(0.2, Tsp.getTau(0, 2));

            RAntMCSVisualiseGraph Visual = new RAntMCSVisualiseGraph(5);
            Visual.CreateGraph();
            RAntMCSGraph Mcs = new RAntMCSGraph(Visual);
            // Every node's tau starts at 5, and node 3 drops to 5 × 0.0001 = 0.0005. UseMinMax
            // must then raise node 3 to 0.01 and lower node 0 to 1.
            Mcs.ResetTau(5);
            Mcs.MultTau(3, 0.0001);
            Mcs.SetTauMin(0.01);
            Mcs.SetTauMax(1);
            Mcs.UseMinMax();
            Assert.Equal(1, Mcs.GetTau(0));
            Assert.Equal(0.01, Mcs.GetTau(3));
        }
    }
}
