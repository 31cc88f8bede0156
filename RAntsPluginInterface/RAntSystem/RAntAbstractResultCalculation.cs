/*
 * Keeps a growable log of (iteration, value) records and writes it as text, one "iteration value"
 * line per record. RAntAbstractResultData holds one record. RAntAbstractResultCalculation stores
 * records in an array and appends them with AddStep. It can save all records or only the newest,
 * either to a named file or to an open StreamWriter.
 */
using System;




namespace RAntsPluginInterface.RAntSystem
{
    public class RAntAbstractResultData
    {
        private Object mData;
        private int mIteration;

        public double dData
        {
            // The value is kept boxed in an object and unboxed here, so only a double may be
            // stored.
            get { return (double)mData; }
            set { mData = value; }
        }
        public int Iteration
        {
            get { return mIteration; }
            set { mIteration = value; }
        }

        public RAntAbstractResultData(int nIteration, double nData)
        {
            dData = nData;
            mIteration = nIteration;
        }

        public virtual void SaveToFile(string FileName)
        {
            // Creates or overwrites the named file, writes to it, then closes it.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(FileName);
            SaveToFile(sw);
            sw.Close();
        }

        public virtual void SaveToFile(System.IO.StreamWriter sw)
        {
            sw.Write(Iteration);
            sw.Write(" ");
            sw.WriteLine(dData);
        }
    }

    public class RAntAbstractResultCalculation
    {
        private RAntAbstractResultData[] mCalculationSteps;
        private int mNumberOfSteps;
        public RAntAbstractResultCalculation()
        {
            mNumberOfSteps = 0;
            mCalculationSteps = new RAntAbstractResultData[50];
        }
        public void Reset()
        {
            // Only the count is cleared; old records stay in the array and are overwritten by
            // later AddStep calls.
            mNumberOfSteps = 0;
        }

        public virtual void SaveToFile(string FileName)
        {
            System.IO.StreamWriter sw = new System.IO.StreamWriter(FileName);
            SaveToFile(sw);
            
            sw.Close();

           
        }
        public virtual void SaveToFile(System.IO.StreamWriter sw)
        {
                       
            for (int i = 0; i < mNumberOfSteps; i++)
            {
                mCalculationSteps[i].SaveToFile(sw);

            }
        }
        public void SaveToFileLastStep(string FileName)
        {
            System.IO.StreamWriter sw = new System.IO.StreamWriter(FileName);
            SaveToFileLastStep(sw);

            sw.Close();

        }
        //save last step
        public void SaveToFileLastStep(System.IO.StreamWriter sw)
        {

            // An empty log writes nothing.
            if (mNumberOfSteps > 0)
            {
                mCalculationSteps[mNumberOfSteps-1].SaveToFile(sw);
            }
        }


        public virtual void AddStep(RAntAbstractResultData NewStep)
        {
            // Grows by 50 slots when full, so the 51st step enlarges the array from 50 to 100.
            if (!(mNumberOfSteps < mCalculationSteps.Length))
                Array.Resize<RAntAbstractResultData>(ref mCalculationSteps, mCalculationSteps.Length + 50);
            mCalculationSteps[mNumberOfSteps] = NewStep;
            mNumberOfSteps++;
        } 
        public virtual void AddStep(int nIteration, double nValue)
        {
            AddStep( new RAntAbstractResultData(nIteration,nValue));
        }
        
        

    }
}
