/*
 * Runs one ant's construction of a node cover on an RAntMCSGraph, using the ant framework in
 * RAntAbstract. StartIteration picks a random first node and calls RemoveNode on it.
 * LocalUpdateRule applies pheromone to each new step, and MoreMoves reports whether building
 * should continue. PathFoundUpdateRule then lays pheromone according to the finished path's cost.
 * Coverage state lives in the RAntMCSGraphPath, whose connections are copied from the graph in
 * SetGraph, so SetGraph must run before any iteration.
 */
using System;
using RAntCommon;

namespace RAntSystem.MCS
{
    class RAntMCS : RAntAbstract
    {
         
        public RAntMCSGraph MCSGraph
        {
            get
            {
                return (RAntMCSGraph)mGraph;
            }
        }
        public RAntMCS(int Size)
        {
            mPath = new RAntMCSGraphPath(Size);
        }
        public RAntMCS()
        {
            // The path buffer starts at 50 entries and grows as points are added.
            mPath = new RAntMCSGraphPath(50);
        }


        public override void CalculatePosibilities(int TestIndex)
        {
            double Sum = 0;

            double h;
            double t;
            


           
          
            // Builds a running total of heuristic^Alfa times tau^Beta over the free nodes and
            // stores each partial sum, so the array becomes cumulative. The second loop divides by
            // the total, so the last entry is 1. For weights 1 and 3 the entries are 1 and 4, then
            // 0.25 and 1.0, so each node owns a slice proportional to its weight.
            for (int i = 0; i < (mNumberOfFreeNodes ); i++)
            {
                h = Math.Pow(mGraph.getHeuristic(TestIndex, mFreeGraphNodes[i]), mParams.Alfa);
                t = Math.Pow(mGraph.getTau(TestIndex, mFreeGraphNodes[i]), mParams.Beta);
                Sum = Sum + t * h;

                mFreeGraphNodesPosibility[i] = Sum;
            }

            for (int i = 0; i < mNumberOfFreeNodes; i++)
            {
                mFreeGraphNodesPosibility[i] = mFreeGraphNodesPosibility[i] / Sum;
            }
        }

        public override void SetGraph(RAntAbstractGraph N)
        {
            // A graph that is not an RAntMCSGraph fails this cast with an InvalidCastException.
            mGraph = (RAntMCSGraph)N;
            InitNodes(mGraph.Size);

            ((RAntMCSGraphPath)mPath).SetConnections((RAntMCSGraph)N);
        }


        public override int LocalUpdateRule()
        {
          
          
             FillFreeNode( BestIndex);


             // Once the path holds at least two nodes, the edge between the previous node and the
             // newest one gets the local pheromone update.
             if (mPath.CurrentStep > 1)
             {
                int NewPoint = mPath.GetCurrentElement();
                int OldPoint = mPath.GetElement(mPath.CurrentStep - 2);

                mGraph.RefreshTauPoint(OldPoint, NewPoint,mParams.EvaporationLocal,mGraph.GetInitTau());
                
                
             }

            return 1;
        }




       

        public override int PathFoundUpdateRule()
        {
             double Value;



             Value = CalculatePathValue();

             // The deposit is 1/Value, so cheaper covers lay more pheromone; a path value of 50
             // deposits 0.02. An incomplete cover scores SizeOfGraph * 300 in the path class, so
             // it deposits little.
             if (Value > 0) mGraph.RefreshTau(mPath, 1 / Value, mParams.EvaporationGlobal);


            
            return 1;
            
        }

        public override bool MoreMoves()
        {
             
     
 
            if (((RAntMCSGraphPath)mPath).AllCovered())   return false;


            // Building stops once no edge is left uncovered, or after 500 steps.
            return (mPath.CurrentStep < 500);
             
        } 

        public override void StartIteration()
        {
            // The order matters. The graph's connections are restored before the path picks its
            // random start node. That node is then removed from the graph before the free-node
            // list is rebuilt from it.
            MCSGraph.ResetConnections();
            mPath.ResetPath(mGraph.Size);
            MCSGraph.RemoveNode(mPath.GetCurrentElement());
            
            InitNodes( mGraph.Size);

            FillFreeNode(mPath.GetCurrentElement());
        }

        public override void UpdateData()
        {
             MCSGraph.RemoveNode(mPath.GetCurrentElement());

        }

        public override void ResetPath()
        {
            mPath.Reset();

            MCSGraph.RemoveNode(mPath.GetCurrentElement());
            ((RAntMCSGraphPath)mPath).ClearCovered();
            mPath.Reset();
        }


        public override double CalculatePathValue()
        {
            ((RAntMCSGraphPath)mPath).CalculatePathValue(MCSGraph);
            return mPath.Value;
        }


        public double CalculateNodeValue()
        {
            return ((RAntMCSGraphPath)mPath).CalculateNodeValue(MCSGraph);
        }

        



        public virtual void Test()
        {
            
        } 

    }
}
