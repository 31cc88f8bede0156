using System;
using System.Threading;
using RAntsMWVCPPlugin;
using RAntsPluginInterface.RAntSystem;
using Xunit;

namespace RAnts.Tests
{
    /// <summary>
    /// plug-in side: the plug-ins and the RAntsPluginInterface.RAntSystem classes
    /// </summary>
    public class RAntsPluginTests
    {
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
            for (int i = 0; i < Graph.Size; i++)
                for (int j = i + 1; j < Graph.Size; j++)
                    if (Graph.GetConnection(i, j))
                        Assert.True(Chosen[i] || Chosen[j], "edge " + i + "-" + j + " not covered");
            Assert.Equal(Cost, Cluster.BestPathValue);
        }

        [Fact]
        public void CorrectionDataLosesSuspicionEachTimeItIsAsked()
        {
            RAntAbstractCorrectionData Plugin = new RAntMWVCPCorrectionData(3);
            global::RAntSystem.MCS.RAntMCSCorrectionData Program = new global::RAntSystem.MCS.RAntMCSCorrectionData(3);

            Assert.Equal(0.9, Plugin.GetSuspicion(1), 9);
            Assert.Equal(0.9, Program.GetSuspicion(1), 9);
            Plugin.LooseSuspision(1);
            Program.LooseSuspision(1);
            Assert.Equal(0.9 * 0.9 * 0.9, Plugin.GetSuspicion(1), 9);
            Assert.Equal(0.9 * 0.9 * 0.9, Program.GetSuspicion(1), 9);
            Assert.Equal(0.9, Plugin.GetSuspicion(0), 9);
            Assert.Equal(0.9, Program.GetSuspicion(0), 9);
            Plugin.ResetSuspision();
            Program.ResetSuspision();
            Assert.Equal(0.9, Plugin.GetSuspicion(1), 9);
            Assert.Equal(0.9, Program.GetSuspicion(1), 9);
        }

    }
}
