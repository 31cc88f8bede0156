/*
 * Builds a set of TSP colonies that share one random point set, by default 70 points and 5
 * colonies. The first half of the colonies, rounded up, use pheromone correction. Initialize draws
 * new points, builds the graph from their coordinates, then calls SetGraph and SetVisulaisation.
 */
using System;
using RAntsPluginInterface;
using  RAntsPluginInterface.RAntSystem;

namespace RAntsTSPPlugin
{
	/// <summary>
	/// Summary description for RAntTspColonyCluster.
	/// </summary>
	internal class RAntTspColonyCluster : RAntAbstractColonyCluster
	{
		public RAntTspColonyCluster()
		{
			mVisualise=new RAntTspVisualiseGraph (70);
			CreateColonies (5);
		}
		public RAntTspColonyCluster(int nNumberOfColonies):base(nNumberOfColonies)
		{
			mVisualise=new RAntTspVisualiseGraph (70);
			CreateColonies (nNumberOfColonies);
		}
		public override void CreateColonies(int nColonySize)
		{
			base.CreateColonies(nColonySize);
			mColonies=new RAntAbstractColony[NumberOfColonies];//создание муравьиного сообщества
			for (int i=0;i<NumberOfColonies;i++)
			{
				mColonies[i]= new RAntTspColony(DefaultNumberOfAnts);//создание муравьиниого сообщества			
				mColonies[i].Name=Convert.ToString(i);
				// With 5 colonies, (5+1)/2 is 3, so colonies 0 to 2 use pheromone correction and
				// colonies 3 and 4 do not.
				if (i>=(NumberOfColonies+1)/2)mColonies[i].UsePeheromoneCorrection = false;
				else mColonies[i].UsePeheromoneCorrection = true;
			}
		}

		public override void Initialize(int i)
		{
			mVisualise.InitRandom();
			mGraph=new RAntTspGraph(1);
			mGraph.CreateFromKordList(mVisualise.GetPath());
			SetGraph (mGraph);
			SetVisulaisation (mVisualise);
		}
	}
}
