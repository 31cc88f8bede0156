/*
 * Holds a snapshot of a colony run's statistics: the best values, the iteration where the global
 * best was found, the iteration counters, the heuristic path value, and the start and end times.
 * Callers write the public fields directly, and the properties only read them back.
 */
using System;

namespace RAntSystem
{
    public class CalculationStatus
    {
        public double mBestIterationPathValue;
        public double mBestPathValue;
        public int mBestPathIteration;
        public int mIterationCounter;
        public int mIterationCounterTotal;
        public double mHeuristicPathValue;
        public DateTime mStartTime;
        public DateTime mEndTime;

        public double BestIterationPathValue
        {
            get { return mBestIterationPathValue; }
        }

        public double BestPathValue
        {
            get { return mBestPathValue; }
        }

        public int BestPathIteration
        {
            get { return mBestPathIteration; }
        }

        public int IterationCounter
        {
            get { return mIterationCounter; }
        }

        public int IterationCounterTotal
        {
            get { return mIterationCounterTotal; }
        }

        public double HeuristicPathValue
        {
            get { return mHeuristicPathValue; }
        }

        /// <summary>
        /// Difference of the two stamps. With both unset it is zero, and with only mStartTime set
        /// it is negative.
        /// </summary>
        public TimeSpan ExecutionTime
        {
            get { return mEndTime - mStartTime; }
        }
    }
}
