/*
 * Represents a line segment between two Kord endpoints and tests whether it crosses another
 * segment. Intersect first rejects pairs whose x or y ranges do not overlap, using IntersectBoundX
 * and IntersectBoundY. It then runs two cross-product straddle tests, one with each segment as the
 * reference line. The constructors create fresh Kord objects and fill them rather than keeping the
 * caller's instances.
 */
namespace RAntCommon
{
    class Edge
    {
        private Kord mA;
        private Kord mB;
        public  Kord A
        {
            get { return mA; }
            set { mA = value; }
        }

        public Kord B
        {
            get { return mB; }
            set { mB = value; }
        }

        public Edge()
        {
            mA = new Kord();
            mB = new Kord();
        }

        /// <summary>
        /// Each endpoint is a new Kord filled through Copy, so this edge does not keep the nA and
        /// nB references themselves.
        /// </summary>
        public Edge(Kord nA, Kord nB)
        {
            mA = new Kord();
            mB = new Kord();
            mA.Copy(nA);
            mB.Copy(nB);
        }

        public Edge(double Ax, double Ay, double Bx, double By)
        {
            mA = new Kord();
            mB = new Kord();

            mA.X = Ax;
            mA.Y = Ay;
            mB.X = Bx;
            mB.Y = By;

        }

        /// <summary>
        /// A product of 0 means an endpoint lies exactly on the other line, and that case is
        /// reported as an intersection. Touching segments therefore count as crossing.
        /// </summary>
        public bool Intersect(Edge tEdge)
        {
            if (!IntersectBoundX(tEdge)) return false;
            if (!IntersectBoundY(tEdge)) return false;

            Kord AD,BD,ABD;
            AD = new Kord(A.X - tEdge.B.X, A.Y - tEdge.B.Y);
            BD = new Kord(B.X - tEdge.B.X, B.Y - tEdge.B.Y);
            ABD = new Kord(tEdge.A.X - tEdge.B.X, tEdge.A.Y - tEdge.B.Y);

            // A positive product means both of this edge's endpoints are on the same side of
            // tEdge's line, so the segments cannot cross.
            if (AD.GetCrossProduct(ABD) * BD.GetCrossProduct(ABD) > 0) return false;

            AD = new Kord(tEdge.A.X - B.X, tEdge.A.Y - B.Y);
            BD = new Kord(tEdge.B.X - B.X, tEdge.B.Y - B.Y);
            ABD = new Kord(A.X - B.X, A.Y - B.Y);

            if (AD.GetCrossProduct(ABD) * BD.GetCrossProduct(ABD) > 0) return false;

            return true;
        }


        /// <summary>
        /// Example: the segment (0,0)-(1,1) against (2,0)-(3,5). Both of this segment's x values
        /// are below 2 and 3, so the result is false.
        /// </summary>
        public bool IntersectBoundX(Edge tEdge)
        {
            if ((A.X < tEdge.A.X) && (A.X < tEdge.B.X) &&
                (B.X < tEdge.A.X) && (B.X < tEdge.B.X))
                return false;

            if ((A.X > tEdge.A.X) && (A.X > tEdge.B.X) &&
                (B.X > tEdge.A.X) && (B.X > tEdge.B.X))
                return false;

            return true;
        }

        public bool IntersectBoundY(Edge tEdge)
        {
            if ((A.Y < tEdge.A.Y) && (A.Y < tEdge.B.Y) &&
                (B.Y < tEdge.A.Y) && (B.Y < tEdge.B.Y))
                return false;

            if ((A.Y > tEdge.A.Y) && (A.Y > tEdge.B.Y) &&
                (B.Y > tEdge.A.Y) && (B.Y > tEdge.B.Y))
                return false;

            return true;

        }
      
    }
}
