using System;
using System.Drawing;

using RAntCommon;

namespace RAntSystem.MCS
{
	/// <summary>
	///SubclassRAntAbstractColonyCluster with specific method for MCS computation
	/// </summary>
	internal class RAntMCSColonyCluster : RAntAbstractColonyCluster
	{
		/// <summary>
		/// Constructor when the number of colonies isnt given
		/// </summary>
		public RAntMCSColonyCluster() 
		{
			// Create colonies with std. value
			CreateColonies(5);
		}

		/// <summary>
		/// Constructor when the number of colonies is given
		/// </summary>
		/// <param name="nNumberOfColonies">Number of colonies to create</param>
		public RAntMCSColonyCluster(int nNumberOfColonies) : base(nNumberOfColonies)
		{
			// Create colonies with given values
			CreateColonies(nNumberOfColonies);

			// Create visualisation object
			mVisualise = new RAntMCSVisualiseGraph(50);
		}

		/// <summary>
		/// Creates the colonies
		/// </summary>
		/// <param name="nColonySize">Size of the colony to create</param>
		public override void CreateColonies(int nColonySize)
		{
			// Create colonies
			base.CreateColonies(nColonySize);

			// Initiate array of colonies
			mColonies = new RAntAbstractColony[NumberOfColonies];

			// Walk through array and create colonies
			for(int i = 0; i < NumberOfColonies; i++)
			{
				// Create colony
				mColonies[i] = new RAntMCSColony(DefaultNumberOfAnts);

				// Give colony a name
				mColonies[i].Name = Convert.ToString(i);

				// Set the flag UsePheromoneCorrection for the first half of the colonies
				if(	i < (NumberOfColonies + 1) / 2)
				{
					// Indices below (NumberOfColonies + 1) / 2 get the correction, so an odd count
					// gives the extra colony to this half: with 5, colonies 0 to 2 use it and 3 to
					// 4 do not.
					mColonies[i].UsePeheromoneCorrection = true;
					mColonies[i].CalculationInfo.MinMax = false;
				}
				else 
				{
					// MinMax is off in both branches, so the halves differ only in pheromone
					// correction.
					mColonies[i].UsePeheromoneCorrection = false;
					mColonies[i].CalculationInfo.MinMax = false;
				}
			}
		}

		/// <summary>
		/// Initialize a new run
		/// </summary>
		/// <param name="i">Task-id</param>
		public override void Initialize(int i)
		{
			// Init random
			mVisualise.InitRandom();

			// Create the current graph for given id
			((RAntMCSVisualiseGraph)mVisualise).CreateGraph();

			// Reset step-calculations
			ResetCalculationsSteps();

			// Initialize mGraoh
			mGraph = new RAntMCSGraph(mVisualise);
			
			// Set references
			SetVisulaisation(mVisualise);
			// mGraph was built after CreateGraph, so both references handed on describe the same
			// run.
			SetGraph(mGraph);
		}


		/// <summary>
		/// Starts testfunction in subelements
		/// </summary>
		public override void Test() 
		{
			// Only the first colony is tested; an empty colony array throws here.
			mColonies[0].Test();
		}
	}
}
