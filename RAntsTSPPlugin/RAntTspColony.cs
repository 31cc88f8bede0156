/*
 * Runs one ant colony on a travelling-salesman graph built from random point coordinates held by
 * the visualiser. Initialize1 creates the points, the graph and the starting best paths.
 * GuessQualitySolution runs one tour with ant 0 to size the initial pheromone. GraphConstant is
 * true on iterations 1, 26, 51 and so on, and CorrectConstantGraph then weakens pheromone on
 * crossing and long edges of the best tour. Pheromone lives in mGraph while the crossing test
 * reads point positions from mVisualiser, so both must be set before corrections run.
 */
using System;
using RAntsPluginInterface.RAntSystem;

namespace RAntsTSPPlugin
{
	/// <summary>
	/// Summary description for RAntTspColony.
	/// </summary>
	internal class RAntTspColony : RAntAbstractColony
	{
		public RAntTspColony():base()
		{

		}
		public RAntTspColony(int nNumberOfAnts):base(nNumberOfAnts)
		{

		}
		public override void SetColonySize(int nSize)
		{
			base.SetColonySize (nSize);
			// Ants are created after the base call, and the loop bound is mNumberOfAnts rather
			// than nSize; SetAntParams comes last so it reaches the new ants.
			mAnts=new RAntTsp[(nSize)];
			for (int i=0;i<mNumberOfAnts;i++)
			{
				mAnts[i]=new RAntTsp ();
			}
			base.SetAntParams ();			
		}
		/// <summary>
		/// Сравнение двух значений
		/// </summary>
		/// <param name="ValueA">Одно из значений</param>
		/// <param name="ValueB">Одно из значений</param>
		/// <returns></returns>
		public override bool ComparePaths ( double ValueA, double ValueB)
		{
			// True when ValueA is the larger value; for example 520 against 480 gives true.
			return ValueA>ValueB? true:false;
		}
		/// <summary>
		/// Сравнение двух путей
		/// </summary>
		/// <param name="A"></param>
		/// <param name="B"></param>
		/// <returns></returns>
		public override double ComparePaths( RAntAbstractGraphPath A, RAntAbstractGraphPath B)
		{
			// Positive when A's value exceeds B's, zero when they are equal.
			return A.Value-B.Value;
		}

		#region initilization
		/// <summary>
		/// Инициализация муравьев в муравейнике, инициализация массивов
		/// </summary>		
		public override void Initialize1(int GraphSize)
		{
			base.Initialize1 (GraphSize);
			// Points are randomised before the graph is built from their coordinates, so the graph
			// and the visualiser describe the same cities.
			mVisualiser.InitRandom();
			mGraph=new RAntTspGraph(1);
			mGraph.CreateFromKordList(mVisualiser.GetPath());
			SetGraph (mGraph);
			mBestPath=new RAntAbstractGraphPath (mVisualiser.Size);
			mBestIterationPath=new RAntAbstractGraphPath (mVisualiser.Size);
			// Both best values start at double.MaxValue so the first finished tour has a smaller
			// value. The best paths start as the order 0, 1, …, n-1, so they hold a full tour
			// before any ant finishes.
			base.BestIterationPathValue=double.MaxValue;
			BestPathValue=double.MaxValue;//установка значения лучшего пути 
			for (int i=0;i<mVisualiser.Size;i++)
			{
				mBestPath.AddPoint(i);
				mBestIterationPath.AddPoint(i);
			}		
		}
		#endregion	
		#region set graph and copy graph
		/// <summary>
		/// Добавление графа в колонию
		/// </summary>
		/// <param name="nGraph">Добавляемый граф</param>
		public override void SetGraph(RAntAbstractGraph nGraph)
		{
			mGraph=nGraph;
			// The ants get the graph before the base class stores it.
			SetAntGraphs ();	
			base.SetGraph (nGraph);
		}
		/// <summary>
		/// Копирование графа в колонию
		/// </summary>
		/// <param name="nGraph">Добавляемый граф</param>
		public override void CopyGraph(RAntAbstractGraph nGraph)
		{
			// A new graph is filled from the source through Copy, instead of keeping the passed
			// reference as SetGraph does.
			mGraph=new RAntTspGraph (nGraph.Size) ;
			mGraph.Copy((RAntTspGraph)nGraph);
			SetAntGraphs ();
			base.CopyGraph (nGraph);
		}		
		#endregion
		#region Колонии
		public override void GlobalUpdateRule()
		{
		}
		/// <summary>
		/// Признак того, что граф не меняется произвольным способом.Можно применять ригоровные правила изменения графа
		/// </summary>
		/// <returns></returns>
		public override bool GraphConstant()
		{
			if (mIterationCounter%25==1) return true;
			else return false;
		}
		/// <summary>
		/// Произвольные действия при константном графе.
		/// </summary>
		public override void CorrectConstantGraph()
		{			
			// Crossing edges of the best tour get factor 0.1 first, then long edges get 0.01.
			DestroyIntersecting(mBestPath,0.1);
			DestroySuspiciousPath(mBestPath,0.01);
		}

