/*
 * Keeps a position in the unit square for each graph node and draws nodes, paths, edges and labels
 * onto an off-screen bitmap by scaling those positions by ScreenX and ScreenY. InitRandom or
 * InitCircle fill the positions. Drawing calls add to the same bitmap until ClearGraphics wipes it
 * to white, and ShowIteration copies the finished bitmap onto a caller's Graphics. Resizing
 * through SetScreen or SetGraphics replaces the bitmap, so anything drawn earlier is lost.
 * Subclasses override the drawing methods to add problem-specific detail.
 */
using System;


using System.Windows.Forms;
using RAntSystem;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace RAntCommon
{
    class RAntAbstractVisualiseGraph
    {


        public int PositionRandomSeed
        {
            get
            {
                return mPositionRandomSeed;
            }
            set
            {
                mPositionRandomSeed = value;
            }
        }

        /// <summary>
        /// One Kord per node. Both Init methods keep X and Y between 0 and 1, and drawing
        /// multiplies them by the screen size.
        /// </summary>
        protected Kord[] Positions;

        protected Bitmap mBitMap;
        protected int mScreenX;
        protected int mScreenY;
        /// <summary>
        /// The value -1 makes InitRandom use an unseeded Random; any other value gives a repeatable
        /// layout.
        /// </summary>
        protected int mPositionRandomSeed;
        private int mSize;

        private bool mVisableNodes;
        public bool VisableNodes
        {
            get
            {
                return mVisableNodes;
            }
            set
            {
                mVisableNodes = value;
            }
        }
        private bool mVisableBestPath;
        public bool VisableBestPath
        {
            get
            {
                return mVisableBestPath;
            }
            set
            {
                mVisableBestPath = value;
            }
        }
        private bool mVisableBestIterationPath;
        public bool VisableBestIterationPath
        {
            get
            {
                return mVisableBestIterationPath;
            }
            set
            {
                mVisableBestIterationPath = value;
            }
        }
        private bool mVisableColonyName;
        public bool VisableColonyName
        {
            get
            {
                return mVisableColonyName;
            }
            set
            {
                mVisableColonyName = value;
            }
        }

        

      
        /// <summary>
        /// Size is set first so that Positions exists. The bitmap starts at 300 by 300 pixels, and
        /// the seed starts at -1, meaning unseeded.
        /// </summary>
        public RAntAbstractVisualiseGraph(int nSize)
        {
            Size = nSize;
            
            ScreenX = 300;
            ScreenY = 300;
            CreateBitmap();
            PositionRandomSeed = -1;
        }

        /// <summary>
        /// Disposes the previous bitmap and replaces it with a blank one of ScreenX by ScreenY.
        /// Setting ScreenX or ScreenY alone does not resize the bitmap; this call is what applies
        /// the new size.
        /// </summary>
        public  void CreateBitmap()
        {
            if (mBitMap != null)
                mBitMap.Dispose();
            mBitMap = new Bitmap(ScreenX, ScreenY);
        }

        public int Size
        {
            get
            {
                return mSize;
            }
            set
            {
                // Setting Size throws away every existing position and allocates fresh Kord
                // objects, so a layout must be generated again afterwards.
                mSize = value;
                Positions = new Kord[mSize];
                for (int i = 0; i < Size; i++)
                    Positions[i] = new Kord();
            }
        }
      

        public int ScreenX
        {
            get
            {
                return mScreenX;
            }
            set
            {
                mScreenX = value;
                
            }
        }


        public int ScreenY
        {
            get
            {
                return mScreenY;
            }
            set
            {
                mScreenY = value;
            }
        }




        public virtual void InitRandom()
        {
            System.Random rand;
            if (PositionRandomSeed == -1)
            {
                rand = new System.Random();
            }
            else
            {
                rand = new System.Random(PositionRandomSeed);
            }

             
            // X and Y come from separate NextDouble calls, so positions fall in [0, 1), and a
            // fixed seed reproduces the same layout.
            for (int i = 0; i < Size; i++)
            {
                Positions[i].X = rand.NextDouble();
                Positions[i].Y = rand.NextDouble();

            }
        }
       
        public virtual void  InitCircle()
        {
            System.Random rand = new System.Random();

            for (int i = 0; i < Size; i++)
            {
                Positions[i].X = -50;
                Positions[i].Y = -50;
            }
                // Each node gets a random angle t and lands on a circle of radius 0.5 centred at
                // (0.5, 0.5). For t = 0 the node is at (1, 0.5), which is pixel (300, 150) on a
                // 300 by 300 bitmap. This Random is unseeded, so PositionRandomSeed does not
                // affect it.
                for (int i = 0; i < Size; i++)
                {
                    double t;
                    t = rand.NextDouble() * Math.PI * 2;


                    Positions[i].X = 0.5 + Math.Cos(t)/ 2;
                    Positions[i].Y = 0.5 + Math.Sin(t)/ 2;
                }  
        }

        public virtual void DisplayNode(int index, System.Drawing.Graphics tGraphics)
        {
           
            SolidBrush NodeBrush = new SolidBrush(Color.Black);
            
              
            // The 6 by 6 pixel dot starts 3 pixels up and left of the scaled position, which
            // centres it on the node.
            tGraphics.FillEllipse(NodeBrush, (float)(Positions[index].X * ScreenX - 3), (float)(Positions[index].Y * ScreenY - 3), 6,  6  );
            NodeBrush.Dispose();
            

        }
        public virtual void Visulalise()
        {
            System.Drawing.Graphics tGraphics = System.Drawing.Graphics.FromImage(mBitMap);

            for (int i = 0; i < Size; i++)
            {
                DisplayNode(i, tGraphics);

            }
            
            tGraphics.Dispose();
        
        
        }

        public virtual void ShowPath(RAntAbstractGraphPath Path, Color color, int Width)
        {
            System.Drawing.Pen FirstPen;
            
            System.Drawing.Graphics tGraphics = System.Drawing.Graphics.FromImage(mBitMap );

             
            FirstPen = new Pen(color, Width);
            if (Path != null)
            {
                // Each segment runs from an element to the next one, and the modulo joins the last
                // element back to the first, so the path is drawn as a closed loop. With
                // CurrentStep 3 the segments are 0-1, 1-2 and 2-0. A null path or an empty one
                // draws nothing.
                for (int i = 0; i < Path.CurrentStep; i++)
                {

                    tGraphics.DrawLine(FirstPen, (float)(Positions[Path.GetElement(i)].X * ScreenX), (float)(Positions[Path.GetElement(i)].Y * ScreenY), (float)(Positions[Path.GetElement((i + 1) % Path.CurrentStep)].X * ScreenX), (float)(Positions[Path.GetElement((i + 1) % Path.CurrentStep)].Y * ScreenY));

                }
            }
            tGraphics.Dispose();
            FirstPen.Dispose();
        
        
        }

        public virtual void ShowPheromoneTrail(RAntAbstractGraph Trail, Color color)
        {
        }


        public virtual void ShowEdge(int IndexA, int IndexB , Color color, int Width)
        {
            System.Drawing.Pen FirstPen;
            
            System.Drawing.Graphics tGraphics = System.Drawing.Graphics.FromImage(mBitMap);


            FirstPen = new Pen(color, Width);

            tGraphics.DrawLine(FirstPen, (float)(Positions[IndexA].X * ScreenX), (float)(Positions[IndexA].Y * ScreenY), (float)(Positions[IndexB].X * ScreenX), (float)(Positions[IndexB].Y * ScreenY)); 
            tGraphics.Dispose();
            FirstPen.Dispose();

        } 

        public virtual void ShowName(string Name )
        {
            System.Drawing.Graphics tGraphics = System.Drawing.Graphics.FromImage(mBitMap);
            System.Drawing.Font FirstFont = new System.Drawing.Font("Arial", 16);
            System.Drawing.SolidBrush FirstBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
            // The text starts at the fixed pixel point (150, 150), whatever ScreenX and ScreenY
            // are.
            PointF TextPoint = new PointF(150, 150);

            tGraphics.DrawString(Name, FirstFont, FirstBrush, TextPoint);
            
            tGraphics.Dispose();
            FirstBrush.Dispose();
            FirstFont.Dispose();
            
        } 

        public Kord[] GetPath()
        {
            
            // Returns the Positions array itself, so changes made through it move nodes in this
            // object.
            return Positions;
        }
      
        public void SetScreen(int nScreenX, int nScreenY)
        {
            ScreenX = nScreenX;
            ScreenY = nScreenY;
            CreateBitmap();
        }
       
        public void SetGraphics(System.Drawing.Graphics nScreen)
        {
            // The target's visible clip size is rounded to a 16-bit integer and becomes the new
            // screen size, which rebuilds the bitmap. A null Graphics leaves everything unchanged.
            if (nScreen != null)
                SetScreen(Convert.ToInt16(nScreen.VisibleClipBounds.Width), Convert.ToInt16(nScreen.VisibleClipBounds.Height));
        }  
        
        public void ClearGraphics()
        {
            System.Drawing.Graphics tGraphics = System.Drawing.Graphics.FromImage(mBitMap);
            tGraphics.Clear(Color.White);
            tGraphics.Dispose();
        }

        public virtual void Copy(RAntAbstractVisualiseGraph nVisualise)
        {
            Positions = new Kord[nVisualise.Size];
            for (int i = 0; i < nVisualise.Size; i++)
            {
                Positions[i] = new Kord();
                Positions[i].X = nVisualise.Positions[i].X;
                Positions[i].Y = nVisualise.Positions[i].Y;
            }
            // mSize is assigned directly rather than through Size, because the setter would
            // replace the positions just copied. The screen fields are copied before CreateBitmap
            // so the new bitmap matches the source's size. The visibility flags and the seed are
            // not copied.
            this.mScreenX = nVisualise.mScreenX;
            this.mScreenY = nVisualise.mScreenY;
            this.mSize = nVisualise.Size;
            CreateBitmap();
            
        }
      
        
        public void ShowIteration(System.Drawing.Graphics nScreen)
        {
            if (nScreen != null)
            {
                nScreen.DrawImage(mBitMap, 0, 0);

 
            }
        }


        public bool EdgesIntesrct(int A1, int A2, int B1, int B2)
        {
            // Builds one Edge from each pair of node positions and lets Edge.Intersect decide
            // whether the two segments cross.
            Edge EdgeA = new Edge(Positions[A1], Positions[A2]);
            Edge EdgeB = new Edge(Positions[B1], Positions[B2]);
            return EdgeA.Intersect(EdgeB);
        }

        public void SetVisualisationPropertyGrid(ref System.Windows.Forms.PropertyGrid propertyGridVisulaization)
        {

            // Points the grid at this object so that its public properties, such as the Visable
            // flags and the seed, can be edited directly.
            propertyGridVisulaization.SelectedObject = this;
        }

        public virtual void SaveInfo(System.IO.StreamWriter sw)
        {
            sw.WriteLine("VisulisationInfo");
            // Write rather than WriteLine leaves the line open, so a subclass can append to the
            // same line.
            sw.Write("Number Of Nodes:" + Size);
        }
    }

   
}
