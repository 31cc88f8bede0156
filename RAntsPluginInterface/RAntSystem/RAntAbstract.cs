/*
 * Base for one ant that builds a path over graph nodes. Start puts the first node on the path.
 * Each Move then picks a next node, applies the subclass's local update, refreshes data and asks
 * MoreMoves whether to continue. Candidates come from the first mNumberOfFreeNodes entries of
 * mFreeGraphNodes, which subclasses set up with InitNodes, shrink with FillFreeNode and score in
 * CalculatePosibilities. SetParams and a graph must be set before moving, since choosing a step
 * reads mParams and mGraph.
 */
using System;

namespace RAntsPluginInterface.RAntSystem
{
    /// <summary>
    /// enables user to create his vesion of ant giving the posibily to override the movement decision function
    /// </summary>
    public abstract class RAntAbstract
    {
        protected int[] mFreeGraphNodes;
        protected double[] mFreeGraphNodesPosibility;
        protected int mNumberOfFreeNodes;
        protected int BestIndex;
        protected RAntAbstractGraphPath mPath;
        private Random mRand = new Random();

        //abstract functions to implement
        public abstract void CalculatePosibilities(int TestIndex);

        public abstract int LocalUpdateRule();

        public abstract int PathFoundUpdateRule();

        public abstract bool MoreMoves();

        protected RAntAbstractGraph mGraph;
        protected RAntColonyParams mParams;

        //user to set the GraphPath
        public virtual void ResetPath()
        {
            mPath.Reset();
        }

        public void AddPathPoint(int NewPoint)
        {
            mPath.AddPoint(NewPoint);
        }

        public abstract void SetGraph(RAntAbstractGraph N);

        public bool Move()
        {
            AddPathPoint(GetNextStep());
            LocalUpdateRule();
            UpdateData();
            return MoreMoves();
        }

        /// <summary>
        /// gives back the vector of visited nodes of graph
        /// </summary>
        /// <returns></returns>
        public RAntAbstractGraphPath GetPath()
        {
           return mPath;

        }

        /// <summary>
        /// set start index to graph;
        /// </summary>
        /// <param name="Index"></param>
        public void Start(int Index)
        {
            AddPathPoint(Index);
        }

        public abstract void StartIteration();

        /// <summary>
        /// gets the next step of iteration according to graph info and params of ant colony
        /// </summary>
        /// <returns></returns>
        public virtual int GetNextStep()
        {
            // With probability mParams.Exploration the step is drawn at random from the
            // probability table; otherwise the best-scoring free node is taken greedily. For
            // example, Exploration 0.1 makes roughly one step in ten random.
            double Control = mRand.NextDouble();
            if (Control < mParams.Exploration)
                return GetNextStepExploration();
            else
                return GetNextStepHeuristic();
            

        }

        public virtual int GetNextStepExploration()
        {
            //find posibilities
            CalculatePosibilities(mPath.GetCurrentElement());
            //find next
            BestIndex = mFreeGraphNodes[0];
            // The table is read as cumulative: the first slot whose value reaches a uniform draw
            // wins, so [0.2, 0.5, 1.0] with a draw of 0.35 selects slot 1. If no slot reaches the
            // draw, the last free node is used.
            double Control = mRand.NextDouble();
            BestIndex = mNumberOfFreeNodes - 1;
            for (int i = 0; i < mNumberOfFreeNodes; i++)
            {
                if (Control <= mFreeGraphNodesPosibility[i])
                {
                    BestIndex = i;
                    break;
                }
            }
            return mFreeGraphNodes[BestIndex];
        }

        public virtual int GetNextStepHeuristic()
        {
            //find next;
            double MaxCurrent, CalculatedTau, CalculatedHeuristic, Calculated;
            //start indx = current index
            int CurrentElement = mPath.GetCurrentElement();
            //find best move
            BestIndex = 0;
            // Starting below zero lets the first candidate win whenever its score is non-negative;
            // on ties the earlier free node is kept.
            MaxCurrent = -1.0;
            for (int i = 0; i < mNumberOfFreeNodes; i++)
            {
                // The score is the heuristic raised to Alfa times the pheromone tau raised to
                // Beta.
                CalculatedHeuristic = Math.Pow(mGraph.getHeuristic(CurrentElement, mFreeGraphNodes[i]), mParams.Alfa);
                CalculatedTau = Math.Pow(mGraph.getTau(CurrentElement, mFreeGraphNodes[i]), mParams.Beta);

                Calculated = CalculatedTau * CalculatedHeuristic;
                if (Calculated > MaxCurrent)
                {
                    BestIndex = i;
                    MaxCurrent = Calculated;
                }
            }
            return mFreeGraphNodes[BestIndex];
        }

        public virtual double CalculatePathValue()
        {
            double Tmp = 0.0;
            // Sums getDelta over consecutive nodes and closes the loop from the last node back to
            // the first through the modulo, so path [0,3,1] adds 0→3, 3→1 and 1→0. An empty path
            // gives 0. The total is also stored on the path.
            for (int i = 0; i < mPath.CurrentStep; i++)
            {
                Tmp += mGraph.getDelta(mPath.GetElement(i), mPath.GetElement((i + 1) % mPath.CurrentStep));
            }
            mPath.Value=Tmp;
            return Tmp;
        }

        public RAntAbstract()
        {
            mPath = new RAntAbstractGraphPath(50);
        }

        public void SetParams(RAntColonyParams nParams)
        {
            mParams = nParams;
        }


        public RAntAbstract(int PathSize)
        {
            mPath = new RAntAbstractGraphPath(PathSize);
        }

        protected void InitNodes(int nNumberOfNodes)
        {
            mNumberOfFreeNodes = nNumberOfNodes;
            mFreeGraphNodes = new int[mNumberOfFreeNodes];
            mFreeGraphNodesPosibility = new double[mNumberOfFreeNodes];
            for (int i = 0; i < mNumberOfFreeNodes; i++)
            {
                mFreeGraphNodes[i] = i;

            }
        }


        /// <summary>
        /// Removes a free node by moving the last free entry into slot Index and marking the old
        /// last slot -1, so order is not kept: [0,1,2,3] with Index 1 becomes [0,3,2] followed by
        /// -1.
        /// </summary>
        protected void FillFreeNode(int Index)
        {
            if (mNumberOfFreeNodes > 0)
            {
                if (Index >= 0 && Index < mNumberOfFreeNodes)
                    mFreeGraphNodes[Index] = mFreeGraphNodes[mNumberOfFreeNodes - 1];
                mFreeGraphNodes[mNumberOfFreeNodes - 1] = -1;
            }
            mNumberOfFreeNodes--;
        }


        public virtual void UpdateData()
        { 
        
        }
    }
}
