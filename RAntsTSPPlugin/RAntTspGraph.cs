/*
 * Stores TSP edge lengths and pheromone in the base class matrices, and applies evaporation plus
 * deposit along a tour.
 */
using RAntsPluginInterface.RAntSystem;


namespace RAntsTSPPlugin
{
	/// <summary>
	/// Summary description for RAntTspGraph.
	/// </summary>
	internal class RAntTspGraph:RAntAbstractGraph
	{
		public RAntTspGraph(int nSize):base (nSize){;}
		public RAntTspGraph(Kord[] Init)
		{
			// Every pair, including i==j, gets Kord.Distance as its length and the same starting
			// pheromone of 0.15.
			double InitialTau=0.15;
			for (int i=0;i<Init.Length;i++)
			{
				for (int j=0;j<Init.Length;j++)
				{
					setDelta(i,j,Kord.Distance(Init[i],Init[j]));
					setTau(i,j,InitialTau);
				}
			}
		}

		#region realization of pheromon deposit and evaporate
		public override void RefreshTau(RAntAbstractGraphPath A, double DeltaTau, double P) 
		{
			double _tau;
			int i,j;
			// Each edge of the closed tour, with the last edge wrapping to the first, gets tau set
			// to (1-P)·tau+P·DeltaTau; for example, 0.2 with P=0.1 and DeltaTau=0.002 gives
			// 0.1802.
			for (int p=0;p<A.CurrentStep;p++)
			{
				i=A.GetElement(p);
				j=A.GetElement((p+1)%A.CurrentStep);
				_tau=getTau(i,j);//get tau for local edge
				setTau(i,j, _tau*(1.0-P)+P*DeltaTau); 
			}
		}
		#endregion
	}


}
