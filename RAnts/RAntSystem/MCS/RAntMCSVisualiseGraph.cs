/*
 * Generates and draws a random test graph for the node cover problem. Each node gets an integer
 * weight, and the base class's layout positions decide which nodes become connected. CreateGraph
 * first links all nodes into one chain by nearest neighbour, so the graph is connected, then adds
 * up to Density short extra links per node and counts the edges. The drawing overrides render the
 * edges, the weights, a chosen node set with rings on its neighbours, and per-node pheromone
 * values onto the shared bitmap. Positions must be laid out before CreateGraph, because distances
 * drive every connection.
 */
using System;
using System.Drawing;
using RAntCommon;

namespace RAntSystem.MCS
{
    class RAntMCSVisualiseGraph : RAntCommon.RAntAbstractVisualiseGraph 
    {
        /// <summary>
        /// Symmetric adjacency matrix. CreateGraph also sets the diagonal to true.
        /// </summary>
        private bool[,] Connections;
        /// <summary>
        /// Node weights, each between 20 and 69 after CreateGraph.
        /// </summary>
        private int[] NodeValues;



        private int mNumberOfEdges;
        public int WeightRandomSeed
        {
            get
            {
                return mWeightRandomSeed;
            }
            set
            {
                mWeightRandomSeed = value;
            }
        }
        public int Density
        {
            get
            {
                return mDensity;
            }
            set
            {
                mDensity = value;
            }
        }
        public int NumberOfEdges
        {
            get
            {
                return mNumberOfEdges;
            }

        }


        private int mDensity;


        private int mWeightRandomSeed;

        
        public RAntMCSVisualiseGraph(int nSize)
            : base(nSize)
        {
            // The seed -1 means the weights come from an unseeded Random.
            mWeightRandomSeed = -1;
            Density = 3;
            NewData();
        }


        public void NewData()
        {
            // The arrays are allocated at the current Size. After Size changes, this must run,
            // directly or through CreateGraph, before connections or values are read.
            NodeValues = new int[Size];
            Connections = new bool[Size, Size];
        }
     
