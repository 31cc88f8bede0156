/*
 * Runs ant colony optimisation over one graph and keeps its statistics and drawing. SimulateColony
 * calls Iterate mMaxIterations times. Each Iterate applies the subclass's global update and lets
 * every ant walk until it reports no more moves. It then keeps the iteration's and the run's best
 * paths as judged by ComparePaths and applies the steps chosen in mCalculationInfo. Every new
 * global best is logged in mCalcutaionSteps for saving to text. Subclasses supply mAnts, mGraph
 * and the abstract rules; mAnts must hold mNumberOfAnts ants before SetAntParams, SetAntGraphs or
 * Iterate run.
 */
using System;
using System.Drawing;
using System.IO;
using System.ComponentModel;

namespace RAntsPluginInterface.RAntSystem
{
    public abstract class RAntAbstractColony
    {
        //scrren locker 
        protected static Object ScreenLocker= new Object();
        /// <summary>
        /// Static, so every colony instance shares it; it serialises appends to mCalcutaionSteps.
        /// </summary>
        protected static Object CalculationsStep = new Object();
        
        /// <summary>
        /// Flags read by Iterate to choose which pheromone steps run after the ants walk.
        /// </summary>
        public RAntCalculationInfo mCalculationInfo;
        /// <summary>
        /// Suspicion data that is reset on every new global best and sized to the node count by
        /// CopyGraph, CopyVisualisation and SetVisualiser.
        /// </summary>
        protected RAntAbstractCorrectionData mCorrectionData;
        /// <summary>
        /// Drawing targets, read and written only under ScreenLocker; when a target is null, the
        /// matching drawing is skipped.
        /// </summary>
        private Graphics mScreen;
        private Graphics mScreenPheromoneTrail;
        
        
        public string mName;
        /// <summary>
        /// Best path of the whole run, with its value in mBestPathValue; mBestIterationPath holds
        /// the best of the current Iterate only.
        /// </summary>
        protected RAntAbstractGraphPath mBestPath;
        protected RAntAbstractGraphPath mBestIterationPath;
        
        protected double mBestIterationPathValue;
        protected double mBestPathValue;
        /// <summary>
        /// Value of mIterationCounterTotal at the iteration that produced the current global best.
        /// </summary>
        protected int mBestPathIteration;

        protected RAntAbstract[] mAnts;
        protected int mNumberOfAnts;
        protected int mMaxIterations;

        protected RAntAbstractGraph mGraph;
        protected RAntAbstractVisualiseGraph mVisualiser;

        /// <summary>
        /// ResetIterationCounter clears only mIterationCounter, while ResetTotalIterationCounter
        /// and Initialize1 clear mIterationCounterTotal, the counter stamped onto each best-path
        /// record.
        /// </summary>
        protected int mIterationCounter;
        protected int mIterationCounterTotal;

        protected double mHeuristicPathValue;

        protected RAntColonyParams mParams;

        protected double mInitPheromone;
        protected double mEvaporationKoef;
        /// <summary>
        /// Log of (iteration, value) pairs, with one pair added each time the global best improves.
        /// </summary>
        protected RAntAbstractResultCalculation mCalcutaionSteps;

        /// <summary>
        /// Set at the start of SimulateColony. mEndTime is refreshed after every iteration, so
        /// ExecutionTime reports the time elapsed so far while a run is in progress.
        /// </summary>
        public DateTime mStartTime;
        public DateTime mEndTime;











        public abstract double ComparePaths(RAntAbstractGraphPath A, RAntAbstractGraphPath B);
        /// <summary>
        /// Returns true when ValueB should replace ValueA as the better value; Iterate always
        /// passes the current best first.
        /// </summary>
        public abstract bool ComparePaths(double ValueA, double ValueB);
        public abstract void GuessQualitySolution();
        public abstract bool GraphConstant();

        public object GetScreen()
        {
            // Hands out the static lock object, so outside code can hold the same monitor the
            // drawing code uses.
            return RAntAbstractColony.ScreenLocker;
        }
        #region properties

    
        public RAntAbstractGraphPath BestPath
        {
            get { return  mBestPath;}
        }

        /// <summary>
        /// Browsable and Category attributes only affect how the property appears in a
        /// PropertyGrid.
        /// </summary>
        [Browsable(true)]
        [Category("Calculation Stats")]
        public TimeSpan ExecutionTime
        {
            get
            {
                return mEndTime - mStartTime;
            }

        }

        [Category("Calculation Stats")]
        public double HeuristicPathValue
        {
            get { return mHeuristicPathValue; }
        }


        public int MaxIterations
        {
            get { return mMaxIterations; }
            set { mMaxIterations = value; }
        }

