using System.Drawing;

using RAntCommon;

namespace RAntSystem.TSP
{
	/// <summary>
	/// Subclass of AbstractGraph. Has own methods to calculate stuff
	/// </summary>
	internal class RAntTspGraph : RAntAbstractGraph
	{
		/// <summary>
		/// Constructor for the class
		/// </summary>
		/// <param name="nSize">Size of the graph</param>
		public RAntTspGraph(int nSize) : base(nSize)
		{
		}

		/// <summary>
		/// Second constructor, initiate the graph (matrix) with distances and pheromons
		/// </summary>
		/// <param name="Init">Task, from which dimensions the graph will be created</param>
		public RAntTspGraph(Kord[] Init)
		{
			// Every pair gets the same starting pheromone, including i == j.
			double InitTau = 0.15;
			for(int i = 0; i < Init.Length; i++)
			{
				for(int j = 0; j < Init.Length; j++)
				{
					setDelta(i, j, Kord.Distance(Init[i], Init[j]));
					setTau(i, j, InitTau);
				}
			}
				 
		}

		/// <summary>
		/// Refresh pheromons, overwrite base-method
		/// </summary>
		/// <param name="A">GraphPath to refresh</param>
		/// <param name="DeltaTau">Delta Tau</param>
		public override void RefreshTau(RAntAbstractGraphPath A, double DeltaTau, double P)
		{
			double x;
			int from;
			int to;
			
			for(int i = 0; i < A.CurrentStep; i++)
			{
				from = A.GetElement(i);
				// The modulo wraps the last step back to element 0, so the closing edge of the
				// tour is refreshed too. With CurrentStep 4 it updates 0→1, 1→2, 2→3 and 3→0.
				to = A.GetElement((i+1) % A.CurrentStep);
                x = getTau(from, to);
                // The new value blends the old one with DeltaTau. With P = 0.1, old 0.15 and
                // DeltaTau 1 it gives 0.135 + 0.1 = 0.235. Only from→to is written, not to→from.
                setTau(from, to, x * (1 - P) + P * DeltaTau);
            }
		}
	}
}