        public void CreateGraph()
        {
            System.Random rand;
            int NumberOfPoints;
            if (WeightRandomSeed == -1)
            {
                rand = new System.Random();
            }
            else
            {
                rand = new System.Random(WeightRandomSeed);
            }
            NewData();

            for (int i = 0; i < Size; i++)
            {
                // Next(50) returns 0 to 49, which gives weights from 20 to 69.
                NodeValues[i] = 20 + rand.Next(50);
            }
            ClearConections();

            bool[] NodeUsed = new bool[Size];
            for (int i = 0; i < Size; i++)
            {
                NodeUsed[i] = false;
            }
            int CurrentNode;
            int j;
            int LastNode;

            // Starting at node 0, each step links the last node to its nearest unused node. After
            // Size - 1 steps every node is on one chain, so the graph is connected. Because of >=,
            // the last of several equally distant candidates is taken.
            LastNode = 0;
            for (int i = 0; i < Size - 1; i++)
            {
                NodeUsed[LastNode] = true;
                double MinDist = double.MaxValue;
                double Dist;
                int MinIndex;
                MinIndex = i;


                for (int k = 0; k < Size; k++)
                {
                    if (!NodeUsed[k])
                    {
                        Dist = Kord.Distance(Positions[LastNode], Positions[k]);
                        if (MinDist >= Dist)
                        {
                            MinDist = Dist;
                            MinIndex = k;
                        }
                    }
                }
                NodeUsed[MinIndex] = true;

                Connections[LastNode, MinIndex] = Connections[MinIndex, LastNode] = true;
                LastNode = MinIndex;
               
            }


            // Each node scans all nodes from a random offset, wrapping round. It links to those
            // whose Kord.Distance is below 0.5 until Density links have been added in this pass,
            // and the node itself can match and use up one slot. Links made in other nodes' passes
            // are not counted, so a node can end up with more than Density neighbours.
            for (int i = 0; i < Size; i++)
            {
                NumberOfPoints = 0;

                // The diagonal is set, so ShowPath also draws a ring on each chosen node.
                Connections[i, i] = true;
                CurrentNode = rand.Next(Size);
 
                for (j = 0; j < Size; j++)
                {
                    if ((Kord.Distance(Positions[i], Positions[(j + CurrentNode) % Size]) < 0.5) && (NumberOfPoints < Density))
                    {
                        Connections[(j + CurrentNode) % Size, i] = Connections[i, (j + CurrentNode) % Size] = true;
                        NumberOfPoints++;
                    }
                }
            }
             
            NumberOfPoints = 0;

            // Counts only pairs with j > i, so each undirected link counts once and the diagonal
            // is left out. A chain over 4 nodes with no extra links gives 3.
            for (int i = 0; i < Size; i++)
            {
                for (j = i + 1; j < Size; j++)
                {
                    if (Connections[i, j]) NumberOfPoints++;
                }
            }
            mNumberOfEdges = NumberOfPoints;
        }
        private void ClearConections()
        {
            for (int i = 0; i < Size; i++)
            {
                for (int j = 0; j < Size; j++)
                {
                    Connections[i, j] = false;
                }
            }
        }
        public override void DisplayNode(int index, System.Drawing.Graphics tGraphics)
        {
            base.DisplayNode(index, tGraphics);

           
            SolidBrush StringBrush;

            string tString;
           
            System.Drawing.Font FirstFont = new System.Drawing.Font("Arial", 20);


            StringBrush = new SolidBrush(Color.Black);
            tString = NodeValues[index].ToString();
            // The weight label is shifted up and left by half the font size, which is 10 pixels
            // for this 20-point font.
            tGraphics.DrawString(tString, FirstFont, StringBrush, (float)(Positions[index].X * ScreenX - FirstFont.Size / 2), (float)(Positions[index].Y * ScreenY - FirstFont.Size / 2));
            FirstFont.Dispose();
            StringBrush.Dispose();
            
        }

        public override void Visulalise()
        {
            
            System.Drawing.Pen FirstPen;
 

            System.Drawing.Graphics tGraphics = System.Drawing.Graphics.FromImage(mBitMap);

            FirstPen = new Pen(Color.Red, 3);

            for (int i = 0; i < Size; i++)
            {

                // Both (i, j) and (j, i) are visited, so each link is drawn twice in the same
                // place.
                for (int j = 0; j < Size; j++)
                {

                    if (Connections[i, j]) tGraphics.DrawLine(FirstPen, (float)(Positions[i].X * ScreenX),  (float)(Positions[i].Y * ScreenY),  (float)(Positions[j].X * ScreenX),  (float)(Positions[j].Y * ScreenY) );


                }
            }
            tGraphics.Dispose();
            FirstPen.Dispose();
            // Nodes and weights are drawn after the edges so that they sit on top.
            base.Visulalise();
        }

