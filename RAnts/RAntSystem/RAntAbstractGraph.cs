/*
 * Stores a dense Size by Size graph as three matrices: distances (mDelta), pheromone (mTau) and
 * heuristic, where the heuristic is the inverse of distance. Most pheromone operations go through
 * the virtual getTau and setTau, so a subclass that keeps its own tau store reuses them. TauMin
 * and TauMax bound the pheromone under min-max clamping, and CalcTauMax can set them from the
 * current values. Copy, GetMaxTau and UseMinMax work on mTau directly.
 */
using System.Windows.Forms;
using RAntCommon;

namespace RAntSystem
{
    abstract class RAntAbstractGraph
    {
        protected double[,] mDelta;
        protected double[,] mTau;
        protected double[,] mHeuristic;

        /// <summary>
        /// Stays 0 until SetInitTau is called. CreateFromKordList fills mTau with 0.2 but does not
        /// set InitTau.
        /// </summary>
        protected double InitTau;
        protected int mSize;
        protected double TauMax;
        protected double TauMin;
 
        public abstract void RefreshTau(RAntAbstractGraphPath A, double DeltaTau, double P);

        public virtual double GetInitTau()
        {
            return InitTau;
        }

        public virtual void SetInitTau(double NewValue)
        {
            InitTau = NewValue;
        }

        public int Size
        {
            get { return mSize; }
            set { mSize = value; }
        }

        /// <summary>
        /// Both bounds come from getTau, so a subclass's own tau view is scanned. After the call,
        /// the bounds equal the smallest and largest current values.
        /// </summary>
        public virtual void CalcTauMax()
        {
            TauMax = getTau(0, 0);
            TauMin = getTau(0, 0);
            for (int r = 0; r < Size; r++)
                for (int s = 0; s < Size; s++)
                {
                    if (TauMax < getTau(r, s)) TauMax = getTau(r, s);
                    if (TauMin > getTau(r, s)) TauMin = getTau(r, s); 
                };
        }

        public virtual double GetTauMax()
        {
            return TauMax;
        }

        public virtual double GetTauMin()
        {
            return TauMin;
        }

        public virtual void SetTauMin(double nValue)
        {
            TauMin = nValue;
        }

        public virtual void SetTauMax(double nValue)
        {
            TauMax = nValue;
        }

        /// <summary>
        /// Example: with TauMin 0.1 and TauMax 1, the value 0.05 becomes 0.1 and 3 becomes 1. When
        /// TauMin is above TauMax, the second check decides the result.
        /// </summary>
        public virtual void UseMinMax()
        {
            for (int r = 0; r < Size; r++)
                for (int s = 0; s < Size; s++)
                {
                    if (mTau[r,s] < TauMin)
                    {
                        mTau[r, s] = TauMin;
                    }
                    if (mTau[ r, s] > TauMax)
                    {
                        mTau[r, s] = TauMax;
                    };
                }
        }

        public virtual void ResetTau( double ResetValue)
        {
            for (int r = 0; r < Size; r++)
                for (int s = 0; s < Size; s++)
                {
                    setTau(r, s, ResetValue);
                }
        }

        public virtual void ResetTau()
        {
            for (int r = 0; r < Size; r++)
                for (int s = 0; s < Size; s++)
                {
                    setTau(r, s,InitTau);
                }
        }

        public virtual double getDelta(int r, int s)
        {
            return mDelta[r, s];
        }

        public virtual double setDelta(int r, int s, double value)
        {
            return mDelta[r, s] = value;
        }

        public virtual double getTau(int r, int s)
        {
            return mTau[r, s];
        }

        public virtual void setTau(int r, int s, double value)
        {
            mTau[r, s] = value;
        }

        public virtual double getHeuristic(int Previus, int Next)
        {
            return mHeuristic[Previus, Next];
        }

        public void MultTau(int R, int S, double MultValue)
        {
            setTau(R, S, getTau(R, S) * MultValue);
        }

        public virtual void MultTau(double MultValue)
        {
            for (int r = 0; r < Size; r++)
                for (int s = 0; s < Size; s++)
                {
                    setTau(r, s, getTau(r, s) * MultValue); 
                };
        }

