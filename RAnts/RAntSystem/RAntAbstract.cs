/*
 * Base for one ant that builds a tour step by step over a shared graph. The ant keeps an unordered
 * list of unvisited nodes and a parallel array of cumulative choice probabilities. Move adds the
 * node picked by GetNextStep to the path, lets the subclass's LocalUpdateRule drop that node from
 * the free list, and reports whether moves remain. SetParams and SetGraph must run before any
 * move, because selection reads mParams and mGraph.
 */
using System;
using RAntSystem.TSP;

namespace RAntSystem
{
    /// <summary>
    /// abstract of ant
    /// </summary>
    internal abstract class RAntAbstract
    {
        protected int[] mFreeGraphNodes;
        protected double[] mFreeGraphNodesPosibility;
        protected int mNumberOfFreeNodes;
        /// <summary>
        /// This is a position in mFreeGraphNodes, not a node id; LocalUpdateRule in subclasses uses
        /// it to remove that slot.
        /// </summary>
        protected int BestIndex;
        private Random mRand = new Random();

        protected RAntAbstractGraphPath mPath;
        protected RAntAbstractGraph mGraph;

        protected RAntCommon.RAntColonyParams mParams;

        public abstract void CalculatePosibilities(int TestIndex);

        public abstract int LocalUpdateRule();
        public abstract int PathFoundUpdateRule();
        public abstract bool MoreMoves();

        public abstract void SetGraph(RAntAbstractGraph N);

        public abstract void StartIteration();

        public virtual int GetNextStepExploration()
        {
            // Roulette selection: after CalculatePosibilities the array is cumulative and ends at
            // 1, so the first entry not below the draw wins. For example, cumulative 0.25 and 1.0
            // with a draw of 0.4 picks position 1. The last position is the fallback if rounding
            // leaves the draw above every entry.
            CalculatePosibilities(mPath.GetCurrentElement());
            BestIndex = mFreeGraphNodes[0];
            double value = mRand.NextDouble();
            BestIndex = mNumberOfFreeNodes - 1;
            for (int i = 0; i < mNumberOfFreeNodes; i++)
            {
                if (value <= mFreeGraphNodesPosibility[i])
                {
                    BestIndex = i;
                    break;
                }
            }
            // FreeGraphNodes[BestIndex] is next node
            return mFreeGraphNodes[BestIndex];
        }

        public virtual int GetNextStepHeuristic()
        {
            double value, temp, tempTau;
            // Greedy choice: takes the free node with the largest heuristic^Alfa times tau^Beta,
            // keeping the first one on ties because the test is strictly greater.
            int CurrentElement = mPath.GetCurrentElement();
            BestIndex = 0;
            value = -1;
            for (int i = 0; i < mNumberOfFreeNodes; i++)
            {
                temp = Math.Pow(mGraph.getHeuristic(CurrentElement, mFreeGraphNodes[i]), mParams.Alfa);
                tempTau = Math.Pow(mGraph.getTau(CurrentElement, mFreeGraphNodes[i]), mParams.Beta);
                if (temp*tempTau > value)
                {
                    BestIndex = i;
                    value = temp*tempTau;
                }
            }
            // FreeGraphNodes[BestIndex] is next node
            return mFreeGraphNodes[BestIndex];
        }

        public RAntAbstract()
        {
            mPath = new RAntAbstractGraphPath(50);
        }

        public void SetParams(RAntCommon.RAntColonyParams nParams)
        {
            mParams = nParams;
        }

        public RAntAbstract(int PathSize)
        {
            mPath = new RAntAbstractGraphPath(PathSize);
        }

        public virtual void ResetPath()
        {
            mPath.Reset();
        }

        public void AddPathPoint(int NewPoint)
        {
            mPath.AddPoint(NewPoint);
        }

        /// <summary>
        /// The point is added before the local update, so the new edge is on the path and BestIndex
        /// still refers to the node just chosen.
        /// </summary>
        public bool Move()
        {
            AddPathPoint(GetNextStep());
            LocalUpdateRule();
            UpdateData();
            return MoreMoves();
        }

        public RAntAbstractGraphPath GetPath()
        {
            return mPath;
        }

        public void Start(int Index)
        {
            AddPathPoint(Index);
        }

        public virtual int GetNextStep()
        {
            // A draw below Exploration uses roulette selection, otherwise the greedy rule; an
            // Exploration of 0 always gives the greedy path.
            double value = mRand.NextDouble();
            if (value < mParams.Exploration)
            {
                return GetNextStepExploration();
            }
            else
                return GetNextStepHeuristic();
        }

        public virtual double CalculatePathValue()
        {
            double Value = 0;
            // Sums a closed tour, with the modulo joining the last node back to the first: path
            // 0,2,1 gives delta(0,2)+delta(2,1)+delta(1,0). The result is also stored on the path,
            // where PathFoundUpdateRule reads it.
            for (int i = 0; i < mPath.CurrentStep; i++)
            {
                Value += mGraph.getDelta(mPath.GetElement(i), mPath.GetElement((i + 1)%mPath.CurrentStep));
            }
            mPath.Value = Value;
            return Value;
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
        /// Removes a slot by moving the last live entry into it and marking the old last slot -1.
        /// For example, free [0,3,5] with Index 0 becomes [5,3] with a count of 2; list order is
        /// not kept.
        /// </summary>
        protected void FillFreeNode(int Index)
        {
            if (mNumberOfFreeNodes > 0)
            {
                if (Index >= 0 && Index < mNumberOfFreeNodes)

                    mFreeGraphNodes[Index] = mFreeGraphNodes[mNumberOfFreeNodes - 1];
                mFreeGraphNodes[mNumberOfFreeNodes - 1] = -1;
            }
            --mNumberOfFreeNodes;
        }

        public virtual void UpdateData()
        {
        }
    }
}
