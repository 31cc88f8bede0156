namespace RAntsPluginInterface.RAntSystem
{
    /// <summary>
    /// RAntCalculationInfo class gives the information about all possible types of calculation methods existing in the colony as well as contains 
    /// base type of the calculations
    /// </summary>
    public class RAntCalculationInfo
    {
        //general type of calculations - one could constuct new ant system ALGORITHM - whetever it means 
        //bust still, we need to know what type of ants-colony is related to 

        public enum RAntElitistType {NoElitism = 1, StrictElitism = 2, Elitism = 3 } ;

        /// <summary>
        /// The public fields and the properties share the same storage, so callers can write
        /// through either.
        /// </summary>
        public RAntElitistType mElitismType;
        public bool mMinMax;
        public bool mRankBased;
        public int mRankBasedMax;
        public bool mUseLocalSearch;
        public bool mUsePeheromoneCorrection;
        public bool mVisualise;

        public RAntCalculationInfo()
        {
            // By default strict elitism is used, rank-based max is 5, and every optional feature
            // is off.
            mElitismType = RAntElitistType.StrictElitism;
            mMinMax = false;
            mRankBased = false;
            mRankBasedMax = 5;
            mUseLocalSearch = false;
            mUsePeheromoneCorrection = false;
            mVisualise = false;
        }

        /// <summary>
        /// copy calculation info
        /// </summary>
        /// <param name="nValue"></param>
        public void Copy(RAntCalculationInfo nValue)
        {
            // All seven settings are copied, reading some through fields and some through
            // properties to the same values. A new setting must also be added here, or copies will
            // silently keep its default.
            mElitismType = nValue.mElitismType;
            mMinMax = nValue.MinMax;
            mRankBased = nValue.mRankBased;
            mRankBasedMax = nValue.mRankBasedMax;
            mUseLocalSearch = nValue.mUseLocalSearch;
            mUsePeheromoneCorrection = nValue.mUsePeheromoneCorrection;
            mVisualise = nValue.Visualise;
        }



        /// <summary>
        /// if true each step will be visualised on screen if screen is set
        /// </summary>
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
        /// <summary>
        /// The enum values start at 1, so an uninitialised enum value of 0 matches none of the
        /// named elitism types.
        /// </summary>
        public RAntCalculationInfo.RAntElitistType ElitismType
        {
            get { return mElitismType; }
            set { mElitismType = value; }
        }

        
    }
}