		/// <summary>
		/// For each tour edge (I1,J1), it tests the edges that start 2 to n-2 steps ahead, which
		/// skips the two edges sharing an endpoint with it. Indices wrap with %, so the closing
		/// edge is included. A crossing pair is met twice, once from each of its edges, so each
		/// edge is passed to MultTau twice.
		/// </summary>
		public void DestroyIntersecting(RAntAbstractGraphPath DestroyPath,double koef)
		{
			int I1,J1,I2,J2;
			for (int i=0;i<DestroyPath.CurrentStep;i++)
			{
				I1=DestroyPath.GetElement(i);
				J1=DestroyPath.GetElement((i+1)%DestroyPath.CurrentStep);
				for (int j=2;j<DestroyPath.CurrentStep-1;j++)
				{
					I2=DestroyPath.GetElement((i+j)%DestroyPath.CurrentStep);
					J2=DestroyPath.GetElement((i+j+1)%DestroyPath.CurrentStep);
					if (mVisualiser.EdgesIntesrct(I1,J1,I2,J2))
					{
						mGraph.MultTau(I1,J1,koef);
						mGraph.MultTau(I2,J2,koef);
					}
				}
			}
		}


		public void DestroyLongEdges(RAntAbstractGraphPath DestroyPath,double koef)
		{
			int I1,I2;
			double Temp;
			// D holds each edge length from getDelta, and Order holds that edge's start position
			// in the tour.
			int[] Order=new int[DestroyPath.CurrentStep];
			double[] D=new double[DestroyPath.CurrentStep];
			for (int i=0;i<DestroyPath.CurrentStep;i++)
			{
				Order[i]=i;
				
				D[i]=mGraph.getDelta(DestroyPath.GetElement(i),DestroyPath.GetElement((i+1)%mBestPath.CurrentStep));
			}
			// This double loop swaps whenever D[i]>D[j] over all pairs, which leaves D in
			// descending order, so Order[0] is the start of the longest edge.
			for(int i=0;i<DestroyPath.CurrentStep;i++)
			{
				for (int j=0;j<DestroyPath.CurrentStep;j++)
				{
					if (D[i]>D[j])
					{
						Temp=Order[j];
						Order[j]=Order[i];
						Order[i]=(int)Temp;
						Temp=D[j];
						D[j]=D[i];
						D[i]=Temp;
					}
				}
			}
			System.Random r=new Random();
			int k;
			// Only the longest CurrentStep/7 edges are considered, for example 10 of 70. Edge i is
			// picked when Next(i+4) is below 3, a chance of 3/(i+4): 3/4 for the longest edge and
			// 3/5 for the next.
			for (int i=0;i<mBestPath.CurrentStep/7;i++)
			{
				k=r.Next(i+4);
				if (k<3)
				{
					// The values -1, 0 and 1 of j cover the chosen edge and its two neighbours,
					// and adding CurrentStep keeps the index non-negative before %. The longest
					// edge gets koef and the rest get 10*koef, which is 0.01 and 0.1 when called
					// from CorrectConstantGraph.
					for (int j=-1;j<=1;j++)
					{
						I1=DestroyPath.GetElement((Order[i]+j+mBestPath.CurrentStep)%mBestPath.CurrentStep);
						I2=DestroyPath.GetElement((1+Order[i]+j+mBestPath.CurrentStep)%mBestPath.CurrentStep);
						if (i==0) mGraph.MultTau(I1,I2,koef);
						else mGraph.MultTau(I1,I2,10*koef);
					}
				}
			}
		}
		public void DestroySuspiciousPath(RAntAbstractGraphPath DestroyPath,double koef)
		{
			DestroyLongEdges(DestroyPath,koef);
		}
		#endregion
		#region output
		public override void GuessQualitySolution()
		{
  			// Exploration is saved and set to 0 for ant 0's single tour, then restored afterwards.
  			double Exploration=mParams.Exploration;
			double ConstValue;
			mParams.Exploration=0;
			do
			{
			}
			while (mAnts[0].Move());
			ConstValue=mAnts[0].CalculatePathValue();
			// A tour value V sets the pheromone to 1/V and the local evaporation constant to
			// 1/(V·steps); for example, V=500 over 70 steps gives 0.002 and 1/35000.
			mGraph.ResetTau(1.0/ConstValue);
			mParams.EvaporationLocalConst=1.0/(ConstValue*mAnts[0].GetPath().CurrentStep);
			mParams.Exploration=Exploration;
			mGraph.SetInitTau(1/ConstValue);
		}

		public override void CopyVisualisation (RAntAbstractVisualiseGraph nVisualise)
		{
			// Unlike SetVisualisation, this builds a new visualiser filled from nVisualise. Both
			// methods resize the best paths and reset the best value to double.MaxValue.
			mVisualiser=new RAntTspVisualiseGraph(nVisualise.Size);
			mVisualiser.Copy (nVisualise);
			mBestIterationPath=new RAntAbstractGraphPath (nVisualise.Size);
			mBestPath=new RAntAbstractGraphPath (nVisualise.Size);
			mBestPathValue=double.MaxValue;
		}
		public override void SetVisualisation (RAntAbstractVisualiseGraph nVisualise)
		{
			mVisualiser=(RAntTspVisualiseGraph)nVisualise;
			mBestIterationPath=new RAntAbstractGraphPath (nVisualise.Size);
			mBestPath=new RAntAbstractGraphPath (nVisualise.Size);
			mBestPathValue=double.MaxValue;		
		}
		#endregion 
	}
}
