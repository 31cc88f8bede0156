/*
 * Exposes the plugin to the host under the name "TSPPlugin" and returns a new colony cluster from
 * each GetCluster call.
 */
using  RAntsPluginInterface.RAntSystem;
using  RAntsPluginInterface;
namespace RAntsTSPPlugin
{
	/// <summary>
	/// Summary description for PluginInfo.
	/// </summary>
	public class PluginInfo: IPluginInfo
	{
		public string Name
		{
			get
			{
				return "TSPPlugin";
			}
		}
		public RAntAbstractColonyCluster GetCluster()
		{
			return new RAntTspColonyCluster();
		}
	}
}