        [Browsable(false)]
        public RAntCalculationInfo CalculationInfo
        {
            get { return mCalculationInfo; }
            set { mCalculationInfo = value; }
        }

        [Browsable(false)]
        public RAntColonyParams Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        [Category("Iterations")]
        public int IterationCounterTotal
        {
            get { return mIterationCounterTotal; }
        }

        [Category("Iterations")]
        public int IterationCounter
        {
            get { return mIterationCounter; }
            set { mIterationCounter = value; }
        }

        public bool UsePeheromoneCorrection
        {
            // The flag is stored in CalculationInfo, so assigning a new CalculationInfo also
            // changes it.
            get { return CalculationInfo.UsePeheromoneCorrection; }
            set { CalculationInfo.UsePeheromoneCorrection = value; }
        }

        [Category("Global Best Solution")]
        public int BestPathIteration
        {
            get { return mBestPathIteration; }
        }
        [Category("Calculation Stats")]
        public double BestIterationPathValue
        {
            get { return mBestIterationPathValue; }
            set { mBestIterationPathValue = value; }
        }

        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        [Category("Global Best Solution")]
        public double BestPathValue
        {
            get { return mBestPathValue; }
            set { mBestPathValue = value; }
        }

        //pheromone initial setings
        [Category("Calcutaion Specification")]
        public double InitPheromone
        {
            get { return mInitPheromone; }
            set { mInitPheromone = value; }
        }

        [Category("Calcutaion Specification")]
        public double EvaporationKoef
        {
            get { return mEvaporationKoef; }
            set { mEvaporationKoef = value; }
        }

        #endregion

        //graph,ants,Visualise
        public virtual void SetGraph(RAntAbstractGraph nGraph)
        {
            mBestIterationPath = new RAntAbstractGraphPath(nGraph.Size);
            CreatePaths(nGraph.Size);
            // Paths are sized to the graph's node count, and the best value is reset to
            // Double.MaxValue, the same start value the parameterless constructor uses.
            mBestPathValue = Double.MaxValue;
        }
        public virtual void CreatePaths(int Size)
        {
            mBestIterationPath = new RAntAbstractGraphPath(Size);
            mBestPath = new RAntAbstractGraphPath(Size);
        }

        public virtual void CopyGraph(RAntAbstractGraph nGraph)
        {
            
            CreatePaths(nGraph.Size);
            // Unlike SetGraph, this also resizes the correction data to the node count.
            mCorrectionData.SetNumberOfCoefficients(nGraph.Size);
            mBestPathValue = Double.MaxValue;
        }



        public virtual void CopyVisualisation(RAntAbstractVisualiseGraph nVisualise)
        {
            // Builds a private copy of the given visualisation, whereas SetVisualiser stores the
            // caller's instance itself.
            mVisualiser = new RAntAbstractVisualiseGraph( nVisualise.Size);
            mVisualiser.Copy(nVisualise);
            mBestIterationPath = new RAntAbstractGraphPath(nVisualise.Size);
            mBestPath = new RAntAbstractGraphPath(nVisualise.Size);
            mBestPathValue = Double.MaxValue;
            mCorrectionData.SetNumberOfCoefficients(nVisualise.Size);
        }


        public void SetVisualiser(RAntAbstractVisualiseGraph nVisualiser)
        {
            mVisualiser = nVisualiser;
            mCorrectionData.SetNumberOfCoefficients(nVisualiser.Size);
        }
        
        [Category("Calcutaion Specification")]
        public int NumberOfAnts
        {
            get { return mNumberOfAnts; }
            set 
            { 
                // Routes through the virtual SetColonySize, so a subclass override can allocate
                // its ants whenever the count changes, including from the constructor.
                mNumberOfAnts = value;
                SetColonySize(mNumberOfAnts);
            }
        }
        
        public RAntAbstractColony()
        {
            // NumberOfAnts is set first, so an overriding SetColonySize runs before the
            // visualiser, params and correction data exist. Defaults are 10 ants, 1500 iterations
            // and a 15-node random layout.
            NumberOfAnts = 10;
            mMaxIterations = 1500;
            mVisualiser = new RAntAbstractVisualiseGraph(15);
            mVisualiser.InitRandom();
            mCalculationInfo = new RAntCalculationInfo();
            mCorrectionData = new RAntAbstractCorrectionData();

            mParams = new RAntColonyParams();

            BestIterationPathValue = Double.MaxValue;
            BestPathValue = Double.MaxValue;
            mIterationCounter = 0;

            CalculationInfo.UsePeheromoneCorrection = true;
            SetAntParams();
            mCalculationInfo = new RAntCalculationInfo();
            mScreen = null;
            mCalcutaionSteps = new RAntAbstractResultCalculation();
        }

