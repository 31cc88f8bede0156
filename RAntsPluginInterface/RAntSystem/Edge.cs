/*
 * Models a 2D line segment between two Kord points and tests whether two segments meet. Intersect
 * first rejects pairs whose X ranges or Y ranges do not overlap. It then runs two cross-product
 * straddle tests, one from each segment's point of view.
 */
using System;

namespace RAntsPluginInterface.RAntSystem
{
    public class Edge
    {//class for 2D chek if lines intersect
        //class has tow points A,B
        Kord mA;
        Kord mB;




        public Kord A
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
        /// Coordinates are copied into fresh Kord objects, so later changes to nA or nB do not move
        /// this edge.
        /// </summary>
        public Edge(Kord nA, Kord nB)
        {
            mA = new Kord();
            mB = new Kord();
            mA.Copy(nA);
            mB.Copy(nB);

        }
        public Edge(Double Ax,Double Ay,Double Bx,Double By)
        {
            mA = new Kord();
            mB = new Kord();
            mA.X = Ax;
            mA.Y = Ay;
            mB.X = Bx;
            mB.Y = By;

        }

        /// <summary>
        /// we need to check if edges have points bounded in the plane X,Y
        /// </summary>
        /// <param name="tEdge"></param>
        /// <returns></returns>
        public bool Intersect(Edge tEdge)
        {
            Kord u, v, w;
           // checking crosing if boundig regions and cross products;
            if (!IntersectBoundX(tEdge))
                return false;
            if(!IntersectBoundY(tEdge))
                return false;
            

               // ( (a-B) x
               // (A-B) )
                    u = new Kord(A.X - tEdge.B.X, A.Y - tEdge.B.Y);
                    v = new Kord(B.X - tEdge.B.X, B.Y - tEdge.B.Y);
                    w = new Kord(tEdge.A.X - tEdge.B.X, tEdge.A.Y - tEdge.B.Y);
                    // If both endpoints of this edge give cross products of the same sign against
                    // the other edge, they lie strictly on one side of its line and the segments
                    // cannot meet. A zero product, meaning an endpoint on the line, lets the test
                    // pass. Example: (0,0)-(2,2) against (0,2)-(2,0) gives -4 and 4, product -16,
                    // so the check continues.
                    if (u.GetCrossProduct(w) * v.GetCrossProduct(w) > 0.0)
                        return false;
              
                    u = new Kord(tEdge.A.X - B.X, tEdge.A.Y - B.Y);
                    v = new Kord(tEdge.B.X - B.X, tEdge.B.Y - B.Y);
                    w = new Kord(A.X - B.X, A.Y - B.Y);
                    // Same test with the roles swapped, measured from this edge's B.
                    if (u.GetCrossProduct(w) * v.GetCrossProduct(w) > 0.0)
                        return false;
           
            
            return true;
        }

        public bool IntersectBoundX(Edge tEdge)
        { 
            // Returns false only when both X values of this edge are strictly below, or strictly
            // above, both X values of the other; touching ranges count as overlapping.
            if(( (A.X<tEdge.A.X) && (A.X< tEdge.B.X) && (B.X < tEdge.A.X) && (B.X < tEdge.B.X))||
             (((A.X > tEdge.A.X) && (A.X > tEdge.B.X) && (B.X > tEdge.A.X) && (B.X > tEdge.B.X)))
            )
               return false;
            return true;
        }
        public bool IntersectBoundY(Edge tEdge)
        {
         if(( (A.Y<tEdge.A.Y) && (A.Y< tEdge.B.Y) && (B.Y < tEdge.A.Y) && (B.Y < tEdge.B.Y))||
             (((A.Y > tEdge.A.Y) && (A.Y > tEdge.B.Y) && (B.Y > tEdge.A.Y) && (B.Y > tEdge.B.Y)))
            )
               return false;

        return true;
        }
        

    }
}