       /// <summary>
       /// Allocates 5 by 5 matrices, and SetSize(5) then allocates them again.
       /// </summary>
       public RAntAbstractGraph()  
        {
            Size = 5;
            mDelta = new double[Size, Size];
            mTau = new double[Size, Size];
            mHeuristic = new double[Size, Size];
            SetSize(5);
        }

        /// <summary>
        /// Replaces all three matrices with zero-filled ones, so earlier contents are lost.
        /// </summary>
        public void SetSize(int nSize)
        {
            Size = nSize;
            mDelta = new double[nSize, nSize];
            mTau = new double[nSize, nSize];
            mHeuristic = new double[Size, Size];
        }


        public RAntAbstractGraph(int nSize)
        {
            SetSize(nSize);
        }

        /// <summary>
        /// Size and the matrices come from the length of A's path, not from A.Size.
        /// </summary>
        public RAntAbstractGraph(RAntCommon.RAntAbstractVisualiseGraph A)
        {
            CreateFromKordList(A.GetPath());
        }

        public RAntAbstractGraph(Kord[] Init)
        {
            CreateFromKordList(Init);
        }

        /// <summary>
        /// The diagonal gets heuristic 0 to avoid dividing by a zero self-distance. Example: a
        /// distance of 5 gives heuristic 0.2. If two different points give distance 0, the result
        /// is positive infinity. Size is set last, after the matrices are sized from Init.Length.
        /// </summary>
        public virtual void CreateFromKordList(Kord[] Init)
        {
            mDelta = new double[Init.Length, Init.Length];
            mTau = new double[Init.Length, Init.Length];
            mHeuristic = new double[Init.Length, Init.Length];

            double tInitTau = 0.2;

            for (int r = 0; r < Init.Length; r++)
                for (int s = 0; s < Init.Length; s++)
                {
                    mDelta[r, s] = Kord.Distance(Init[r], Init[s]);

                    if (r==s) mHeuristic[r, s] = 0;
                    else mHeuristic[r, s] = 1 / mDelta[r, s];

                    mTau[r, s] = tInitTau;

                }

            Size = Init.Length;
        }

        /// <summary>
        /// Example: tau 1, P 0.1 and Konst 0.1 give 0.9 + 0.01 = 0.91.
        /// </summary>
        public virtual void RefreshTauPoint(int R, int S, double P, double Konst)
        {
            setTau(R, S, getTau(R, S) * (1 - P) + P * Konst);
        }

        /// <summary>
        /// EvapValue is a multiplier, not a rate. Entries at or below InitTau/50 are left as they
        /// are. Example: InitTau 0.2 sets the cutoff at 0.004. While InitTau is 0, only positive
        /// entries change.
        /// </summary>
        public void EvaporateAll(double EvapValue)
        {
            for (int r = 0; r < Size; r++)
                for (int s = 0; s < Size; s++)
                {
                    if (getTau(r, s) > InitTau / 50)
                        setTau(r, s, getTau(r, s) * EvapValue);
                }
        }

        /// <summary>
        /// Reads nGraph's base matrices directly, not through getTau, so tau kept by a subclass
        /// override is not copied here.
        /// </summary>
        public virtual void Copy(RAntAbstractGraph nGraph)
        {
            SetSize(nGraph.Size);
            for (int R = 0; R < nGraph.Size; R++)
                for (int S = 0; S < nGraph.Size; S++)
                {
                    mDelta[R, S] = nGraph.mDelta[R, S];
                    mTau[R, S] = nGraph.mTau[R, S];
                    mHeuristic[R, S] = nGraph.mHeuristic[R, S];
                }
        }

        /// <summary>
        /// Scans mTau directly, unlike CalcTauMax, which reads through the overridable getTau.
        /// </summary>
        public virtual double GetMaxTau()
        {
            double RetValue = mTau[0, 0];
            for (int R = 0; R < Size; R++)
                for (int S = 0; S < Size; S++)
                {
                    if (mTau[R, S] > RetValue) RetValue = mTau[R, S];
                }
            return RetValue;
        }
    }
}
