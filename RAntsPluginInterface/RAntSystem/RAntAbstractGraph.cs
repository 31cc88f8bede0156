/*
 * Holds a square graph as three matrices indexed by node: mDelta holds distances, mHeuristic holds
 * inverse distances, and mTau holds pheromone levels that ant algorithms read and update. Most
 * pheromone operations go through the virtual getTau and setTau, so a subclass can change storage,
 * while UseMinMax, Copy and GetMaxTau read mTau directly. TauMin and TauMax are either computed
 * from the current trail by CalcTauMax or set explicitly, and UseMinMax clamps the trail to them.
 */
namespace RAntsPluginInterface.RAntSystem
{
    public abstract class RAntAbstractGraph
    {
        protected double[,] mDelta;
        protected double[,] mTau;
        protected double[,] mHeuristic;

        /// <summary>
        /// Used by ResetTau() and as the basis of the EvaporateAll threshold; CreateFromKordList
        /// does not set it, so it stays 0 unless SetInitTau is called.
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
            set
            {
                mSize = value;
            }
            get
            {
                return mSize;
            }
        }

        /// <summary>
        /// The scan starts from entry [0,0], so Size must be at least 1.
        /// </summary>
        public virtual void CalcTauMax()
        {
            TauMax = getTau(0, 0);
            TauMin = getTau(0, 0);

            for (int i = 0; i < Size; i++)
                for (int j = 0; j < Size; j++)
                {
                    if (TauMax < getTau(i, j)) TauMax = getTau(i, j);
                    if (TauMin > getTau(i, j)) TauMin = getTau(i, j);
                }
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
        /// Clamps each entry into [TauMin, TauMax], for example with bounds 0.1 and 2 an entry of
        /// 0.05 becomes 0.1 and 3 becomes 2.
        /// </summary>
        public virtual void UseMinMax()
        {
            for (int i = 0; i < Size; i++)
                for (int j = 0; j < Size; j++)
                {
                    if (mTau[i, j] < TauMin) mTau[i, j] = TauMin;
                    if (mTau[i, j] > TauMax) mTau[i, j] = TauMax;
                }
        }

        public virtual void ResetTau(double ResetValue)
        {
            for (int i = 0; i < Size; i++)
                for (int j = 0; j < Size; j++)
                {
                    setTau(i, j, ResetValue);
                }

        }

        public virtual void ResetTau()
        {
            for (int i = 0; i < Size; i++)
                for (int j = 0; j < Size; j++)
                {
                    setTau(i, j, InitTau);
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
            for (int i = 0; i < Size; i++)
                for (int j = 0; j < Size; j++)
                {
                    setTau(i, j, getTau(i, j) * MultValue);
                }
        }

        /// <summary>
        /// Leaves an all-zero 5 by 5 graph.
        /// </summary>
        public RAntAbstractGraph()
        {
            Size = 5;
            mDelta = new double[Size, Size];
            mTau = new double[Size, Size];
            mHeuristic = new double[Size, Size];
        
            SetSize(5);
        }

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

        public RAntAbstractGraph(RAntAbstractVisualiseGraph A)
        {
            CreateFromKordList(A.GetPath());
        }

        public RAntAbstractGraph(Kord[] Init)
        {
            CreateFromKordList(Init);
        }

        /// <summary>
        /// Distance and heuristic are symmetric whenever Kord.Distance is. For two nodes 4 apart
        /// the heuristic is 0.25; two distinct nodes at the same position give a distance of 0 and
        /// a heuristic of positive infinity.
        /// </summary>
        public virtual void CreateFromKordList(Kord[] Init)
        {
            mDelta = new double[Init.Length, Init.Length];
            mTau = new double[Init.Length, Init.Length];
            mHeuristic = new double[Init.Length, Init.Length];

            double StartQuality = 0.2;

            for (int r = 0; r < Init.Length; r++)
                for (int s = 0; s < Init.Length; s++)
                {
                    mDelta[r, s] = Kord.Distance(Init[r], Init[s]);

                    if (r == s) mHeuristic[r, s] = 0;
                    else mHeuristic[r, s] = 1 / mDelta[r, s];

                    mTau[r, s] = StartQuality;
                }
        
            Size = Init.Length;
        }

        /// <summary>
        /// Blends the edge toward Konst with weight P, for example tau 1, P 0.1 and Konst 0.5 give
        /// 0.9 + 0.05 = 0.95.
        /// </summary>
        public virtual void RefreshTauPoint(int R, int S, double P, double Konst)
        {
            setTau(R, S, getTau(R, S) * (1 - P) + P * Konst);
        }

        public void EvaporateAll(double EvapValue)
        {
            for (int i = 0; i < Size; i++)
                for (int j = 0; j < Size; j++)
                {
                    // Entries at or below InitTau / 50 are not multiplied further; with InitTau
                    // 0.2 the threshold is 0.004, and with InitTau 0 every positive entry is
                    // multiplied.
                    if (getTau(i, j) > InitTau / 50)
                        setTau(i, j, getTau(i, j) * EvapValue);
                }
        }

        /// <summary>
        /// Only the three matrices are copied; InitTau, TauMin and TauMax keep this instance's
        /// values.
        /// </summary>
        public virtual void Copy(RAntAbstractGraph nGraph)
        {
            SetSize(nGraph.Size);

            for (int i = 0; i < nGraph.Size; i++)
                for (int j=0; j< nGraph.Size; j++)
                {
                    mDelta[i, j] = nGraph.mDelta[i, j];
                    mTau[i, j] = nGraph.mTau[i, j];
                    mHeuristic[i, j] = nGraph.mHeuristic[i, j];
                }
        }

        /// <summary>
        /// Reads mTau directly, so an override of getTau is not seen here, unlike CalcTauMax.
        /// </summary>
        public virtual double GetMaxTau()
        {
            double tMaxTau = mTau[0, 0];

            for (int i = 0; i < Size; i++)
                for (int j = 0; j < Size; j++)
                {
                    if (mTau[i, j] > tMaxTau) tMaxTau = mTau[i, j];
                }
            return tMaxTau;
        }
    }
}
