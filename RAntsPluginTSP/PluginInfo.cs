/*
 * Plugin entry point named "PluginTSP". GetCluster gives the host a new TSP colony cluster, which
 * builds its own colonies and random points.
 */
using RAntsPluginInterface;
using RAntsPluginInterface.RAntSystem;

namespace RAntsPluginTSP
{
    public class PluginInfo : IPluginInfo
    {
        #region IPluginInfo Members

        public string Name
        {
            get
            {
                return "PluginTSP";
            }
        }

        public RAntAbstractColonyCluster GetCluster()
        {
            return new RAntTspColonyCluster();
        }


        #endregion
    }

}
