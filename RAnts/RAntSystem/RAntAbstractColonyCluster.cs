/*
 * Runs a group of ant colonies, each on its own thread, and compares or saves their results. A
 * derived class fills mColonies in CreateColonies. Initialize then builds a graph and hands it to
 * every colony through SetGraph. StartColonies launches one thread per colony at the same index in
 * mThreads. GetBestPath scans the colonies for the lowest best-path value. SaveResults writes
 * every colony's results and splits the summary by whether pheromone correction was on.
 * CalculationInfo can be pushed to a subset of colonies chosen by a selection string.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using RAntCommon;

namespace RAntSystem
{
    abstract class RAntAbstractColonyCluster
    {

        protected int mNumberOfColonies;

        protected int mDefaultNumberOfAnts;

        protected int mColony;

        protected RAntAbstractGraph mGraph;

        protected RAntAbstractVisualiseGraph mVisualise;

        protected RAntAbstractColony[] mColonies;

        /// <summary>
        /// Parallel to mColonies: the thread at index i runs mColonies[i].SimulateColony.
        /// </summary>
        protected Thread[] mThreads;

        protected RAntAbstractGraphPath mBestPath;

        protected int mBestColony;

        protected double mBestPathValue;

        protected RNetworkTopologies mTopology;

        private RAntCalculationInfo mCalculationInfo;

        protected string mSelection;

        public string mName;

        /// <summary>
        /// Values start at 1, so an unassigned mTopology holds 0, which matches no named member.
        /// Neither constructor sets it.
        /// </summary>
        public enum RNetworkTopologies
        {
            FullyConnected = 1,
            ReplaceWorst = 2,
            Ring = 3,
            ParallelIndependentRuns = 4
        }

        public abstract void Initialize(int i);

        public RAntCalculationInfo CalculationInfo
        {
            get { return mCalculationInfo; }
            set { mCalculationInfo = value; }
        }

        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        public void SetSelection(string nValue)
        {
            mSelection = nValue;
        }

        /// <summary>
        /// Copies the cluster's CalculationInfo into each colony whose index fits mSelection, which
        /// must match one of these strings exactly. Example: "i%3=1" with 5 colonies updates
        /// colonies 1 and 4. A null or unknown selection updates no colony.
        /// </summary>
        public virtual void SetCalcualtionForSelection()
        {
            for (int i = 0; i < NumberOfColonies; i++)
            {
                if (mSelection == "All")
                {
                    mColonies[i].CalculationInfo.Copy(mCalculationInfo);
                }
                if ((mSelection == "i%2=0") && (i % 2 == 0))
                {
                    mColonies[i].CalculationInfo.Copy(mCalculationInfo);
                }
                if ((mSelection == "i%2=1") && (i % 2 == 1))
                {
                    mColonies[i].CalculationInfo.Copy(mCalculationInfo);
                }

                if ((mSelection == "i%3=0") && (i % 3 == 0))
                {
                    mColonies[i].CalculationInfo.Copy(mCalculationInfo);
                }
                if ((mSelection == "i%3=1") && (i % 3 == 1))
                {
                    mColonies[i].CalculationInfo.Copy(mCalculationInfo);
                }
                if ((mSelection == "i%3=2") && (i % 3 == 2))
                {
                    mColonies[i].CalculationInfo.Copy(mCalculationInfo);
                }

                if ((mSelection == "i%4=0") && (i % 4 == 0))
                {
                    mColonies[i].CalculationInfo.Copy(mCalculationInfo);
                }

                if ((mSelection == "i%4=0") && (i % 4 == 0))
                {
                    mColonies[i].CalculationInfo.Copy(mCalculationInfo);
                }
                if ((mSelection == "i%4=1") && (i % 4 == 1))
                {
                    mColonies[i].CalculationInfo.Copy(mCalculationInfo);
                }
                if ((mSelection == "i%4=2") && (i % 4 == 2))
                {
                    mColonies[i].CalculationInfo.Copy(mCalculationInfo);
                }
                if ((mSelection == "i%4=3") && (i % 4 == 3))
                {
                    mColonies[i].CalculationInfo.Copy(mCalculationInfo);
                }
            }
        }

        public RNetworkTopologies Topology
        {
            get { return mTopology; }
            set { mTopology = value; }
        }

        public int DefaultNumberOfAnts
        {
            get { return mDefaultNumberOfAnts; }
            set { mDefaultNumberOfAnts = value; }
        }

        public int BestColony
        {
            get { return mBestColony; }
        }

        public double BestPathValue
        {
            get { return mBestPathValue; }
        }

        public virtual void SetVisualisation(int ColonyIndex, Graphics nScreen)
        {
            mColonies[ColonyIndex].SetGraphics(nScreen);
        }

        /// <summary>
        /// The base version only sizes mThreads from mNumberOfColonies and ignores nColonySize.
        /// Overrides must call it and then build mColonies.
        /// </summary>
        public virtual void CreateColonies(int nColonySize)
        {
            mThreads = new Thread[mNumberOfColonies];
        }

        /// <summary>
        /// Every colony gets the graph, then has its total iteration counter reset and makes its
        /// first quality guess. mColonies must already exist.
        /// </summary>
        public virtual void SetGraph(RAntAbstractGraph nGraph)
        {
            for (int i = 0; i < mNumberOfColonies; i++)
            {
                mColonies[i].CopyGraph(nGraph); //klonira bez dodeljivanja
                mColonies[i].ResetTotalIterationCounter();
                mColonies[i].GuessQualitySolution();
            }
        }

        /// <summary>
        /// The same nVisual instance is passed to every colony.
        /// </summary>
        public virtual void SetVisulaisation(RAntAbstractVisualiseGraph nVisual)
        {
            for (int i = 0; i < mNumberOfColonies; i++)
            {
                mColonies[i].SetVisualisation(nVisual); //dodeljuje se
            }
        }

        /// <summary>
        /// Sets defaults only and creates no colonies. Derived constructors call CreateColonies.
        /// </summary>
        public RAntAbstractColonyCluster()
        {
            mNumberOfColonies = 5;
            mDefaultNumberOfAnts = 10;
            mCalculationInfo = new RAntCalculationInfo();
            Name = "Test";
        }

        /// <summary>
        /// StopColony returns early when mThreads is null, so a cluster whose colonies never ran
        /// can be finalized.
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
        }

        /// <summary>
        /// Returns false when no thread array exists or the colony's thread was never created.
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
            // Assigning the count calls the virtual CreateColonies, which replaces mThreads and,
            // in the TSP override, every colony. A graph and visualisation must then be set again.
            set
            {
                mNumberOfColonies = value;
                CreateColonies(14);
            }
        }

        /// <summary>
        /// Requires CreateColonies to have run so that mThreads and mColonies exist. The best value
        /// is reset here so that GetBestPath compares only this run's results. The constructors
        /// leave it at 0, which no positive path would beat.
        /// </summary>
        public void StartColonies()
        {

            mBestPathValue = double.MaxValue;

            for (int i = 0; i < NumberOfColonies; i++)
            {
                //restartuj broj iteracija
                mColonies[i].ResetIterationCounter();

                mThreads[i] = new Thread(mColonies[i].SimulateColony);
                mThreads[i].Start();
            }
        }

        /// <summary>
        /// Alive threads are resumed. A finished thread is replaced by a new one on the same
        /// colony, after its iteration counter is reset. Every mThreads entry must be non-null, so
        /// StartColonies has to run first.
        /// </summary>
        public void ResumeColonies()
        {
            for (int i = 0; i < NumberOfColonies; i++)
            {
                if (mThreads[i].IsAlive)
                    mThreads[i].Resume();
                else
                {
                    mColonies[i].ResetIterationCounter();
                    mThreads[i].Abort();
                    mThreads[i] = new Thread(mColonies[i].SimulateColony);
                    mThreads[i].Start();
                }
            }
        }

        public void StopColonies()
        {
            for (int i = 0; i < NumberOfColonies; i++)
            {
                StopColony(i);
            }
        }

        /// <summary>
        /// A missing array or thread is skipped. An Abort is not repeated once one has been
        /// requested.
        /// </summary>
        public void StopColony(int index)
        {
            if (mThreads == null) return;
            if (mThreads[index] == null) return;
            if (mThreads[index].ThreadState != System.Threading.ThreadState.AbortRequested && mThreads[index].ThreadState != System.Threading.ThreadState.AbortRequested)
                mThreads[index].Abort();
        }
        
        public void ResumeColony(int index)
        {
            if (mThreads[index].IsAlive)
                mThreads[index].Resume();
        }

        /// <summary>
        /// Works only on a Thread object that has never run, because .NET cannot start a finished
        /// thread again.
        /// </summary>
        public void StartColony(int index)
        {
            if (!mThreads[index].IsAlive)
                mThreads[index].Start();
        }
        
        /// <summary>
        /// A strict comparison keeps the earlier colony on ties. Example: values 12, 9 and 9 give
        /// BestColony 1 with value 9. The result depends on when StartColonies last reset
        /// mBestPathValue.
        /// </summary>
        public void GetBestPath()
        {
            for (int i = 0; i < mNumberOfColonies; i++)
            {
                if (BestPathValue > mColonies[i].BestPathValue)
                {
                    mBestPathValue = mColonies[i].BestPathValue;
                    mBestColony = i;
                }
            }
        }

        public RAntAbstractColony GetColony(int Index)
        {
            return mColonies[Index];
        }

        /// <summary>
        /// Builds the path nBaseDirectoryName\Name\ with a hard-coded backslash. CreateDirectory
        /// does nothing if the folder already exists. The summary goes to rezultati.txt, and each
        /// colony's step file uses the prefix DirectoryName + "Test".
        /// </summary>
        public void SaveResults(string nBaseDirectoryName) 
        {
            string DirectoryName;

            //kolonija u ovoj instanci
            DirectoryName = nBaseDirectoryName +"\\" + Name + "\\";
            Directory.CreateDirectory(DirectoryName);
            
            string FileName = DirectoryName + "rezultati.txt";
            using (StreamWriter sw = new StreamWriter(FileName))
            {
                SaveResults(sw);
            }

            FileName = DirectoryName + "Test";
            SaveCalculationsSteps(FileName);
        }

        public void SaveCalculationsSteps(string nDirectoryName)
        {
            for (int i = 0; i < mNumberOfColonies; i++)
            {
                mColonies[i].SaveToGeneratedFileNameCalulationSteps(nDirectoryName);
            }
        }

        public void SaveCalculationsSteps(StreamWriter sw)
        { 
        
        }

        /// <summary>
        /// Colonies are split by UsePeheromoneCorrection. Each group tracks its lowest best value,
        /// breaks ties by the earlier best iteration, and averages its values. Example: correction
        /// colonies with 10 at iteration 50, 10 at iteration 30 and 12 give Best 10 at iteration 30
        /// and Average 32/3 ≈ 10.67. An empty group reports Average 0, Best double.MaxValue, and
        /// Index and Iteration -1.
        /// </summary>
        public void SaveResults(StreamWriter sw)
        {
            double AverageBestPathSum = 0.0;
            double BestPathCounterCorrection = 0;
            int BestPathCounterNoCorrection = 0;
            double AverageBestPathSumNoCorrection = 0.0;
            double BestPathSumCorrection = double.MaxValue;
            int BestPathSumCorrectionIterration = -1;
            int BestPathSumCorrectionBestColony = -1;

            double BestPathSumCorrectionNoCorrection = double.MaxValue;
            int BestPathSumCorrectionIterrationNoCorrection = -1;
            int BestPathSumCorrectionBestColonyNoCorrection = -1;

            mVisualise.SaveInfo(sw);

            for (int i = 0; i < mNumberOfColonies; i++)
            {
                sw.Write("Name:" + mColonies[i].Name);
                sw.Write("   Corection:" + mColonies[i].UsePeheromoneCorrection);
                sw.Write("   MinMax:" + mColonies[i].CalculationInfo.MinMax);
                sw.WriteLine("   Rank:" + mColonies[i].CalculationInfo.RankBased);
                sw.WriteLine(mColonies[i].BestPathValue);               
                sw.WriteLine(mColonies[i].BestPathIteration);

                if (mColonies[i].UsePeheromoneCorrection)
                {

                    if (BestPathSumCorrection > mColonies[i].BestPathValue)
                    {
                        BestPathSumCorrection = mColonies[i].BestPathValue;
                        BestPathSumCorrectionBestColony = i;
                        BestPathSumCorrectionIterration = mColonies[i].BestPathIteration;
                    }
                    else if (BestPathSumCorrection == mColonies[i].BestPathValue)
                    {
                        if(BestPathSumCorrectionIterration > mColonies[i].BestPathIteration)
                        {
                            BestPathSumCorrectionIterration = mColonies[i].BestPathIteration;
                            BestPathSumCorrectionBestColony = i;
                        }
                    }
        
                    AverageBestPathSum += mColonies[i].BestPathValue;
                    BestPathCounterCorrection++;
                }
                else
                {
                    if (BestPathSumCorrectionNoCorrection > mColonies[i].BestPathValue)
                    {
                        BestPathSumCorrectionNoCorrection = mColonies[i].BestPathValue;
                        BestPathSumCorrectionIterrationNoCorrection = mColonies[i].BestPathIteration;
                        BestPathSumCorrectionBestColonyNoCorrection = i;
                    }
                    else if (BestPathSumCorrectionNoCorrection == mColonies[i].BestPathValue)
                    {
                        if (BestPathSumCorrectionIterrationNoCorrection > mColonies[i].BestPathIteration)
                        {
                            BestPathSumCorrectionIterrationNoCorrection = mColonies[i].BestPathIteration;
                            BestPathSumCorrectionBestColonyNoCorrection = i;
                        }
                    }
                    AverageBestPathSumNoCorrection += mColonies[i].BestPathValue;
                    BestPathCounterNoCorrection++;
                
                }
            }

            // The guards skip the division for a group with no colonies, so its average stays 0
            // instead of NaN.
            if (BestPathCounterCorrection != 0)
                AverageBestPathSum /= BestPathCounterCorrection;

            if (BestPathCounterNoCorrection != 0)
                AverageBestPathSumNoCorrection /= BestPathCounterNoCorrection;

            sw.WriteLine("correction Average: " + AverageBestPathSum);
            sw.WriteLine("correction Best: " + BestPathSumCorrection + "  Index:" + BestPathSumCorrectionBestColony + "  Iteration:" + BestPathSumCorrectionIterration);
            sw.WriteLine("nocorrection Average: " + AverageBestPathSumNoCorrection);
            sw.WriteLine("nocorrection Best: " + BestPathSumCorrectionNoCorrection + "  Index:" + BestPathSumCorrectionBestColonyNoCorrection + "  Iteration:" + BestPathSumCorrectionIterrationNoCorrection);
        }

        /// <summary>
        /// Compares against Running exactly, so a thread that is sleeping, waiting or suspended
        /// reports false.
        /// </summary>
        public bool IsColonyThreadRunning(int Index)
        {
            if (mThreads[Index] != null)
                return mThreads[Index].ThreadState == ThreadState.Running;
            else
                return false;
        }

        public virtual void SetPropertyGrid(ref PropertyGrid outputPropertyGrid)
        {
            outputPropertyGrid.SelectedObject = this;      
        }

        /// <summary>
        /// Binds the four grids to one colony: the colony itself, its Params, its visualisation
        /// settings and its CalculationInfo.
        /// </summary>
        public void SetPropertyGrid(int Index, ref PropertyGrid propertyGridColony, ref PropertyGrid propertyGridParams, ref PropertyGrid propertyGridVisulaization, ref PropertyGrid propertyGridCalculationInfo)
        {
            propertyGridColony.SelectedObject = mColonies[Index];
            propertyGridParams.SelectedObject = mColonies[Index].Params;
            mColonies[Index].SetVisualisationPropertyGrid(ref propertyGridVisulaization);
            propertyGridCalculationInfo.SelectedObject = mColonies[Index].CalculationInfo;
        }

        /// <summary>
        /// Every colony's screens are cleared first, so only colony Index is given a screen
        /// afterward.
        /// </summary>
        public void SetColonyScreen(int Index,Graphics nScreen, Graphics nScreenPheromoneTrail)
        {
            for (int i = 0; i < NumberOfColonies; i++)
            {
                mColonies[i].SetScreen(null,null);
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

        virtual public void Test()
        {
        }

        virtual public void ResetCalculationsSteps()
        {
            for (int i = 0; i < mNumberOfColonies; i++)
            {
                mColonies[i].ResetCalculationSteps();
           }

        }

    }
}
