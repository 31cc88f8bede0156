/*
 * Draws the pheromone trail onto the bitmap as lines between point positions, scaled by ScreenX
 * and ScreenY.
 */
using System.Drawing;
using RAntsPluginInterface.RAntSystem;

namespace RAntsTSPPlugin
{
	/// <summary>
	/// Summary description for RAntTspVisualiseGraph.
	/// </summary>
	internal class RAntTspVisualiseGraph:RAntAbstractVisualiseGraph
	{
		public RAntTspVisualiseGraph(int nSize):base(nSize){;}
		/// <summary>
		/// Вывод феромоного следа
		/// </summary>		
		/// <param name="Trail">матрица смежности(феромонный след)</param>
		public override void ShowPheromoneTrail (RAntAbstractGraph Trail, Color color)
		{
			Pen pen;
			Graphics gr=Graphics.FromImage(mBitMap);
			pen=new Pen (color, 3);
			if (Trail!=null)
			{
				// CalcTauMax runs before the loop so that GetTauMax reflects the current trail.
				Trail.CalcTauMax();
				for (int i=0; i<Trail.Size; i++)
				{
					for (int j=0; j<Trail.Size; j++)
					{
						// Only pairs holding more pheromone than the initial value are drawn. The
						// width is 1 when max equals min and 2 otherwise, replacing the starting
						// width of 3.
						if (Trail.getTau(i,j)>Trail.GetInitTau())
						{
							if (Trail.GetTauMax()-Trail.GetTauMin()==0) pen.Width=1;
							else pen.Width=2;					
							gr.DrawLine(pen, (float)(Positions[i].X*ScreenX), (float)(Positions[i].Y*ScreenY), (float)(Positions[j].X*ScreenX), (float)(Positions[j].Y*ScreenY));
						}
					}
				}
			}
			// The Graphics object and the pen are disposed whether or not Trail was null.
			gr.Dispose();
			pen.Dispose();
		}
	}
}
