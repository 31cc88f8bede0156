/*
 * Draws a graph's nodes, paths, edges and a name onto an off-screen bitmap and then copies that
 * bitmap onto a given Graphics surface. Node positions are kept as fractions of the screen, placed
 * by InitRandom in the unit square or by InitCircle on a circle, and scaled by ScreenX and ScreenY
 * at draw time. Every drawing method opens its own Graphics on mBitMap and disposes it afterwards,
 * so the bitmap must be recreated with SetScreen or SetGraphics whenever the target size changes.
 * GetPath exposes the positions so a graph can be built from them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace RAntsPluginInterface.RAntSystem
{
    public class RAntAbstractVisualiseGraph
    {
        protected Kord[] Positions;
        protected Bitmap mBitMap;
        protected int mScreenX;
        protected int mScreenY;

        /// <summary>
        /// A value of -1 selects a time-seeded Random; any other value gives the same layout on
        /// every InitRandom call.
        /// </summary>
        protected int mPositionRandomSeed;

        public int PositionRandomSeed
        {
            get { return mPositionRandomSeed; }
            set { mPositionRandomSeed = value; }
        }

        private int mSize;
        private bool mVisableNodes;
        private bool mVisableBestPath;
        private bool mVisableBestIterationPath;
        private bool mVisableColonyName;

        public bool VisableNodes
        {
            get { return mVisableNodes; }
            set { mVisableNodes = value; }
        }

        public bool VisableBestPath
        {
            get { return mVisableBestPath; }
            set { mVisableBestPath = value; }
        }

        public bool VisableBestIterationPath
        {
            get { return mVisableBestIterationPath; }
            set { mVisableBestIterationPath = value; }
        }

        public bool VisableColonyName
        {
            get { return mVisableColonyName; }
            set { mVisableColonyName = value; }
        }

        public RAntAbstractVisualiseGraph(int nSize)
        {
            Size = nSize;
            ScreenX = 300;
            ScreenY = 300;
            // Positions are only allocated here; they stay at their default values until
            // InitRandom or InitCircle places them.
            CreateBitmap();

            PositionRandomSeed = 0;
        }

        public void CreateBitmap()
        {
            if (mBitMap != null)
                mBitMap.Dispose();
            // The previous bitmap is disposed first, so anything drawn on it is lost.
            mBitMap = new Bitmap(ScreenX, ScreenY);
        }

        public int Size
        {
            set
            {
                mSize = value;
                Positions = new Kord[mSize];

                // Setting Size discards all previous positions, even when the size is unchanged.
                for (int a = 0; a < Size; a++) Positions[a] = new Kord();
            }

            get
            {
                return mSize;
            }
        }

        public int ScreenX
        {
            get { return mScreenX; }
            set { mScreenX = value; }
        }

        public int ScreenY
        {
            get { return mScreenY; }
            set { mScreenY = value; }
        }

        public virtual void InitRandom()
        {
            Random r;
            int tSizeI;

            if (PositionRandomSeed == -1) r = new Random();
            else r = new Random(PositionRandomSeed);

            for (tSizeI = 0; tSizeI < Size; tSizeI++)
            {
                Positions[tSizeI].X = r.NextDouble();
                Positions[tSizeI].Y = r.NextDouble();
            }
        }

        public virtual void InitCircle()
        {
            Random r = new Random();

            double tRotate;

            for (int tIndex = 0; tIndex < Size; tIndex++)
            {
                Positions[tIndex].X = -50;
                Positions[tIndex].Y = -50;

                tRotate = r.NextDouble() * Math.PI * 2;

                // The angle is uniform on [0, 2π), so nodes lie on a circle of radius 0.5 centred
                // at (0.5, 0.5), always within the unit square; this Random is unseeded, so the
                // layout differs on each call.
                Positions[tIndex].X = 0.5 + Math.Cos(tRotate) / 2;
                Positions[tIndex].Y = 0.5 + Math.Sin(tRotate) / 2;
            }
        }

        public virtual void DisplayNode(int index, Graphics tGraphics)
        {
            SolidBrush myBrush = new SolidBrush(Color.Black);
            // The 6-pixel dot is centred on the scaled position, for example X 0.5 with ScreenX
            // 300 gives a dot from 147 to 153.
            tGraphics.FillEllipse(myBrush, (float)(Positions[index].X * ScreenX - 3), (float)(Positions[index].Y * ScreenY - 3), 6, 6);
            myBrush.Dispose();
        }

        public virtual void Visulalise()
        {
            Graphics myScreen = Graphics.FromImage(mBitMap);

            for (int a = 0; a < Size; a++)
            {
                DisplayNode(a, myScreen);
            }

            myScreen.Dispose();
        }

        public virtual void ShowPath(RAntAbstractGraphPath Path, Color color, int Width)
        {
            Pen myPen;
            Graphics myScreen = Graphics.FromImage(mBitMap);
            myPen = new Pen(color, Width);

            if (Path != null)
            {
                // The modulo closes the tour back to the first node; with CurrentStep 4 the drawn
                // edges are 0-1, 1-2, 2-3 and 3-0. With CurrentStep 0 the loop body never runs, so
                // there is no division by zero.
                for (int i = 0; i < Path.CurrentStep; i++)
                {
                    myScreen.DrawLine(myPen, (float)(Positions[Path.GetElement(i)].X * ScreenX), (float)(Positions[Path.GetElement(i)].Y * ScreenY),
                                             (float)(Positions[Path.GetElement((i + 1) % (Path.CurrentStep))].X * ScreenX), (float)(Positions[Path.GetElement((i + 1) % Path.CurrentStep)].Y * ScreenY));
                }
            }

            myScreen.Dispose();
            myPen.Dispose();
        }

        public virtual void ShowPheromoneTrail(RAntAbstractGraph Trail, Color color)
        {
        }

        public virtual void ShowEdge(int IndexA, int IndexB, Color color, int Width)
        {
            Pen myPen;
            Graphics myScreen = Graphics.FromImage(mBitMap);
            myPen = new Pen(color, Width);

            myScreen.DrawLine(myPen, (float)(Positions[IndexA].X * ScreenX), (float)(Positions[IndexA].Y * ScreenY),
                                                (float)(Positions[IndexB].X * ScreenX), (float)(Positions[IndexB].Y * ScreenY));
            myScreen.Dispose();
            myPen.Dispose();
        }

        public virtual void ShowName(String Name)
        {
            Graphics myScreen = Graphics.FromImage(mBitMap);

            Font drawFont = new Font("Arial", 16);
            SolidBrush drawBrush = new SolidBrush(Color.Black);

            // The name is always drawn at pixel (150, 150), whatever the bitmap size.
            PointF drawPoint = new PointF(150, 150);

            myScreen.DrawString(Name, drawFont, drawBrush, drawPoint);

            myScreen.Dispose();
            drawBrush.Dispose();
            drawFont.Dispose();
        }

        public Kord[] GetPath()
        {
            return Positions;
        }

        public void SetScreen(int nScreenX, int nScreenY)
        {
            ScreenX = nScreenX;
            ScreenY = nScreenY;
            CreateBitmap();
        }

        public void SetGraphics(Graphics nScreen)
        {
            // Convert.ToInt16 rounds the floating-point clip size to the nearest whole number
            // before the bitmap is recreated at that size.
            if (nScreen != null)
                SetScreen(Convert.ToInt16(nScreen.VisibleClipBounds.Width), Convert.ToInt16(nScreen.VisibleClipBounds.Height));
        }

        public void ClearGraphics()
        {
            Graphics nScreen = Graphics.FromImage(mBitMap);

            nScreen.Clear(Color.White);

            nScreen.Dispose();
        }

        /// <summary>
        /// Positions are copied value by value into new Kord objects, so moving nodes in one
        /// instance does not affect the other; the bitmap is recreated empty, and the seed and
        /// visibility flags are not copied.
        /// </summary>
        public virtual void Copy(RAntAbstractVisualiseGraph nVisualise)
        {
            Positions = new Kord[nVisualise.Size];
            
            for (int a = 0; a < nVisualise.Size; a++)
            {
                Positions[a] = new Kord();
                Positions[a].X = nVisualise.Positions[a].X;
                Positions[a].Y = nVisualise.Positions[a].Y;
            }

            mScreenX = nVisualise.mScreenX;
            mScreenY = nVisualise.mScreenY;
            mSize = nVisualise.Size;
            CreateBitmap();
        }

        public void ShowIteration(Graphics nScreen)
        {
            if (nScreen != null)
            {
                try
                {
                    // Any exception from drawing onto the target surface is ignored, so a failed
                    // frame is simply skipped.
                    nScreen.DrawImage(mBitMap, 0, 0);
                }
                catch
                {
                }
            }
        }

        public bool EdgesIntesrct(int A1, int A2, int B1, int B2)
        {
            Edge E1 = new Edge(Positions[A1], Positions[A2]);
            Edge E2 = new Edge(Positions[B1], Positions[B2]);

            return E1.Intersect(E2);
        }

        public void SetVisualisationPropertyGrid(ref PropertyGrid propertyGridVisulaization)
        {
            propertyGridVisulaization.SelectedObject = this;
        }

        public virtual void SaveInfo(StreamWriter sw)
        {
            sw.WriteLine("VisulisationInfo");
            // Write leaves the line open, so the next text written to the stream continues on the
            // same line.
            sw.Write("Number Of Nodes:" + Size);
        }
    }
}
