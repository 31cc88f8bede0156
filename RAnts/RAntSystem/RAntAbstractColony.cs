/*
 * Base colony that runs the ant system. It owns the ants, the shared pheromone graph, the
 * best-so-far and best-of-iteration paths, and a visualiser. SimulateColony calls Iterate
 * MaxIterations times. Each Iterate lets every ant build a full tour, keeps the best results, then
 * applies the pheromone updates chosen by CalculationInfo: per-ant, rank-based, elitist, min-max
 * and correction. Subclasses supply path comparison, the ant type through SetColonySize, and the
 * graph; drawing is serialized on the static ScreenLocker.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using RAntSystem.TSP;
using RAntCommon;

namespace RAntSystem
{
    /// <summary>
    /// abstract of ant colony
    /// </summary>
    internal abstract class RAntAbstractColony
    {
        /// <summary>
        /// Static, so every colony instance draws under the same lock; GetScreen hands it out so
        /// callers can lock it too.
        /// </summary>
        protected static object ScreenLocker = new object();
        public RAntCalculationInfo mCalculationInfo;
        /// <summary>
        /// Static lock taken when Iterate records a new best step in mCalcutaionSteps.
        /// </summary>
        protected static object CalculationsStep = new object();

        protected RAntAbstractCorrectionData mCorrectionData;
        private Graphics mScreen;
        private Graphics mScreenPheromoneTrail;

        public string mName;
        protected RAntAbstractGraphPath mBestPath;
        protected RAntAbstractGraphPath mBestIterationPath;
        protected double mBestIterationPathValue;
        protected double mBestPathValue;
        /// <summary>
        /// Value of mIterationCounterTotal when the current best path was found.
        /// </summary>
        protected int mBestPathIteration;
        protected RAntAbstract[] mAnts;
        protected int mNumberOfAnts;
        protected int mMaxIterations;
        protected RAntAbstractGraph mGraph;

        protected RAntAbstractVisualiseGraph mVisualiser;
        /// <summary>
        /// ResetIterationCounter clears only this counter while mIterationCounterTotal keeps
        /// counting; the TSP colony's correction schedule reads this one.
        /// </summary>
        protected int mIterationCounter;
        protected int mIterationCounterTotal;
        protected double mHeuristicPathValue;

        protected RAntColonyParams mParams;
        protected double mInitPheromone;
        protected double mEvaporationKoef;
        protected RAntAbstractResultCalculation mCalcutaionSteps;

        public DateTime mStartTime;
        public DateTime mEndTime;

        public abstract double ComparePaths(RAntAbstractGraphPath A, RAntAbstractGraphPath B);
        public abstract bool ComparePaths(double ValueA, double ValueB);
        public abstract void GuessQualitySolution();
        public abstract bool GraphConstant();
        public abstract void GlobalUpdateRule();
        public abstract void CorrectConstantGraph();

        public object GetScreen()
        {
            return ScreenLocker;
        }

        [Browsable(true), Category("Calculation Stats")]
        public TimeSpan ExecutionTime
        {
            get { return mEndTime - mStartTime; }
        }

        [Category("Calculation Stats")]
        public double HeuristicPathValue
        {
            get { return mHeuristicPathValue; }
        }

        /// <summary>
        /// How many iterations ant colony will make
        /// </summary>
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

        /// <summary>
        /// Do you want to use multiaplication of pheromone, which is either too high or too low
        /// </summary>
        public bool UsePeheromoneCorrection
        {
            // Forwards to CalculationInfo, so replacing that object also changes this setting.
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
            set
            {
                mName = value;
            }
        }

        [Category("Global Best Solution")]
        public double BestPathValue
        {
            get { return mBestPathValue; }
            set { mBestPathValue = value; }
        }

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

        public virtual void SetGraph(RAntAbstractGraph nGraph)
        {
            // Resets the best value to MaxValue so the first finished tour always counts as a new
            // best.
            mBestIterationPath = new RAntAbstractGraphPath(nGraph.Size);
            CreatePaths(nGraph.Size);
            mBestPathValue = double.MaxValue;
        }

        public virtual void CreatePaths(int Size)
        {
            mBestIterationPath = new RAntAbstractGraphPath(Size);
            mBestPath = new RAntAbstractGraphPath(Size);
        }

        /// <summary>
        /// Only resizes paths and correction coefficients; subclasses copy the graph itself before
        /// calling this.
        /// </summary>
        public virtual void CopyGraph(RAntAbstractGraph nGraph)
        {
            CreatePaths(nGraph.Size);
            mCorrectionData.SetNumberOfCoefficients(nGraph.Size);
            mBestPathValue = double.MaxValue;
        }

        public virtual void CopyVisualisation(RAntAbstractVisualiseGraph nVisualise)
        {
            // Builds a new visualiser as a copy, creates fresh best paths sized to its node count,
            // and resets the best value.
            mVisualiser = new RAntAbstractVisualiseGraph(nVisualise.Size);
            mVisualiser.Copy(nVisualise);
            mBestIterationPath = new RAntAbstractGraphPath(nVisualise.Size);
            mBestPath = new RAntAbstractGraphPath(nVisualise.Size);
            mBestPathValue = double.MaxValue;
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
                // Calls the virtual SetColonySize, so a subclass rebuilds its ant array each time
                // this is set.
                mNumberOfAnts = value;
                SetColonySize(mNumberOfAnts);
            }
        }

        public RAntAbstractColony()
        {
            // In a subclass that creates ants in SetColonySize, those ants receive mParams while
            // it is still null; SetAntParams further down hands them the created object.
            NumberOfAnts = 10;
            mMaxIterations = 300;
            mVisualiser = new RAntAbstractVisualiseGraph(15);
            mVisualiser.InitRandom();
            mCalculationInfo = new RAntCalculationInfo();
            mCorrectionData = new RAntAbstractCorrectionData();
            mParams = new RAntColonyParams();
            BestIterationPathValue = double.MaxValue;
            BestPathValue = double.MaxValue;
            mIterationCounter = 0;

            CalculationInfo.UsePeheromoneCorrection = true;
            SetAntParams();
            mCalculationInfo = new RAntCalculationInfo();
            mScreen = null;
            mCalcutaionSteps = new RAntAbstractResultCalculation();
        }

        public virtual void Initialize1(int GraphSize)
        {
            // Clears both counters; subclasses extend this to build the graph.
            mIterationCounter = 0;
            mIterationCounterTotal = 0;
        }

        public RAntAbstractColony(int nSize)
        {
            mMaxIterations = 300;
            SetColonySize(nSize);
            mVisualiser = new RAntAbstractVisualiseGraph(15);
            mCalculationInfo = new RAntCalculationInfo();
            mVisualiser.InitRandom();
            mParams = new RAntColonyParams();
            mCorrectionData = new RAntAbstractCorrectionData();
            // Must follow the creation of mParams so the ants built by SetColonySize above get a
            // non-null params object.
            SetAntParams();
            CalculationInfo.UsePeheromoneCorrection = true;

            mCalculationInfo = new RAntCalculationInfo();

            mScreen = null;
            mCalcutaionSteps = new RAntAbstractResultCalculation();
        }

        public virtual void SetColonySize(int nSize)
        {
            mNumberOfAnts = nSize;
        }

        public virtual bool UpdateBestPath(RAntAbstractGraphPath Test)
        {
            return false;
        }

        public void Iterate()
        {
            GlobalUpdateRule();
            mIterationCounter++;
            mIterationCounterTotal++;
            // Reset so the first ant of this iteration always becomes the iteration best.
            BestIterationPathValue = double.MaxValue;
            for (int N = 0; N < mNumberOfAnts; N++)
            {
                // Each ant restarts its path and free list, then moves until no free node is left.
                mAnts[N].StartIteration();
                while (mAnts[N].Move())
                {
                };
                // ComparePaths(current, candidate) is true when the candidate should replace the
                // current, which in the TSP colony means strictly shorter. CalculatePathValue also
                // stores the length on the ant's path, where PathFoundUpdateRule below reads it.
                if (ComparePaths(BestIterationPathValue, mAnts[N].CalculatePathValue()))
                {
                    mBestIterationPath.Copy(mAnts[N].GetPath());
                    BestIterationPathValue = mAnts[N].CalculatePathValue();
                }

                // Per-ant deposits happen only when rank-based updating is off and the type is
                // NoElitism or Elitism; StrictElitism leaves deposits to the best-path update
                // below.
                if (!CalculationInfo.mRankBased)
                {
                    if (CalculationInfo.ElitismType == RAntCalculationInfo.RAntElitistType.Elitism ||
                        CalculationInfo.ElitismType == RAntCalculationInfo.RAntElitistType.NoElitism)
                        mAnts[N].PathFoundUpdateRule();
                }
            }

            // A new global best copies the path, records the iteration, resets the correction
            // suspicion, logs the step and recomputes the min-max ceiling.
            if (ComparePaths(BestPathValue, BestIterationPathValue))
            {
                mBestPath.Copy(mBestIterationPath);
                BestPathValue = BestIterationPathValue;
                mBestPathIteration = mIterationCounterTotal;
                mCorrectionData.ResetSuspision();
                lock (CalculationsStep)
                {
                    mCalcutaionSteps.AddStep(mBestPathIteration, mBestPathValue);
                }
                AdjustMinMax(BestPathValue);
            }

            if (CalculationInfo.mRankBased)
            {
                RankAntUpdatePheromone();
            }

            // Elitist reinforcement of the global best path with weight 3 divided by its value; a
            // best of 150 deposits 0.02.
            if (CalculationInfo.ElitismType == RAntCalculationInfo.RAntElitistType.Elitism ||
                CalculationInfo.ElitismType == RAntCalculationInfo.RAntElitistType.StrictElitism)
                mGraph.RefreshTau(
                    mBestPath, 3 / BestPathValue, mParams.EvaporationLocal);

            // Applied after all deposits, so the clamp sees this iteration's final trails.
            if (CalculationInfo.MinMax)
            {
                mGraph.UseMinMax();
            }
            
            // Correction runs only on iterations where the subclass's GraphConstant returns true.
            if (UsePeheromoneCorrection)
            {
                if (GraphConstant())
                    CorrectConstantGraph();
            }
        }

        public virtual void AdjustMinMax(double value)
        {
            // The ceiling is 1/value times (1 - EvaporationGlobal): a best of 100 with
            // EvaporationGlobal 0.1 gives 0.009.
            mGraph.SetTauMax(1 / value * (1 - mParams.EvaporationGlobal));
        }

        public void RankAntUpdatePheromone()
        {
            // Ranks ants by path value, ascending, with an exchange sort that moves the index list
            // in step. The best RankBasedMax ants then deposit 1/length scaled by (RankBasedMax -
            // rank)/RankBasedMax: with RankBasedMax 5, the best ant gets full weight, the second
            // 4/5, and the fifth 1/5. The loop assumes RankBasedMax is not larger than
            // NumberOfAnts.
            int[] list = new int[NumberOfAnts];
            int IndexTemp;
            double[] listFnk = new double[NumberOfAnts];
            double TEMP;
            for (int H = 0; H < NumberOfAnts; H++)
            {
                list[H] = H;
                listFnk[H] = mAnts[H].CalculatePathValue();
            }

            for (int H = 0; H < NumberOfAnts; H++)
            {
                for (int I = H + 1; I < NumberOfAnts; I++)
                {
                    if (listFnk[I] < listFnk[H])
                    {
                        TEMP = listFnk[I];
                        listFnk[I] = listFnk[H];
                        listFnk[H] = TEMP;
                        IndexTemp = list[I];
                        list[I] = list[H];
                        list[H] = IndexTemp;
                    }
                }
            }
            for (int H = 0; H < CalculationInfo.RankBasedMax; H++)
            {
                mGraph.RefreshTau(mAnts[list[H]].GetPath(), 1 / listFnk[H]*((double) (CalculationInfo.RankBasedMax - H) /
                      CalculationInfo.RankBasedMax), mParams.EvaporationLocal);
            }
        }

        public void ShowNodes()
        {
            mVisualiser.Visulalise();
        }

        public void ShowBestPath()
        {
            mVisualiser.ShowPath(mBestPath, Color.Red, 8);
        }

        public void ShowPheromoneTrail()
        {
            mVisualiser.ShowPheromoneTrail(mGraph, Color.Pink);
        }

        public virtual void ShowBestIterationPath()
        {
            mVisualiser.ShowPath(mBestIterationPath, Color.Aqua, 1);
        }

        public void ClearGraphics()
        {
            mVisualiser.ClearGraphics();
        }

        public void SetAntGraphs()
        {
            // Every ant gets the same graph object, so all their pheromone updates act on one
            // trail.
            for (int N = 0; N < mNumberOfAnts; N++)
            {
                mAnts[N].SetGraph(mGraph);
            }
        }

        public void SetAntParams()
        {
            // Every ant receives the same params reference, so later changes to mParams reach them
            // all.
            for (int N = 0; N < mNumberOfAnts; N++)
                mAnts[N].SetParams(mParams);
        }

        public void ResetIterationCounter()
        {
            mIterationCounter = 0;
        }

        public void ResetTotalIterationCounter()
        {
            mIterationCounterTotal = 0;
        }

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

        public void SetGraphics(Graphics nScreen)
        {
            mVisualiser.SetGraphics(nScreen);
        }

        public void SimulateColony()
        {
            // The start time is stamped once and the end time after every iteration, so
            // ExecutionTime grows while the run is in progress.
            mStartTime = DateTime.Now;
            for (int I = 0; I < mMaxIterations; I++)
            {
                Iterate();
                // Drawing happens under ScreenLocker so SetScreen cannot swap the targets
                // mid-draw; a null target is skipped.
                if (CalculationInfo.Visualise)
                {
                    lock (ScreenLocker)
                    {
                        if (mScreen != null)
                            DisplayColony(mScreen);
                        if (mScreenPheromoneTrail != null)
                            DisplayPheromoneTrail(mScreenPheromoneTrail);
                    }
                }
                mEndTime = DateTime.Now;
            }
        }

        public void Display()
        {
            lock (ScreenLocker)
            {
                if (mScreen != null)
                    DisplayColony(mScreen);
                if (mScreenPheromoneTrail != null)
                    DisplayPheromoneTrail(mScreenPheromoneTrail);
            }
        }

        public void DisplayColony(Graphics nScreen)
        {
            // Clears, then draws the best path, the iteration best, the name and the nodes before
            // ShowIteration outputs to the given surface.
            ClearGraphics();
            ShowBestPath();
            ShowBestIterationPath();
            mVisualiser.ShowName(Name);
            ShowNodes();
            mVisualiser.ShowIteration(nScreen);
        }

        public void DisplayPheromoneTrail(Graphics nScreen)
        {
            // Uses the same visualiser as DisplayColony, so it clears whatever the colony view
            // drew before drawing the trail.
            ClearGraphics();
            ShowPheromoneTrail();
            mVisualiser.ShowIteration(nScreen);
        }

        public void SetVisualisationPropertyGrid(ref PropertyGrid propertyGridVisulaization)
        {
            mVisualiser.SetVisualisationPropertyGrid(ref propertyGridVisulaization);
        }

        public void SetScreen(Graphics nScreen, Graphics nScreenPheromoneTrail)
        {
            // Both targets change together under the lock, and the visualiser is resized to the
            // main surface's visible area, truncated to whole pixels.
            lock (ScreenLocker)
            {
                mScreen = nScreen;
                mScreenPheromoneTrail = nScreenPheromoneTrail;
                if (nScreen != null)
                {
                    mVisualiser.SetScreen((int) nScreen.VisibleClipBounds.Width, (int) nScreen.VisibleClipBounds.Height);
                }
            }
        }

        public virtual void SetVisulaisation(RAntAbstractVisualiseGraph nVisual)
        {
            mVisualiser = nVisual;
        }

        public virtual void Test()
        {
        }

        public void SaveToGeneratedFileNameCalulationSteps(string nDirectoryName)
        {
            // Plain concatenation, so the directory must end with a separator: "out/" and the name
            // "Run1" give "out/Run1.txt".
            string FileName = String.Concat(nDirectoryName, Name, ".txt");
            SaveToFileCalulationSteps(FileName);
        }

        /// <summary>
        /// Both overloads delegate to mCalcutaionSteps, which gets an AddStep call for each new
        /// global best in Iterate.
        /// </summary>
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
            mCalcutaionSteps.SaveToFileLastStep(sw);
        }

        public void ResetCalculationSteps()
        {
            mCalcutaionSteps.Reset();
        }
    }
}