        public virtual void Initialize1(int GraphSize)
        {
           mIterationCounter = 0;
           mIterationCounterTotal = 0;
        }
        public RAntAbstractColony(int nSize)
        {
            mMaxIterations = 1500;
            // The count comes from nSize and goes to SetColonySize directly instead of through the
            // NumberOfAnts setter.
            SetColonySize(nSize);
            mVisualiser = new RAntAbstractVisualiseGraph(15);
            mCalculationInfo = new RAntCalculationInfo();
            mVisualiser.InitRandom();
            mParams = new RAntColonyParams();
            mCorrectionData = new RAntAbstractCorrectionData();
            SetAntParams();

            CalculationInfo.UsePeheromoneCorrection = true;
            mCalculationInfo = new RAntCalculationInfo();
            mScreen = null;
            mCalcutaionSteps = new RAntAbstractResultCalculation();
            
        }

        public virtual void SetToBestPath(RAntAbstractGraphPath N)
        { 
        
        }
        /// <summary>
        /// set the number of ants;
        /// </summary>
        /// <param name="nSize"></param>
        public virtual void SetColonySize(int nSize)
        {
            mNumberOfAnts = nSize;
        }

        /// <summary>
        /// global and local update rules 
        /// </summary>
        /// <returns></returns>
        public virtual bool UpdateBestPath(RAntAbstractGraphPath Test)
        {
            // The base version never reports an update.
            return false;
        }

        public void Iterate()
        {
            // The global update runs before this iteration's ants walk, so it works on the
            // pheromone and best paths left by the previous iteration.
            GlobalUpdateRule();
            mIterationCounter++;
            mIterationCounterTotal++;
            // Reset so that the first ant's value is compared against Double.MaxValue.
            BestIterationPathValue = Double.MaxValue;
            for (int i = 0; i < mNumberOfAnts; i++)
            {
                // StartIteration prepares the ant. The empty do-while then calls Move, which both
                // advances the ant and reports whether it can go on, at least once and until it
                // returns false.
                mAnts[i].StartIteration();
                //check local update rule
                do
                {
                }
                while (mAnts[i].Move());
                // When ComparePaths prefers this ant's value, its path and value are copied into
                // mBestIterationPath.
                if (ComparePaths(BestIterationPathValue, mAnts[i].CalculatePathValue()))
            {
                mBestIterationPath.Copy(mAnts[i].GetPath());
                BestIterationPathValue = mAnts[i].CalculatePathValue();

            }
                // Each ant deposits its own pheromone only outside rank-based mode and only under
                // Elitism or NoElitism; with StrictElitism, only the global best path is
                // reinforced below.
                if(mCalculationInfo.mRankBased==false)
                { 
                    if((mCalculationInfo.ElitismType == RAntCalculationInfo.RAntElitistType.Elitism) || 
                        (mCalculationInfo.ElitismType == RAntCalculationInfo.RAntElitistType.NoElitism))
                    mAnts[i].PathFoundUpdateRule();
                }

            }
            //best ant for now
            if (ComparePaths(BestPathValue, BestIterationPathValue))
            {
                // New global best: record its path, value and total iteration, clear suspicion,
                // log the step under the shared lock and recompute the pheromone ceiling.
                mBestPath.Copy(mBestIterationPath);
                BestPathValue = BestIterationPathValue;
                mBestPathIteration = mIterationCounterTotal;
                mCorrectionData.ResetSuspision();
                lock (RAntAbstractColony.CalculationsStep)
                    mCalcutaionSteps.AddStep(mBestPathIteration, mBestPathValue);
                AdjustMinMax(BestPathValue);
            }
            if (mCalculationInfo.mRankBased == true)
            {
                RankAntUpdatePheromone();
            }

            // Elitist reinforcement of the global best with amount 3.0 / BestPathValue, for
            // example 0.01 for a best value of 300.
            if ((mCalculationInfo.ElitismType == RAntCalculationInfo.RAntElitistType.Elitism) || 
                (mCalculationInfo.ElitismType == RAntCalculationInfo.RAntElitistType.StrictElitism))
                mGraph.RefreshTau(mBestPath, 3.0 / BestPathValue, mParams.EvaporationLocal);
            if(mCalculationInfo.MinMax==true)
            { 
                // Min-max bounding runs after all of this iteration's deposits, using the ceiling
                // last set by AdjustMinMax.
                mGraph.UseMinMax();
            }
            // Correction runs only when it is enabled and the subclass reports a constant graph.
            if (UsePeheromoneCorrection == true)
            {
                if (GraphConstant() == true)
                    CorrectConstantGraph();
            }
        }
        public abstract void CorrectConstantGraph();
        public virtual void AdjustMinMax(double value)
        {
            
                // The ceiling is (1 / value) * (1 - EvaporationGlobal); a value of 200 with
                // EvaporationGlobal 0.1 gives 0.0045.
                mGraph.SetTauMax((1.0/value) * (1.0 -mParams.EvaporationGlobal));
        }
        public abstract void GlobalUpdateRule();
        
