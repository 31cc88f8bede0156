/*
 * A path type for TSP colonies that adds nothing to RAntAbstractGraphPath.
 */
namespace RAntSystem.TSP
{
    class RAntTspGraphPath:RAntAbstractGraphPath
    {
       public RAntTspGraphPath(int Size)
            : base(Size)
        {

        }
    }
}
