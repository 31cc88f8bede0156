/*
 * Draws pheromone trails onto the visualiser's bitmap as lines between scaled node positions.
 */
using RAntsPluginInterface.RAntSystem;
using System.Resources;

using System.Drawing;
using System.Drawing.Imaging;

namespace RAntsPluginTSP
{
    class RAntTspVisualiseGraph : RAntAbstractVisualiseGraph
    {
        #region Constructors

        public RAntTspVisualiseGraph(int nSize)
            : base(nSize)
        { }

        #endregion

        #region RAntAbstractVisualiseGraph Members

        /// <summary>
        /// Draws a line for every ordered pair whose tau exceeds the initial tau, so a pair can be
        /// drawn twice. A null Trail draws nothing but still disposes the Graphics and the pen.
        /// </summary>
        public override void ShowPheromoneTrail(RAntAbstractGraph Trail, Color color)
        {
            Graphics g;
            Pen TrailPen;


            g = Graphics.FromImage(this.mBitMap);

            TrailPen = new Pen(color, 3.0f);

            if (Trail != null)
            {
                Trail.CalcTauMax();
                for (int i = 0; i < Trail.Size; i++)
                {
                    for (int j = 0; j < Trail.Size; j++)
                    {
                        if (Trail.getTau(i, j) > Trail.GetInitTau())
                        {
                            // Width is 1 when the max and min tau are equal, otherwise 2; the
                            // pen's starting width of 3 is always replaced before drawing.
                            if (Trail.GetTauMax() - Trail.GetTauMin() == 0)
                            {
                                TrailPen.Width = 1;
                            }
                            else
                            {
                                TrailPen.Width = 2;
                            }
                            // Positions are multiplied by ScreenX and ScreenY to give bitmap
                            // coordinates.
                            g.DrawLine(TrailPen, (float)(Positions[i].X * ScreenX), (float)(Positions[i].Y * ScreenY), (float)(Positions[j].X * ScreenX), (float)(Positions[j].Y * ScreenY));
                        }
                    }
                }
            }
            g.Dispose();
            TrailPen.Dispose();
        }

        #endregion
    }
}
