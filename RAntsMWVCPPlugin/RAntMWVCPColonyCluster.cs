/*
 * Creates and configures the colonies that solve the cover problem, along with a 50-node
 * visualisation graph. Initialize lays out a random graph and builds the solver graph from it. It
 * then hands that graph to every colony and clears the step counters and best path, so a new run
 * starts from scratch.
 */
using System;
using RAntsPluginInterface.RAntSystem;

namespace RAntsMWVCPPlugin
{
    class RAntMWVCPColonyCluster : RAntAbstractColonyCluster
    {
        public RAntMWVCPColonyCluster()
        {
            CreateColonies(10);
            mVisualise = new RAntMWVCPVisualiseGraph(50);
        }
        public RAntMWVCPColonyCluster(int nNumberOfColonies)
            : base(nNumberOfColonies)
        {
            CreateColonies(nNumberOfColonies);
            mVisualise = new RAntMWVCPVisualiseGraph(50);

        }




        public override void CreateColonies(int nColonySize)
        {
            base.CreateColonies(nColonySize);
            mColonies = new RAntAbstractColony[NumberOfColonies];

            for (int i = 0; i < NumberOfColonies; i++)
            {
                // Every colony gets DefaultNumberOfAnts ants and is named by its index.
                mColonies[i] = new RAntMWVCPColony(DefaultNumberOfAnts);
                mColonies[i].Name = System.Convert.ToString(i);
                // Both halves of the colony list receive the same settings, so every colony runs
                // with pheromone correction and MinMax switched off.
                if (i < (NumberOfColonies + 1) / 2)
                {
                    mColonies[i].UsePeheromoneCorrection = false;
                    mColonies[i].CalculationInfo.MinMax = false;
                }
                else
                {
                    mColonies[i].UsePeheromoneCorrection = false;
                    mColonies[i].CalculationInfo.MinMax = false;
                }
            }
        }

        public override void Initialize(int i)
        {
            // CreateGraph must build the edges and weights before the RAntMWVCPGraph constructor
            // copies them.
            mVisualise.InitRandom();
            ((RAntMWVCPVisualiseGraph)mVisualise).CreateGraph();
            ResetCalculationsSteps();

            mGraph = new RAntMWVCPGraph(mVisualise);
            SetVisulaisation(mVisualise);
            SetGraph(mGraph);
            mCalcutaionSteps.Reset();
            ResetBestPath();
        }


        public override void Test()
        {
            mColonies[0].Test();
        }

    }
}