        public void RankAntUpdatePheromone()
        {
            // indx keeps the ant number for each value, so the two arrays can be sorted together.
            int[] indx = new int[NumberOfAnts];
            int Index;
            double[] Values = new double[NumberOfAnts];
            double Temp;

            for (int i = 0; i < NumberOfAnts; i++)
            {
                indx[i] = i;
                Values[i] = mAnts[i].CalculatePathValue();
            }

            // An exchange sort that leaves Values in ascending order with indx permuted alongside:
            // [5,3,4] becomes [3,4,5] with indx [1,2,0].
            for (int j = 0; j < NumberOfAnts; j++)
                for (int i = 0; i < NumberOfAnts; i++)
                {
                    if (Values[i] > Values[j])
                    {
                        Temp = Values[i];
                        Values[i] = Values[j];
                        Values[j] = Temp;
                        Index = indx[i];
                        indx[i] = indx[j];
                        indx[j] = Index;
                    }
                }
            // Triangular number of RankBasedMax, so the rank weights (RankBasedMax - i) / Max add
            // up to 1; for 5 they run from 5/15 down to 1/15. The integer product is always even,
            // so the division is exact.
            double Max = (CalculationInfo.RankBasedMax * (CalculationInfo.RankBasedMax + 1)) / 2;
            for (int i = 0; i < CalculationInfo.RankBasedMax; i++)
            {
                // The RankBasedMax lowest-valued ants each deposit 1/value times their weight.
                // This reads indx up to RankBasedMax - 1, so RankBasedMax must not exceed
                // NumberOfAnts.
                mGraph.RefreshTau(mAnts[indx[i]].GetPath(), (1.0 / Values[i])* ((CalculationInfo.RankBasedMax - i)/Max), mParams.EvaporationLocal);
            }
        }
        /// <summary>
        /// show the vertex
        /// </summary>
        public void ShowNodes()
        {
            mVisualiser.Visulalise();
        }
        /// <summary>
        /// draws best path
        /// </summary>
        public void ShowBestPath()
        {
            
            // The global best is drawn in red with 8; the iteration best uses aqua with 1.
            mVisualiser.ShowPath(mBestPath,Color.Red,8);
        }
        public void ShowPheromoneTrail()
        {

            mVisualiser.ShowPheromoneTrail(mGraph,Color.Pink);
        }

        /// <summary>
        /// draw bestCurrentItertion best path drawing
        /// </summary>
        public virtual void ShowBestIterationPath()
        {
            mVisualiser.ShowPath(mBestIterationPath, Color.Aqua, 1);
        }
        /// <summary>
        /// clears the graphics
        /// </summary>
        public void ClearGraphics()
        {
            mVisualiser.ClearGraphics();
        }
        /// <summary>
        /// sets the same graph to all the ants
        /// </summary>
        public void SetAntGraphs()
        {
            for (int i = 0; i < mNumberOfAnts; i++)
            {
                // Every ant receives the same mGraph reference.
                mAnts[i].SetGraph(mGraph);
            }
        }
        /// <summary>
        /// set params to all ants
        /// </summary>
        public void SetAntParams()
        {
            for (int i = 0; i < mNumberOfAnts; i++)
                mAnts[i].SetParams(mParams);

        }
        /// <summary>
        /// reset iteration counter
        /// </summary>
        public void ResetIterationCounter()
        {
            mIterationCounter = 0;
        }
        /// <summary>
        /// reset final iteration counter - need to check if better solution has been already found
        /// </summary>
        public void ResetTotalIterationCounter()
        {
            mIterationCounterTotal = 0;
        }
        /// <summary>
        /// set screen size form graphics to draw 
        /// </summary>
        /// <param name="nScreenX"></param>
        /// <param name="nScreenY"></param>
        public virtual void SetVisualisation(int nScreenX, int nScreenY)
        {
            mVisualiser.SetScreen(nScreenX, nScreenY);
        }
        public virtual void SetVisualisation(RAntAbstractVisualiseGraph nVisualise)
        { 
        }
        public RAntAbstractVisualiseGraph GetVisualisation()
        {
            return mVisualiser;
        }


