/*
 * Names the plugin and gives the host a new colony cluster that searches for low-cost node sets
 * covering every edge.
 */
using RAntsPluginInterface;
using RAntsPluginInterface.RAntSystem;

namespace RAntsMWVCPPlugin
{
    public class PluginInfo : IPluginInfo
    {
        public string Name
        {
            get { return "MWVCPPlugin"; }
        }

        public RAntAbstractColonyCluster GetCluster()
        {

            return new RAntMWVCPColonyCluster();



        }
    
    }
}
