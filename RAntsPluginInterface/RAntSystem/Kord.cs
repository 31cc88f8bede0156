/*
 * A mutable 2D point or vector with coordinate copying, Euclidean distance and the scalar 2D cross
 * product that Edge uses for orientation tests.
 */
using System;

namespace RAntsPluginInterface.RAntSystem
{
    public class Kord
    {//just class for 2d space

        double mX;
        double mY;

        public Kord()
        {
            mX = 0.0;
            mY = 0.0;
        }

        public Kord(double nX, double nY)
        {
            mX = nX;
            mY = nY;
        }

        public double X
        {
            get { return mX; }
            set { mX = value; }
        }
        public double Y
        {
            get { return mY; }
            set { mY = value; }
        }

        /// <summary>
        /// copy coordinate
        /// </summary>
        /// <param name="N"></param>
        public void Copy(Kord N)
        {
            mX = N.X;
            mY = N.Y;
        }


        public static double Distance(Kord A, Kord B)
        {
            return Math.Sqrt(Math.Pow(A.X - B.X, 2) + Math.Pow(A.Y - B.Y, 2));
        }


        /// <summary>
        /// calulates the cross product
        /// </summary>
        /// <param name="B"></param>
        /// <returns></returns>
        public double GetCrossProduct(Kord B)
        {
            // Z component of the 3D cross product: positive when B turns counterclockwise from
            // this vector, negative when it turns clockwise, zero when they are parallel. Example:
            // (1,0) with (0,1) gives 1.
            return X * B.Y - Y * B.X;
        }
    }
}
