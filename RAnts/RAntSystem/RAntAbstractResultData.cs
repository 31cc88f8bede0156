using System.IO;

namespace RAntSystem
{
	/// <summary>
	/// Base class for results that could be saved
	/// </summary>
	internal class RAntAbstractResultData
	{
		/// <summary>
		/// Private variables
		/// </summary>
		private object mData;
		private int mIteration;

		/// <summary> 
		/// Getter/Setter dData (Cost of the Path) 
		/// </summary>
		public double dData
		{
			set 
			{
				mData = value;
			}
			get 
			{
				// The setter always stores a boxed double and the constructor always sets it, so
				// this unboxing cast holds.
				return (double)mData;
			}
		}

		/// <summary> 
		/// Getter/Setter for iteration
		/// </summary>
		public int Iteration
		{
			set
			{
				mIteration = value;
			}
			get
			{
				return mIteration;
			}
		}

		/// <summary>
		/// Constructor for the class
		/// </summary>
		/// <param name="nIteration">Iteration on success</param>
		/// <param name="nData">Data to save</param>
		public RAntAbstractResultData(int nIteration, double nData)
		{
			dData = nData;
			mIteration = nIteration;
		}

		/// <summary>
		/// Saves data to a specific file
		/// </summary>
		/// <param name="FileName">Complete path, name and extension of the file</param>
		public virtual void SaveToFile(string FileName)
		{
			StreamWriter sw;

			// Create stream-object
			sw = new StreamWriter(FileName);
      
			// Save 
			this.SaveToFile(sw);

			// Close stream
			sw.Close();
		}

		/// <summary>
		/// store the variables into the streamwriter
		/// </summary>
		/// <param name="sw">streamwriter</param>
		public virtual void SaveToFile(StreamWriter sw)
		{
			// Write data to stream
			sw.Write(Iteration);
			sw.Write(" ");
			// Writes one line "iteration cost", e.g. "12 3.5"; the number is formatted with the
			// writer's culture.
			sw.WriteLine(dData);
		}
	}
}
