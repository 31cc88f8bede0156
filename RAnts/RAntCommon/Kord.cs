using System;

namespace RAntCommon
{
	/// <summary>
	/// Built up of X/Y Coordinates.
	/// Has methods to calculate distance and cross products
	/// </summary>
	internal class Kord
	{
		private double mX;
		private double mY;

		/// <summary>
		/// Constructor
		/// </summary>
		public Kord()
		{
			mX = 0;	
			mY = 0;
		}

		/// <summary>
		/// Constructor
		/// 
		/// </summary>
		/// <param name="nX">Koordinate X to set</param>
		/// <param name="nY">Koordinate Y to set</param>
		public Kord(double nX, double nY)
		{
			mX = nX;
			mY = nY;
		}

		/// <summary>
		/// Koord X 
		/// </summary>
		public double X
		{
			set
			{
				mX = value;
			}

			get
			{
				return mX;
			}
		}

		/// <summary>
		/// Koord Y
		/// </summary>
		public double Y
		{
			set
			{
				mY = value;
			}
			get
			{
				return mY;
			}
		}

		/// <summary>
		/// Copy Koordinates
		/// </summary>
		/// <param name="N">Koord-Object to copy from</param>
		public void Copy(Kord N)
		{
			mX = N.X;
			mY = N.Y;
		}
		
		/// <summary>
		/// Static Method to calculate distance
		/// </summary>
		/// <param name="A">First Koords</param>
		/// <param name="B">Second Koords</param>
		/// <returns>Distance between the given koordinates</returns>
		public static double Distance(Kord A, Kord B)
		{
			// Euclidean distance, the same in both directions; e.g. (0,0) to (3,4) gives 5.
			return Math.Sqrt(Math.Pow((A.X - B.X), 2) + Math.Pow((A.Y - B.Y), 2));
		}

		/// <summary>
		/// Calculate the cross product between this and the given koordinate
		/// </summary>
		/// <param name="B">Second coordinate</param>
		/// <returns>Value of cross product</returns>
		public double GetCrossProduct(Kord B)
		{
			// Z component of the 2D cross product: positive when B lies counterclockwise of this
			// vector, negative when clockwise, zero when collinear. Example: (1,0) x (0,1) gives
			// 1, and swapping them gives -1.
			return (this.X *  B.Y) - (this.Y * B.X);
		}
	}
}
