/*
 * Travelling-salesman colony cluster. It uses a visualisation graph created with argument 70 and
 * builds one RAntTspColony per colony. Initialize creates random points, builds a TSP graph from
 * them, and gives both the graph and the visualisation to every colony.
 */
using System;

namespace RAntSystem.TSP
{
    class RAntTspColonyCluster:RAntAbstractColonyCluster
    {
        public RAntTspColonyCluster()
        {
            mVisualise = new RAntTspVisualiseGraph(70);
            CreateColonies(5);
        }

        public RAntTspColonyCluster(int nNumberOfColonies)
            : base(nNumberOfColonies)
        {
            mVisualise = new RAntTspVisualiseGraph(70);
            CreateColonies(nNumberOfColonies);
        }

        public override void CreateColonies(int nColonySize)
        {
            base.CreateColonies(nColonySize);

            mColonies = new RAntAbstractColony[NumberOfColonies];

            for (int i = 0; i < NumberOfColonies; i++)
            {
                mColonies[i] = new RAntTspColony(DefaultNumberOfAnts);
                mColonies[i].Name = Convert.ToString(i);
                // The first half of the colonies, rounded up, use pheromone correction. Example: 5
                // colonies give (5+1)/2 = 3, so colonies 0, 1 and 2.
                if (i < (NumberOfColonies + 1) / 2)
                    mColonies[i].UsePeheromoneCorrection = true;
                else
                    mColonies[i].UsePeheromoneCorrection = false;
            }
        }

        public override void Initialize(int i)
        {
            mVisualise.InitRandom();
            // The size-1 graph is resized by CreateFromKordList to the number of generated points.
            mGraph = new RAntTspGraph(1);
            mGraph.CreateFromKordList(mVisualise.GetPath());
            SetGraph(mGraph);
            SetVisulaisation(mVisualise);
        }
    }
}
