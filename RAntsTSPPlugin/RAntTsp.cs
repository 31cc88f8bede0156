using System;
using RAntsPluginInterface.RAntSystem;

namespace RAntsTSPPlugin
{
	/// <summary>
	/// Summary description for RAntTsp.
	/// </summary>
	internal class RAntTsp : RAntAbstract
	{
		public RAntTsp()
		{
		}

		#region thinks what ant do when it has to decide where to go 
		/// <summary>
		/// Рассчитывает вероятность перехода в соседние вершины из текущей
		/// </summary>
		/// <param name="TestIndex">Текущая позиция муравья</param>
		public override void CalculatePosibilities(int TestIndex)
		{
			double SummTau=0;
			double dHeuristic,dTau;
			// Stores running sums, so after normalising the array is a cumulative distribution;
			// weights 2 and 6 give 0.25 and 1.0.
			for (int i=0;i<mNumberOfFreeNodes;i++)
			{
				dHeuristic=System.Math.Pow(mGraph.getHeuristic(TestIndex,mFreeGraphNodes[i]), mParams.Alfa); //расчет эвристики для данного перехода
				dTau=System.Math.Pow(mGraph.getTau(TestIndex,mFreeGraphNodes[i]),mParams.Beta);//получение значения количества феромона для данного перехода
				SummTau+=dTau*dHeuristic;
				mFreeGraphNodesPosibility[i]=SummTau;				
			}
			// If every weight is zero, SummTau is zero and the entries become NaN.
			for (int i=0;i<mNumberOfFreeNodes;i++)
			{
				mFreeGraphNodesPosibility[i]=mFreeGraphNodesPosibility[i]/SummTau;				
			}
		}
		#endregion

		#region realization of deposit and evaporation of pheromone
		/// <summary>
		/// Устанавливает граф в алгоритм и забывает обо всех узлах
		/// </summary>
		/// <param name="N">Указатель на граф</param>
		public override void SetGraph(RAntAbstractGraph N)
		{
			// Throws InvalidCastException for any graph that is not RAntTspGraph.
			mGraph=(RAntTspGraph)N;
			InitNodes(mGraph.Size);
			mPath= new RAntTspGraphPath(N.Size);
		}
		/// <summary>
		/// Локальное правило обновления феромона
		/// </summary>
		/// <returns>Не используется</returns>
		public override int LocalUpdateRule()
		{						
			FillFreeNode( this.BestIndex);
			// An edge needs two visited nodes; the previous one sits at CurrentStep-2.
			if (mPath.CurrentStep>1)
			{
				int ElCurrent=mPath.GetCurrentElement();
				int ElPrevoios=mPath.GetElement(mPath.CurrentStep-2);
				//Для стандартного d-RAnt
				mGraph.RefreshTauPoint(ElPrevoios, ElCurrent,mParams.EvaporationLocal,mGraph.GetInitTau());//update tau
			}	
			return 1;
		}
		/// <summary>
		/// Глобальное правило обновления феромона
		/// </summary>
		/// <returns>Не используется</returns>
		public override int PathFoundUpdateRule ()
		{
			double Value=mPath.Value;
			// Shorter paths get more pheromone: length 50 deposits 0.02. A zero length is skipped
			// so there is no division by it.
			if (Value>0) mGraph.RefreshTau(mPath,1.0/Value,mParams.EvaporationGlobal);//update tau, 1.0/Value - это необходимое нам количество феромона
		
			return 1;
		}
		public override bool MoreMoves ()
		{
			return (mNumberOfFreeNodes>0)? true:false;
		}

		/// <summary>
		/// установка всех параметров перед итерацией
		/// </summary>
		public override void StartIteration()
		{
			mPath.ResetPath(mGraph.Size);
			this.InitNodes (mGraph.Size);

		}		
		#endregion
	}
}
