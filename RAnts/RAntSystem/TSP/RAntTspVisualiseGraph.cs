using System.Drawing;

using RAntCommon;

namespace RAntSystem.TSP
{
	/// <summary>
	/// Subclass of RAntAbstractVisualiseGraph with specific implementations for TSP calculations
	/// </summary>
	internal class RAntTspVisualiseGraph : RAntCommon.RAntAbstractVisualiseGraph
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="nSize">Number of positions</param>
		public RAntTspVisualiseGraph(int nSize) : base(nSize)
		{
		}

		/// <summary>
		/// Visualise pheromone trail
		/// </summary>
		/// <param name="Trail">Trail to show</param>
		/// <param name="color">Color to show</param>
		public override void ShowPheromoneTrail(RAntAbstractGraph Trail, Color color)
		{
			// Create picture
			Graphics gr = Graphics.FromImage(mBitMap);

			// Create pen
			Pen p = new Pen(color, 3);

			if(Trail != null)
			{
				// The maximum is recomputed here because GetTauMax is read below.
				Trail.CalcTauMax();
				for(int i = 0; i < Trail.Size; i++)
					for(int j = 0; j < Trail.Size; j++)
					{
						// Only edges whose pheromone rose above the initial value are drawn. Both
						// (i, j) and (j, i) are visited, so a pair can be drawn twice.
						if(Trail.getTau(i, j) >  Trail.GetInitTau())
						{
							// When max equals min, all drawn edges get width 1.
							if((Trail.GetTauMax() - Trail.GetTauMin()) == 0)
								p.Width = 1;
							else
							{
								p.Width = 2;
							}
							// Positions are scaled by ScreenX and ScreenY to get bitmap
							// coordinates.
							gr.DrawLine(p, 
								(float)(Positions[i].X * ScreenX),
								(float)(Positions[i].Y * ScreenY),
								(float)(Positions[j].X * ScreenX),
								(float)(Positions[j].Y * ScreenY));
						}
					}
			}
			// The Graphics and the pen are disposed even when Trail is null.
			gr.Dispose();
			p.Dispose();

		}
		

	}
}
