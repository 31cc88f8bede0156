using RAntsPluginInterface.RAntSystem;

namespace RAntsTSPPlugin
{
	/// <summary>
	/// Summary description for RAntTspGraphPath.
	/// </summary>
	internal class RAntTspGraphPath : RAntsPluginInterface.RAntSystem.RAntAbstractGraphPath
	{
		/// <summary>
		/// Adds no behaviour; Size goes straight to the base path.
		/// </summary>
		public RAntTspGraphPath(int Size):base(Size)
		{

		}
	}
}