        public override void ShowPath(RAntAbstractGraphPath Path, Color color, int Width)
        {
            SolidBrush WayPointBrush;
            SolidBrush RingBrush;
            System.Drawing.Pen WayPointPen;
            System.Drawing.Pen RingPen;




            
            System.Drawing.Graphics tGraphics = System.Drawing.Graphics.FromImage(mBitMap);

            WayPointPen = new Pen(Color.Blue, 5);
            RingPen = new Pen(Color.Red, 5);

            if (Path != null)
            {


                // A Width of 8 selects an outline style with blue and red circles. Any other width
                // uses filled translucent green way points and magenta rings. Width is not used as
                // a line width here.
                if (Width == 8)
                {
                    WayPointBrush = new SolidBrush(Color.Aqua);
                    RingBrush = new SolidBrush(Color.Red);
                }
                else
                {
                    WayPointBrush = new SolidBrush(Color.FromArgb(180, 0, 255, 0));
                    RingBrush = new SolidBrush(Color.FromArgb(120, 225, 0, 225));
                }






                for (int i = 0; i < Path.CurrentStep; i++)
                {
                    int CurrentElement;
                    CurrentElement = Path.GetElement(i);

                    // Each neighbour of a chosen node gets a ring, which shows the nodes the
                    // selection covers. Because the diagonal is true, the chosen node gets a ring
                    // as well.
                    for (int j = 0; j < Size; j++)
                    {
                        if (this.Connections[CurrentElement, j])
                            if (Width != 8) tGraphics.FillEllipse(RingBrush, (float)(Positions[j].X * ScreenX - 18), (float)(Positions[j].Y * ScreenY - 18), 32, 32);
                            else tGraphics.DrawEllipse(RingPen, (float)(Positions[j].X * ScreenX - 18), (float)(Positions[j].Y * ScreenY - 18), 32, 32);
                    }

                }

                // Way points are drawn after all the rings so that they stay visible over them.
                for (int i = 0; i < Path.CurrentStep; i++)
                {

                    if (Width != 8) tGraphics.FillEllipse(WayPointBrush, (float)(Positions[Path.GetElement(i)].X * ScreenX - 8), (float)(Positions[Path.GetElement(i)].Y * ScreenY - 8), 16, 16);
                    else tGraphics.DrawEllipse(WayPointPen, (float)(Positions[Path.GetElement(i)].X * ScreenX - 30), (float)(Positions[Path.GetElement(i)].Y * ScreenY - 30), 60, 60);
                }

                WayPointBrush.Dispose();
                RingBrush.Dispose();

            }
            tGraphics.Dispose();
            WayPointPen.Dispose();
            RingPen.Dispose();
        }

        public double GetNodeValue(int i)
        {
            return NodeValues[i];
        }

        public bool GetConnection(int i, int j)
        {
             return Connections[i, j];
        }

        public override void  ShowPheromoneTrail(RAntAbstractGraph Trail, Color color)
        {
            string tString;
            System.Drawing.Graphics tGraphics = System.Drawing.Graphics.FromImage(mBitMap);


            // A graph that is not an RAntMCSGraph throws InvalidCastException here. A null Trail
            // passes the cast as null, and then nothing is written.
            RAntMCSGraph MCSGraphData = (RAntMCSGraph)Trail;

            SolidBrush StringBrush1 = new SolidBrush(Color.Red);


            System.Drawing.Font FirstFont = new System.Drawing.Font("Arial", 20);
            if (MCSGraphData != null)
            {
                for (int i = 0; i < Trail.Size; i++)
                {
                    tString = MCSGraphData.GetTau(i).ToString();
                    // Each node's pheromone value is written at the same spot as its weight label.
                    tGraphics.DrawString(tString, FirstFont, StringBrush1, (float)(Positions[i].X * ScreenX - FirstFont.Size / 2), (float)(Positions[i].Y * ScreenY - FirstFont.Size / 2));

                }
            }
 
            tGraphics.Dispose();
            StringBrush1.Dispose();
            FirstFont.Dispose();
        } 

    

    

        public override void Copy(RAntAbstractVisualiseGraph nVisualise)
        {
            // The base copy brings over positions and screen size. Node values and connections are
            // then copied into this object's existing arrays.
            base.Copy(nVisualise);

            for (int i = 0; i < Size; i++)
            {
                NodeValues[i] = ((RAntMCSVisualiseGraph)nVisualise).NodeValues[i];
                for (int j = 0; j < nVisualise.Size; j++)
                {
                    Connections[i, j] = ((RAntMCSVisualiseGraph)nVisualise).Connections[i, j];
                }
                
            }

              
        }

        public override void SaveInfo(System.IO.StreamWriter sw)
        {
            base.SaveInfo(sw);
            // This lands on the same line as the node count, because the base writes the count
            // without a line break.
            sw.WriteLine("   Number Of Edges:" + mNumberOfEdges);


        }
    }
    
}
