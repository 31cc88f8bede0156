/*
 * Loads plug-ins from the executable's own directory, then for each one prints its name,
 * initializes and starts its colony cluster, waits until its colonies are inactive, and prints the
 * best path value.
 */
using System;
using System.Threading;
using RAntGUI;
using RAntsPluginInterface.RAntSystem;

namespace RunPlugins
{
    /// <summary>
    /// Example host: loads the plug-ins beside this exe and runs each plug-in's cluster
    /// </summary>
    static class Program
    {
        static void Main()
        {
            RAntPluginHolder Holder = new RAntPluginHolder(10);
            Holder.LoadPluginsFromDirectory(AppDomain.CurrentDomain.BaseDirectory);

            for (int i = 0; i < Holder.MaxIndex; i++)
            {
                Console.WriteLine(Holder.GetName(i));
                RAntAbstractColonyCluster Cluster = Holder.GetCluster(i);
                Cluster.Initialize(0);
                Cluster.StartColonies();
                for (int c = 0; c < Cluster.NumberOfColonies; c++)
                {
                    // Colonies are polled one at a time every 100 ms, so the loop blocks until
                    // each colony in turn reports inactive.
                    while (Cluster.IsColonyActive(c))
                        Thread.Sleep(100);
                }
                Cluster.GetBestPath();
                Console.WriteLine("  best value: " + Cluster.BestPathValue);
            }
        }
    }
}
