/*
 * Holds the switches that decide which pheromone updates the colony's Iterate applies: elitism
 * type, min-max clamping, rank-based updating with its rank count, local search, pheromone
 * correction and drawing. The constructor sets defaults, and Copy transfers every setting from
 * another instance.
 */
namespace RAntSystem
{
    internal class RAntCalculationInfo
    {
        public RAntCalculationInfo.RAntElitistType mElitismType;
        public bool mMinMax;
        public bool mRankBased;
        /// <summary>
        /// Number of best-ranked ants that deposit pheromone when mRankBased is set.
        /// </summary>
        public int mRankBasedMax;
        public bool mUseLocalSearch;
        public bool mUsePeheromoneCorrection;
        public bool mVisualise;

        public RAntCalculationInfo()
        {
            // Defaults are strict elitism, rank-based updating off with the top 5 ranks, min-max,
            // local search and correction off, and drawing on.
            mElitismType = RAntCalculationInfo.RAntElitistType.StrictElitism;
            mMinMax = false;
            mRankBased = false;
            mRankBasedMax = 5;
            mUseLocalSearch = false;
            mUsePeheromoneCorrection = false;
            mVisualise = true;
        }

        public void Copy(RAntCalculationInfo nValue)
        {
            mElitismType = nValue.mElitismType;
            mMinMax = nValue.MinMax;
            mRankBased = nValue.mRankBased;
            mRankBasedMax = nValue.mRankBasedMax;
            mUseLocalSearch = nValue.mUseLocalSearch;
            mUsePeheromoneCorrection = nValue.mUsePeheromoneCorrection;
            mVisualise = nValue.Visualise;
        }

        public bool Visualise
        {
            get { return mVisualise; }

            set { mVisualise = value; }
        }

        public bool MinMax
        {
            get { return mMinMax; }
            set { mMinMax = value; }
        }

        public bool RankBased
        {
            get { return mRankBased; }
            set { mRankBased = value; }
        }

        public int RankBasedMax
        {
            get { return mRankBasedMax; }
            set { mRankBasedMax = value; }
        }

        public bool UseLocalSearch
        {
            get { return mUseLocalSearch; }
            set { mUseLocalSearch = value; }
        }

        public bool UsePeheromoneCorrection
        {
            get { return mUsePeheromoneCorrection; }

            set { mUsePeheromoneCorrection = value; }
        }

        public RAntCalculationInfo.RAntElitistType ElitismType
        {
            get { return mElitismType; }

            set { mElitismType = value; }
        }

        /// <summary>
        /// NoElitism lets every ant deposit, Elitism also deposits on the global best path, and
        /// StrictElitism keeps only that best-path deposit. Per-ant deposits are skipped in every
        /// case when rank-based updating is on.
        /// </summary>
        public enum RAntElitistType
        {
            NoElitism = 1,
            StrictElitism = 2,
            Elitism = 3
        }
    }
}