        /// <summary>
        /// set the draing device to draw on it
        /// </summary>
        /// <param name="nScreen"></param>
        public void SetGraphics(Graphics nScreen)
        {
            mVisualiser.SetGraphics(nScreen);
        }

        /// <summary>
        /// iterate for number of iteration;
        /// </summary>
        public void SimulateColony()
        {
            // Runs exactly mMaxIterations iterations with no early stop; drawing happens only when
            // Visualise is set and only under ScreenLocker.
            mStartTime = DateTime.Now;
            for (int i = 0; i < mMaxIterations; i++)
            {
                Iterate();
                if (CalculationInfo.Visualise == true)
                {
                    lock(RAntAbstractColony.ScreenLocker)
                    {
                        if(mScreen!=null)
                            DisplayColony(mScreen);
                        if (mScreenPheromoneTrail != null)
                            DisplayPheromoneTrail(mScreenPheromoneTrail);
                    }
                }
                mEndTime = DateTime.Now;
            }

        }

        /// <summary>
        /// displays if visualisation is on
        /// </summary>
        public void Display()
        {
            // Same drawing as inside SimulateColony, for callers outside the loop; each null
            // target is skipped.
            lock (RAntAbstractColony.ScreenLocker)
            {
             if (mScreen != null)
                DisplayColony(mScreen);
                if (mScreenPheromoneTrail != null)
                    DisplayPheromoneTrail(mScreenPheromoneTrail);
            }
           
        }
        /// <summary>
        /// displays ants and moves on graphics
        /// </summary>
        public void DisplayColony(Graphics nScreen)
        {
            // Clears, then draws both paths, the colony name and the nodes before ShowIteration
            // receives the target Graphics.
            ClearGraphics();
            ShowBestPath();
            ShowBestIterationPath();
            mVisualiser.ShowName(Name);
            ShowNodes();
            mVisualiser.ShowIteration(nScreen);
        }
        public void DisplayPheromoneTrail(Graphics nScreen)
        {
            ClearGraphics();
            ShowPheromoneTrail();
            mVisualiser.ShowIteration(nScreen);
        }
        /// <summary>
        /// sets the property grid of visualisation to display on this path grid visualisation
        /// </summary>
        /// <param name="propertyGridVisulaization"></param>
        public void SetVisualisationPropertyGrid(ref System.Windows.Forms.PropertyGrid propertyGridVisulaization)
        {
            mVisualiser.SetVisualisationPropertyGrid(ref propertyGridVisulaization);
        }
        /// <summary>
        /// wrapper for Multithreadng Graphics requirements
        /// </summary>
        /// <param name="nScreen"></param>
        public void SetScreen(Graphics nScreen,Graphics nScreenPheromoneTrail)
        {
            // Both targets are swapped under the lock, so a drawing pass never sees one old and
            // one new target. The visualiser is resized to the visible area of the main target.
            lock(RAntAbstractColony.ScreenLocker)
            {
            mScreen = nScreen;
             mScreenPheromoneTrail  =nScreenPheromoneTrail;
            if (nScreen != null)
            {
                mVisualiser.SetScreen((int)nScreen.VisibleClipBounds.Width, (int)nScreen.VisibleClipBounds.Height);
            }
            }

        }
        public virtual void SetVisulaisation(RAntAbstractVisualiseGraph nVisual)
        {
            this.mVisualiser = nVisual;
        }

        public virtual void Test()
        {
        }



        public void SaveToGeneratedFileNameCalulationSteps(string nDirectoryName)
        {
            // Directory and name are joined with no separator, so nDirectoryName must already end
            // with a path separator.
            string FileName = nDirectoryName + Name + ".txt";
            SaveToFileCalulationSteps(FileName);
 
        }
        public void SaveToFileCalulationSteps(string FileName)
        {
            mCalcutaionSteps.SaveToFile(FileName);
        }
        public void SaveToFileCalulationSteps(StreamWriter sw)
        {
            mCalcutaionSteps.SaveToFile(sw);
        
        }
        public void SaveToFileLastStep(StreamWriter sw)
        {
            // Writes only the most recent improvement.
            mCalcutaionSteps.SaveToFileLastStep(sw);

        }
        public void ResetCalculationSteps()
        {
            mCalcutaionSteps.Reset();
        }
        public virtual void SetBestGraphPath(RAntAbstractGraphPath nBestPath)
        {
            // Copies the path into the existing mBestPath; mBestPathValue is left unchanged.
            mBestPath.Copy(nBestPath);
        }

    }

}
