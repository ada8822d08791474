// Stands in for the Composite UI Application Block (CAB): Microsoft.Practices.CompositeUI.Utility.DataEventArgs.
using System;

namespace Microsoft.Practices.CompositeUI.Utility
{
	/// <summary>Event arguments carrying one value.</summary>
	public class DataEventArgs<TData> : EventArgs
	{
		private readonly TData data;

		public DataEventArgs(TData data)
		{
			this.data = data;
		}

		public TData Data
		{
			get { return data; }
		}

		public override string ToString()
		{
			return data == null ? String.Empty : data.ToString();
		}
	}
}
