/*
 * Contract for a plugin: a name plus a colony cluster instance.
 */
using RAntsPluginInterface.RAntSystem;

namespace RAntsPluginInterface
{
    public interface IPluginInfo
    {
        string Name { get; }

        RAntAbstractColonyCluster GetCluster();

    }
}
