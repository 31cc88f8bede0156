/*
 * Tour path type; its only member passes the size to the base constructor.
 */
using RAntsPluginInterface.RAntSystem;

namespace RAntsPluginTSP
{
    class RAntTspGraphPath :RAntAbstractGraphPath
    {
        #region Constructors

        public RAntTspGraphPath(int Size)
            : base(Size)
        {
        }

        #endregion
    }
}
