/*
 * Generates, draws and exhaustively solves a random weighted graph. CreateGraph assigns each node
 * a weight. It then chains every node to its nearest unvisited neighbour so the graph is
 * connected. Finally it adds a self-loop and up to Density short edges per node and counts the
 * resulting edges. The drawing methods render the edges, weights, pheromone values and chosen
 * nodes onto the shared bitmap. CalculateOptimalPath runs a branch-and-bound search that tries
 * including and excluding each node and keeps the cheapest full cover in BestValue.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RAntsPluginInterface.RAntSystem;
using System.IO;


namespace RAntsMWVCPPlugin
{
    public class RAntMWVCPVisualiseGraph : RAntAbstractVisualiseGraph
    {
        bool[,] Connections;
        int[] NodeValues;
        int mNumberOfEdges;

        /// <summary>
        /// Caps the extra short edges that each node adds itself.
        /// </summary>
        int mDensity;
        int mWeightRandomSeed;
        /// <summary>
        /// Best cover cost found by CalculateOptimalPath; NewData resets it to Double.MaxValue.
        /// </summary>
        double BestValue;


        public int WeightRandomSeed
        {
            get { return mWeightRandomSeed; }
            set { mWeightRandomSeed = value; }
        }

        public int Density 
        {
          get{return mDensity;}
          set{mDensity = value;} 
        }

        public int NumberOfEdges { get { return mNumberOfEdges; } }

        public RAntMWVCPVisualiseGraph(int nSize)
            : base(nSize)
        {
            mWeightRandomSeed = 0;
            Density = 4;
            NewData();
        }
        public void NewData()
        {
            NodeValues = new int[Size];
            Connections = new bool[Size, Size];
            BestValue = Double.MaxValue;
        }
        public void CreateGraph()
        {
            Random rand;

            int i, CurrentConnections, j, rj;
            bool[] Influence;
            double tMinDistance;

            double tDistance;
            int MinIndex;
            // A seed of -1 gives a time-seeded generator; any other seed reproduces the same
            // weights and edges.
            if (WeightRandomSeed == -1)
                rand = new Random();
            else
                rand = new Random(WeightRandomSeed);
            NewData();
            // Definuj node váhy

            for (i = 0; i < Size; i++)
            {
                // Next(50) returns 0 to 49, so weights range from 20 to 69.
                NodeValues[i] = 20 + rand.Next(50);
            }


            ClearConections();

            Influence = new bool[Size];
            for (i = 0; i < Size; i++)
                Influence[i] = false;
            // Starting at node 0, each of the Size - 1 passes links the current node to its
            // nearest unvisited node and moves to it. The result is one chain through all nodes,
            // which keeps the graph connected.
            i = 0;

            // Vytváření minimální cesty
            for (int k = 0; k < Size - 1; k++)
            {
                Influence[i] = true;
                tMinDistance = Double.MaxValue;
                MinIndex = k;
                for (j = 0; j < Size; j++)
                {
                    if (!Influence[j])
                    {
                        tDistance = Kord.Distance(Positions[i], Positions[j]);
                        // Using >= means a later node at equal distance wins the tie.
                        if (tMinDistance >= tDistance)
                        {
                            tMinDistance = tDistance;

                            MinIndex = j;
                        }
                    }
                }


                Influence[MinIndex] = true;
                Connections[i, MinIndex] = Connections[MinIndex, i] = true;
                i = MinIndex;


            }
            // Vytvor node s limitovaným maximálním počtem hran
            for (i = 0; i < Size; i++)
            {
                // Each node gets a self-loop and then scans all nodes from a random offset rj,
                // linking those closer than 0.5. Only the links it makes itself count toward
                // Density, so links added by other nodes can push its degree higher.
                CurrentConnections = 0;
                Connections[i, i] = true;
                rj = rand.Next(Size);
                for (j = 0; j < Size; j++)
                {
                    if (Kord.Distance(Positions[i], Positions[(j + rj) % Size]) < 0.5 && CurrentConnections < Density)
                    {
                        Connections[(j + rj) % Size, i] = Connections[i, (j + rj) % Size] = true;
                        CurrentConnections++;
                    }
                }
            }

            // spôčitej hrany
            CurrentConnections = 0;
            // Counts only pairs with i < j, so self-loops are excluded and each edge is counted
            // once.
            for (i = 0; i < Size; i++)
                for (j = i + 1; j < Size; j++)
                {
                    if (Connections[i, j])
                        CurrentConnections++;
                }
            mNumberOfEdges = CurrentConnections;

        }


        private void ClearConections()
        {
            for (int i = 0; i < Size; i++)
                for (int j = 0; j < Size; j++)
                    Connections[i, j] = false;

        }
        public override void DisplayNode(int index, Graphics tGraphics)
        {
            base.DisplayNode(index, tGraphics);
            SolidBrush nBrush;
            Font drawFont = new Font("Arial", 20);
            nBrush = new SolidBrush(Color.Black);
            string drawString = NodeValues[index].ToString();
            // The weight text is shifted up and left by half the font size around the node
            // position.
            tGraphics.DrawString(drawString, drawFont,nBrush,(float) (Positions[index].X * ScreenX - drawFont.Size / 2), (float) (Positions[index].Y * ScreenY - drawFont.Size / 2));
            drawFont.Dispose();
            nBrush.Dispose();
        }
        public override void Visulalise()
        {
            Pen nPen;
            Graphics nGraphics = Graphics.FromImage(mBitMap);
            nPen = new Pen(Color.Red, 3);
            int i, j;
            for (i = 0; i < Size; i++)
                for (j = 0; j < Size; j++)
                {
                    // Each edge is drawn once from each end, since the matrix is symmetric.
                    if (Connections[i, j])
                        nGraphics.DrawLine(nPen, (float)(Positions[i].X * ScreenX), (float)(Positions[i].Y*ScreenY), (float)(Positions[j].X * ScreenX), (float)(Positions[j].Y * ScreenY));
                }


            nGraphics.Dispose();
            nPen.Dispose();
            base.Visulalise();
        }

        public override void ShowPath(RAntAbstractGraphPath Path, Color color, int Width)
        {
            SolidBrush nBrush;
            Pen nPen;
            Pen nOtherPen;
            SolidBrush nNodeBrush;
            Graphics nGraphics = Graphics.FromImage(mBitMap);
            nPen = new Pen(Color.Blue, 5);
            nOtherPen = new Pen(Color.Red, 5);
            int k, i, j;
            if (Path != null)
            {
                // A width of 8 selects the outlined style; any other width uses semi-transparent
                // fills.
                if (Width == 8)
                {
                    nBrush = new SolidBrush(Color.Aqua);
                    nNodeBrush = new SolidBrush(Color.Red);
                }
                else
                {
                    nBrush = new SolidBrush(Color.FromArgb(180, 0, 255, 0));
                    nNodeBrush = new SolidBrush(Color.FromArgb(120, 225, 0, 225));
                }

                for (k = 0; k < Path.CurrentStep; k++)
                {
                    i = Path.GetElement(k);
                    // Marks every neighbour of a chosen node with a 32-pixel circle; the diagonal
                    // entry marks the chosen node itself.
                    for (j = 0; j < Size; j++)
                    {
                        if (Connections[i, j])
                        {
                            if (Width != 8)
                                nGraphics.FillEllipse(nNodeBrush,
                                    (float)(Positions[j].X * ScreenX - 18),
                                    (float)(Positions[j].Y * ScreenY - 18),
                                    32,
                                    32);
                            else
                                nGraphics.DrawEllipse(nOtherPen,
                                    (float)(Positions[j].X * ScreenX - 18),
                                    (float)(Positions[j].Y * ScreenY - 18),
                                    32,
                                    32);
                        }
                    }
                }


                // Chosen nodes are drawn on top: 16-pixel filled dots, or 60-pixel outlines for
                // width 8.
                for (k = 0; k < Path.CurrentStep; k++)
                {
                    if (Width != 8)
                        nGraphics.FillEllipse(nBrush,
                        (float)(Positions[Path.GetElement(k)].X * ScreenX - 8),
                        (float)(Positions[Path.GetElement(k)].Y * ScreenY - 8),
                        16,
                        16);
                    else
                        nGraphics.DrawEllipse(nPen,
                            (float)(Positions[Path.GetElement(k)].X * ScreenX - 30),
                            (float)(Positions[Path.GetElement(k)].Y * ScreenY - 30),
                            60,
                            60);

                }
                // The brushes exist only when a path is given, so they are disposed inside this
                // branch.
                nBrush.Dispose();
                nNodeBrush.Dispose();
            }
            nGraphics.Dispose();
            nPen.Dispose();
            nOtherPen.Dispose();
        }

        public double GetNodeValue(int i)
        {
            return NodeValues[i];
        }

        public bool GetConnection(int i, int j)
        {
            return Connections[i, j];
        }

        public override void ShowPheromoneTrail(RAntAbstractGraph Trail, Color color)
        {
            Graphics nGraphics = Graphics.FromImage(mBitMap);
            string drawString;
            RAntMWVCPGraph Graph = (RAntMWVCPGraph)Trail;

            SolidBrush nBrushRed = new SolidBrush(Color.Red);
            Font drawFont = new Font("Arial", 20);
            int i;
            if (Graph != null)
            {
                for (i = 0; i < Trail.Size; i++)
                {
                    // Prints each node's pheromone value at its position.
                    drawString = Graph.GetTau(i).ToString();
                    nGraphics.DrawString(drawString, drawFont, nBrushRed, (float)(Positions[i].X * ScreenX - drawFont.Size / 2), (float)(Positions[i].Y * ScreenY - drawFont.Size / 2));
                }
            }
            nGraphics.Dispose();
            nBrushRed.Dispose();
            drawFont.Dispose();
        }


        public override void Copy(RAntAbstractVisualiseGraph nVisualise)
        {
            base.Copy(nVisualise);
            // Assumes this graph already has arrays at least as large as the source's.
            for (int i = 0; i < nVisualise.Size; i++)
            {
                NodeValues[i] = ((RAntMWVCPVisualiseGraph)nVisualise).NodeValues[i];
                for (int j = 0; j < nVisualise.Size; j++)
                {
                    Connections[i, j] = ((RAntMWVCPVisualiseGraph)nVisualise).Connections[i, j];
                }
            }
        }

        public override void SaveInfo(StreamWriter sw)
        {
            base.SaveInfo(sw);
            sw.WriteLine("   Number Of Edges:" + mNumberOfEdges);
        }

        /// <summary>
        /// Removes every edge of index except its self-entry, decrementing NotCovered once for each
        /// edge removed.
        /// </summary>
        public void Cover(bool[,] tConnections, int index, ref int NotCovered)
        {
            for (int i = 0; i < Size; i++)
            {
                if (tConnections[index, i] && i!=index)
                {
                    tConnections[i, index] = tConnections[index, i] = false;
                    NotCovered--;
                }
            }
        }




        /// <summary>
        /// Each call decides node startIndex, so the search reaches up to 2^Size leaves. NotCovered
        /// must equal the number of uncovered non-self edges, as NumberOfEdges counts them.
        /// </summary>
        public void CalculateOptimalPath(int startIndex, bool[,] tConnections, int NotCovered, double Sum)
        {
            bool[,] PoleNodeCover;
            int PoleNodeNotCovered;

            bool[,] FirstNodeCover;
            int FirstNodeNotCovered;
            double PoleNodeSum;


            // Prunes any branch that already costs more than the best cover; an equal cost is
            // explored further but can never replace the best.
            if (Sum > BestValue)
                return;

            // Every edge is covered, so this sum is a candidate for the best value.
            if (NotCovered <= 0)
            {
                if (Sum < BestValue)
                    BestValue = Sum;

                return;
            }
            // Every node has been decided but edges remain, so this branch holds no cover.
            if (startIndex >= Size)
                return;
            // Možnost 1 - pole není pokryta
            {
                // The exclude branch passes on a copy of the edges, unchanged, along with the same
                // count and sum.
                PoleNodeCover = new bool[Size, Size];
                PoleNodeNotCovered = NotCovered;
                Array.Copy(tConnections, PoleNodeCover, tConnections.Length);
                CalculateOptimalPath(startIndex+1, PoleNodeCover, PoleNodeNotCovered, Sum);
            }

            // Možnost 2 - Pole je pokryta
            {
                FirstNodeCover = new bool[Size, Size];
                FirstNodeNotCovered = NotCovered;
                Array.Copy(tConnections, FirstNodeCover, tConnections.Length);
                // The include branch cuts the node's edges from its own copy and adds the node's
                // weight to the sum.
                Cover(FirstNodeCover, startIndex, ref FirstNodeNotCovered);
                PoleNodeSum = Sum + NodeValues[startIndex];
                CalculateOptimalPath(startIndex + 1, FirstNodeCover, FirstNodeNotCovered, PoleNodeSum);
            }




        }

    }





}
