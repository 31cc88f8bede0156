/*
 * Runs a cluster of ant colonies, each simulating on its own thread, and periodically shares the
 * best tour between them. The setup order is NumberOfColonies (or a constructor) and
 * CreateColonies to size the thread slots, then SetGraph to give every colony its own copy of the
 * problem graph, then StartColonies to launch one thread per colony. While the threads run,
 * InformationExchange finds the best and worst colonies by their BestPathValue and spreads best
 * paths according to mTopology, logging one step per call. Results are written per colony and in
 * aggregate, grouped by whether a colony uses pheromone correction.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace RAntsPluginInterface.RAntSystem
{
    public abstract class RAntAbstractColonyCluster
    {
        public enum RColonyComunication
        {
            SetBetter = 1,
            Exchange = 2,
        }
        
        /// <summary>
        /// InformationExchange dispatches on these values; for Hypercube and
        /// ParallelIndependentRuns it only recomputes the best and worst colonies, so no paths move
        /// between colonies.
        /// </summary>
        public enum RNetworkTopologies
        {
            FullyConnected = 1,
            ReplaceWorst = 2,
            Ring = 3,
            RingSwich = 4,
            Hypercube = 5,
            ParallelIndependentRuns = 6,
        }

        /// <summary>
        /// Receives one (best colony index, best value) step per InformationExchange call and is
        /// saved as ClusterSteps.txt by SaveCalculationsSteps.
        /// </summary>
        protected RAntAbstractResultCalculation mCalcutaionSteps;
        protected int mNumberOfColonies;
        protected int mDefaultNumberOfAnts;
        
        /// <summary>
        /// Holds the index of the ant colony currently in use.
        /// </summary>
        protected int mColony;

        protected int mInterval;

        protected RAntAbstractGraph mGraph;
        protected RAntAbstractVisualiseGraph mVisualise;
        protected RAntAbstractColony[] mColonies;
        protected Thread[] mThreads;
        /// <summary>
        /// Cluster-wide best; GetBestPath only replaces it with a strictly smaller colony value, so
        /// it can only go down until StartColonies or ResetBestPath puts it back to
        /// double.MaxValue.
        /// </summary>
        protected RAntAbstractGraphPath mBestPath;
        protected int mBestColony;
        protected double mBestPathValue;

        /// <summary>
        /// Unlike the best values, the worst values are rebuilt from colony 0 on every GetBestPath
        /// call.
        /// </summary>
        protected int mWorstColony;
        protected double mWorstPathValue;

        protected RNetworkTopologies mTopology;

        protected RColonyComunication mCommunicationType;

        private RAntCalculationInfo mCalculationInfo;

        /// <summary>
        /// Pattern string read by SetCalcualtionForSelection; "All" is the default.
        /// </summary>
        protected String mSelection = "All";

        public string mName = "";

        public abstract void Initialize(int i);

        public int Interval
        {
            get { return mInterval; }
            set { mInterval = value; }
        }

        public RColonyComunication Communication
        {
            get { return mCommunicationType; }
            set
            {
                mCommunicationType = value;
            }
        }

        public RAntCalculationInfo CalculationInfo
        {
            get { return mCalculationInfo; }
            set
            {
                mCalculationInfo = value;
            }
        }

        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        public void SetSelection(String nValue)
        {
            mSelection = nValue;
        }

        /// <summary>
        /// Copies the cluster's CalculationInfo into the colonies whose index matches mSelection,
        /// for example "i%3=1" with 7 colonies selects indices 1 and 4; a string matching none of
        /// the patterns copies nothing.
        /// </summary>
        public virtual void SetCalcualtionForSelection()
        {
            for (int i = 0; i < NumberOfColonies; i++)
            {
                if (mSelection == "All")
                {
                    mColonies[i].CalculationInfo.Copy(mCalculationInfo);
                }

                if (mSelection == "i%2=0" && (i % 2 == 0)) 
                { 
                    mColonies[i].CalculationInfo.Copy(mCalculationInfo); 
                }
                
                if (mSelection == "i%2=1" && (i % 2 == 1))
                {
                    mColonies[i].CalculationInfo.Copy(mCalculationInfo);
                }

                if (mSelection == "i%3=0" && (i % 3 == 0))
                {
                    mColonies[i].CalculationInfo.Copy(mCalculationInfo);
                }

                if (mSelection == "i%3=1" && (i % 3 == 1))
                {
                    mColonies[i].CalculationInfo.Copy(mCalculationInfo);
                }

                if (mSelection == "i%3=2" && (i % 3 == 2))
                {
                    mColonies[i].CalculationInfo.Copy(mCalculationInfo);
                }

                if (mSelection == "i%4=0" && (i % 4 == 0))
                {
                    mColonies[i].CalculationInfo.Copy(mCalculationInfo);
                }

                if (mSelection == "i%4=0" && (i % 4 == 0))
                {
                    mColonies[i].CalculationInfo.Copy(mCalculationInfo);
                }

                if (mSelection == "i%4=1" && (i % 4 == 1))
                {
                    mColonies[i].CalculationInfo.Copy(mCalculationInfo);
                }

                if (mSelection == "i%4=2" && (i % 4 == 2))
                {
                    mColonies[i].CalculationInfo.Copy(mCalculationInfo);
                }

                if (mSelection == "i%4=3" && (i % 4 == 3))
                {
                    mColonies[i].CalculationInfo.Copy(mCalculationInfo);
                }
            }
        }

        public RNetworkTopologies Topology
        {
            get { return mTopology; }
            set 
            { 
                mTopology = value;
            }
        }

        public int DefaultNumberOfAnts
        {
            get
            {
                return mDefaultNumberOfAnts;
            }
            set
            {
                mDefaultNumberOfAnts = value;
            }
        }

        public int BestColony
        {
            get
            {
                return mBestColony;
            }
        }

        public double BestPathValue
        {
            get
            {
                return mBestPathValue;
            }
        }

        public int WorstColony
        {
            get
            {
                return mWorstColony;
            }
        }

        public double WorstPathValue
        {
            get
            {
                return mWorstPathValue;
            }
        }

        public virtual void SetVisualisation(int ColonyIndex, Graphics nScreen)
        {
            mColonies[ColonyIndex].SetGraphics(nScreen);
        }

        /// <summary>
        /// The base version only allocates one thread slot per colony; mColonies itself must be
        /// filled elsewhere before any method that indexes it.
        /// </summary>
        public virtual void CreateColonies(int nColonySize)
        {
            mThreads = new Thread[mNumberOfColonies];
        }

        /// <summary>
        /// Each colony copies the graph into its own instance, so the colonies' pheromone trails
        /// evolve independently; iteration counters are reset and a starting quality is guessed for
        /// each.
        /// </summary>
        public virtual void SetGraph(RAntAbstractGraph nGraph)
        {
            for (int i = 0; i < mNumberOfColonies; i++)
            {
                mColonies[i].CopyGraph(nGraph);
                mColonies[i].ResetTotalIterationCounter();
                mColonies[i].GuessQualitySolution();
            }
        }

        public virtual void SetVisulaisation(RAntAbstractVisualiseGraph nVisual)
        {
            for (int i = 0; i < mNumberOfColonies; i++)
            {
                mColonies[i].SetVisualisation(nVisual);
            }
        }

        /// <summary>
        /// Defaults are one colony, 10 ants per colony, a fully connected topology and an exchange
        /// interval of 10000.
        /// </summary>
        public RAntAbstractColonyCluster()
        {
            mNumberOfColonies = 1;
            mDefaultNumberOfAnts = 10;
            mCalculationInfo = new RAntCalculationInfo();
            mTopology = RNetworkTopologies.FullyConnected;

            Interval = 10000;

            Name = "Test";

            mCalcutaionSteps = new RAntAbstractResultCalculation();
        }

        /// <summary>
        /// StopColony returns early when no threads have been created, so this is harmless for a
        /// cluster that never started.
        /// </summary>
        ~RAntAbstractColonyCluster()
        {
            StopColonies();
        }

        public RAntAbstractColonyCluster(int nNumberOfColonies)
        {
            mNumberOfColonies = nNumberOfColonies;
            mDefaultNumberOfAnts = 10;
            mCalculationInfo = new RAntCalculationInfo();
            Name = "Test";

            mTopology = RNetworkTopologies.FullyConnected;
            Interval = 10000;

            mCalcutaionSteps = new RAntAbstractResultCalculation();
        }

        /// <summary>
        /// Safe to call before any thread exists; it then reports false.
        /// </summary>
        public bool IsColonyActive(int Index)
        {
            if (mThreads != null)
            {
                if (mThreads[Index] != null)
                {
                    return mThreads[Index].IsAlive;
                }
            }

            return false;
        }

        public int NumberOfColonies
        {
            get { return mNumberOfColonies; }
            set 
            {
                // The thread array is reallocated through CreateColonies, so any previously
                // started threads lose their slots.
                mNumberOfColonies = value;
                CreateColonies(14);
            }
        }

        public void StartColonies()
        {
            // Resetting first lets the first GetBestPath call accept any colony value as the best.
            mBestPathValue = double.MaxValue;
            for (int i = 0; i < NumberOfColonies; i++)
            {
                mColonies[i].ResetIterationCounter();
                // Each colony runs SimulateColony on a fresh thread; mThreads and mColonies must
                // both hold NumberOfColonies entries.
                mThreads[i] = new Thread(new ThreadStart(mColonies[i].SimulateColony));
                mThreads[i].Start();
            }
        }

        public void ResumeColonies()
        {
            for (int i = 0; i < NumberOfColonies; i++)
            {
                // Every thread is aborted and replaced by a new one, so each colony restarts
                // SimulateColony with its iteration counter reset, keeping whatever state the
                // colony object holds.
                mColonies[i].ResetIterationCounter();
                mThreads[i].Abort();
                mThreads[i] = new Thread(new ThreadStart(mColonies[i].SimulateColony));
                mThreads[i].Start();
            }
        }

        public void StopColonies()
        {
            for (int i = 0; i < NumberOfColonies; i++)
            {
                StopColony(i);
            }
         }

        public void StopColony(int index)
        {
            if (mThreads == null) return;
            if (mThreads[index] == null) return;

            // The thread is aborted unless its state is exactly AbortRequested.
            if (!((mThreads[index].ThreadState == ThreadState.AbortRequested) && (mThreads[index].ThreadState == ThreadState.AbortRequested)))
            {
                mThreads[index].Abort();
            }
        }

        public void ResumeColony(int index)
        {
            if (mThreads != null) mThreads[index].Resume();
        }

        /// <summary>
        /// Thread.Start throws ThreadStateException on a thread that has already been started, so
        /// this only suits a slot holding an unstarted thread.
        /// </summary>
        public void StartColony(int index)
        {
            if (mThreads != null) mThreads[index].Start();
        }

        /// <summary>
        /// Scans the colonies once: the best is tracked against the cluster's stored value, the
        /// worst against colony 0's value. Example: stored best 10 and colony values [12, 8, 15]
        /// give best colony 1 with 8 and worst colony 2 with 15. If no colony beats the stored
        /// best, mBestColony keeps its previous index.
        /// </summary>
        public void GetBestPath()
        {
            mWorstPathValue = mColonies[0].BestPathValue;
            mWorstColony = 0;

            for (int a = 0; a < mNumberOfColonies; a++)
            {
                if (BestPathValue > mColonies[a].BestPathValue)
                {
                    mBestPathValue = mColonies[a].BestPathValue;
                    mBestColony = a;
                }

                if (mWorstPathValue < mColonies[a].BestPathValue)
                {
                    mWorstPathValue = mColonies[a].BestPathValue;
                    mWorstColony = a;
                }
            }

            // Relies on mBestColony being a valid index, which holds after the first call once
            // mBestPathValue has been reset to double.MaxValue.
            mBestPath = mColonies[mBestColony].BestPath;
        }

        public RAntAbstractColony GetColony(int Index)
        {
            return mColonies[Index];
        }

        public void SaveResults(String nBaseDirectoryName)
        {
            // A base of "C:\out" and Name "Test" give the folder "C:\out\Test\"; CreateDirectory
            // does nothing if it already exists.
            String DirectoryName = nBaseDirectoryName + "\\" + this.Name + "\\";
            
            Directory.CreateDirectory(DirectoryName);

            String FileName = (DirectoryName + "rezultati.txt");

            using (StreamWriter sw = new StreamWriter(FileName))
            {
                SaveResults(sw);
            }

            // This is a file-name prefix rather than a folder, so the cluster steps end up in
            // "...\Test\TestClusterSteps.txt".
            FileName = DirectoryName + "Test";

            SaveCalculationsSteps(FileName);
        }

        public void SaveCalculationsSteps(String nDirectoryName)
        {
            for (int i = 0; i < mNumberOfColonies; i++)
            {
                mColonies[i].SaveToGeneratedFileNameCalulationSteps(nDirectoryName);
            }

            mCalcutaionSteps.SaveToFile(nDirectoryName + "ClusterSteps.txt");
        }

        public void SaveCalculationsSteps(StreamWriter sw)
        {
            
        }

        /// <summary>
        /// Writes the visualisation info, then each colony's settings, best value and the iteration
        /// it was found at, then for the correction and no-correction groups separately the average
        /// best value and the best colony.
        /// </summary>
        public void SaveResults(StreamWriter sw)
        {
            double BestPathCorrectionAvarage = 0;
            int BestPathCorrectionCounter = 0;

            int BestPathNoCorrectionCounter = 0;
            double BestPathNoCorrectionAvarage = 0;

            double BestCorrectionValue = double.MaxValue;
            int BestCorrectionIndex = -1;
            int BestCorrectionInteraction = -1;

            double BestNoCorrectionValue = double.MaxValue;
            int BestNoCorrectionIndex = -1;
            int BestNoCorrectionInteraction = -1;

            mVisualise.SaveInfo(sw);

            BestCorrectionValue = double.MaxValue;
            BestNoCorrectionValue = double.MaxValue;

            for (int ColonyIndex = 0; ColonyIndex < mNumberOfColonies; ColonyIndex++)
            {
                sw.Write("Name:" + mColonies[ColonyIndex].Name);
                sw.Write("   Corection:" + mColonies[ColonyIndex].UsePeheromoneCorrection);
                sw.Write("   MinMax:" + mColonies[ColonyIndex].CalculationInfo.MinMax);
                sw.WriteLine("   Rank:" + mColonies[ColonyIndex].CalculationInfo.RankBased);
                sw.WriteLine(mColonies[ColonyIndex].BestPathValue);
                sw.WriteLine(mColonies[ColonyIndex].BestPathIteration);

                if (mColonies[ColonyIndex].UsePeheromoneCorrection == true)
                {
                    // A lower value wins; on an equal value the colony that reached it at an
                    // earlier iteration wins.
                    if (BestCorrectionValue > mColonies[ColonyIndex].BestPathValue)
                    {
                        BestCorrectionValue = mColonies[ColonyIndex].BestPathValue;
                        BestCorrectionIndex = ColonyIndex;
                        BestCorrectionInteraction = mColonies[ColonyIndex].BestPathIteration;
                    }
                    else if ((BestCorrectionValue == mColonies[ColonyIndex].BestPathValue) && (BestCorrectionInteraction > mColonies[ColonyIndex].BestPathIteration))
                    {
                        BestCorrectionInteraction = mColonies[ColonyIndex].BestPathIteration;
                        BestCorrectionIndex = ColonyIndex;
                    }

                    BestPathCorrectionAvarage += mColonies[ColonyIndex].BestPathValue;
                    BestPathCorrectionCounter++;
                }
                else
                {
                    if (BestNoCorrectionValue > mColonies[ColonyIndex].BestPathValue)
                    {
                        BestNoCorrectionValue = mColonies[ColonyIndex].BestPathValue;
                        BestNoCorrectionIndex = ColonyIndex;
                        BestNoCorrectionInteraction = mColonies[ColonyIndex].BestPathIteration;
                    }
                    else if ((BestNoCorrectionValue == mColonies[ColonyIndex].BestPathValue) && (BestNoCorrectionInteraction > mColonies[ColonyIndex].BestPathIteration))
                    {
                        BestNoCorrectionInteraction = mColonies[ColonyIndex].BestPathIteration;
                        BestNoCorrectionIndex = ColonyIndex;
                    }

                    BestPathNoCorrectionAvarage += mColonies[ColonyIndex].BestPathValue;
                    BestPathNoCorrectionCounter++;
                }
            }

            // A group with no colonies keeps an average of 0, a best value of double.MaxValue and
            // index and iteration -1.
            if (BestPathCorrectionCounter!=0) BestPathCorrectionAvarage = BestPathCorrectionAvarage / BestPathCorrectionCounter;
            if (BestPathNoCorrectionCounter!=0) BestPathNoCorrectionAvarage = BestPathNoCorrectionAvarage / BestPathNoCorrectionCounter;

            sw.WriteLine("correction Average: " + BestPathCorrectionAvarage);
            sw.WriteLine("correction Best: " + BestCorrectionValue + "  Index:" + BestCorrectionIndex + "  Iteration:" + BestCorrectionInteraction);

            sw.WriteLine("nocorrection Average: " + BestPathNoCorrectionAvarage);
            sw.WriteLine("nocorrection Best: " + BestNoCorrectionValue + "  Index:" + BestNoCorrectionIndex + "  Iteration:" + BestNoCorrectionInteraction);
        }

        /// <summary>
        /// mThreads must already be allocated; a thread that is sleeping or waiting reports a state
        /// other than Running, so this returns false for it.
        /// </summary>
        public bool IsColonyThreadRunning(int Index)
        {
            if (mThreads[Index] != null) return mThreads[Index].ThreadState == ThreadState.Running;
            return false;
        }

        public virtual void SetPropertyGrid(ref PropertyGrid outputPropertyGrid)
        {
            outputPropertyGrid.SelectedObject = this;
        }

        public void SetPropertyGrid(int Index, ref PropertyGrid propertyGridColony, ref PropertyGrid propertyGridParams,
                                         ref PropertyGrid propertyGridVisulaization, ref PropertyGrid propertyGridCalculationInfo)
        {
            propertyGridColony.SelectedObject = mColonies[Index];
            propertyGridParams.SelectedObject = mColonies[Index].Params;
            mColonies[Index].SetVisualisationPropertyGrid(ref propertyGridVisulaization);
            propertyGridCalculationInfo.SelectedObject = mColonies[Index].CalculationInfo;
        }

        /// <summary>
        /// Clears the drawing surfaces of all colonies first, so only the colony at Index draws
        /// afterwards.
        /// </summary>
        public void SetColonyScreen(int Index, Graphics nScreen, Graphics nScreenPheromoneTrail)
        {
            for (int i = 0; i < NumberOfColonies; i++)
            {
                mColonies[i].SetScreen(null, null);
            }

            mColonies[Index].SetScreen(nScreen, nScreenPheromoneTrail);
        }

        public void Display()
        {
            for (int i = 0; i < NumberOfColonies; i++)
            {
                mColonies[i].Display();
            }
        }

        public virtual void Test()
        {
            
        }

        public virtual void ResetCalculationsSteps()
        {
            for (int i = 0; i < mNumberOfColonies; i++)
            {
                mColonies[i].ResetCalculationSteps();
            }
        }

        /// <summary>
        /// GetBestPath runs before the exchange so the topology routines see current best and worst
        /// colonies, and again afterwards because the exchange changes colony values; the logged
        /// step reflects the state after the exchange.
        /// </summary>
        public void InformationExchange()
        {
            GetBestPath();

            switch(mTopology)
            {
                case RNetworkTopologies.FullyConnected: InformationExchageFullyConnected(); break;
                case RNetworkTopologies.Hypercube: InformationExchageHypercube(); break;
                case RNetworkTopologies.ParallelIndependentRuns: InformationExchageIndependent(); break;
                case RNetworkTopologies.ReplaceWorst: InformationExchageReplaceWorst(); break;
                case RNetworkTopologies.RingSwich: InformationExchageRingSwitch(); break;
                case RNetworkTopologies.Ring: InformationExchageRing(); break;
            }
            GetBestPath();

            mBestPath = mColonies[mBestColony].BestPath;
            mBestPathValue = mColonies[mBestColony].BestPathValue;

            mCalcutaionSteps.AddStep(mBestColony, mBestPathValue);
        }

        /// <summary>
        /// Every colony receives the cluster's best path and value, so after this call all colonies
        /// report the same best value.
        /// </summary>
        protected void InformationExchageFullyConnected()
        {
            GetBestPath();

            for (int i = 0; i < mNumberOfColonies; i++)
                {
                    mColonies[i].SetBestGraphPath(mBestPath);
                    mColonies[i].BestPathValue = mBestPathValue;
                }
        }

        protected void InformationExchageHypercube()
        {
            GetBestPath();
        }

        protected void InformationExchageIndependent()
        {
            GetBestPath();
        }

        /// <summary>
        /// Only the worst colony found by GetBestPath is overwritten with the cluster's best path
        /// and value.
        /// </summary>
        protected void InformationExchageReplaceWorst()
        {
            GetBestPath();

            mColonies[mWorstColony].SetBestGraphPath(mBestPath);
            mColonies[mWorstColony].BestPathValue = mBestPathValue;
        }

        /// <summary>
        /// Each colony adopts its successor's best if the successor is better; the loop runs in
        /// order, so updates can travel around the ring. Example: values [5, 3, 4] give colony 0
        /// the value 3, colony 1 keeps 3, then colony 2 compares with the updated colony 0 and also
        /// takes 3, ending at [3, 3, 3].
        /// </summary>
        protected void InformationExchageRing()
        {
            GetBestPath();

            for (int a = 0; a < mNumberOfColonies; a++)
            {
                int Next = ((a + 1) % mNumberOfColonies);
                if (mColonies[a].BestPathValue > mColonies[Next].BestPathValue)
                {
                    mColonies[a].SetBestGraphPath(mColonies[Next].BestPath);
                    mColonies[a].BestPathValue = mColonies[Next].BestPathValue;
                }
            }
        }

        protected void InformationExchageRingSwitch()
        {
            GetBestPath();

            double tPathValue;
            RAntAbstractGraphPath tPath;

            int Next;

            // Swapping neighbours in sequence rotates the best paths by one position. Example:
            // colonies holding paths A, B, C become B, A, C after the first swap and B, C, A after
            // the second.
            for (int a = 0; a < mNumberOfColonies - 1; a++)
            {
                Next = ((a+1) % mNumberOfColonies);
                tPath = mColonies[a].BestPath;
                tPathValue = mColonies[a].BestPathValue;

                mColonies[a].SetBestGraphPath(mColonies[Next].BestPath);
                mColonies[a].BestPathValue = mColonies[Next].BestPathValue;

                mColonies[Next].SetBestGraphPath(tPath);
                mColonies[Next].BestPathValue = tPathValue;
            }
        }

        /// <summary>
        /// The next GetBestPath then accepts any colony value as the new best.
        /// </summary>
        public virtual void ResetBestPath()
        {
            mBestPathValue = double.MaxValue;
        }
    }
}
