using System;
using System.Collections.Generic;

using VixCOMforNet = VixCOM;

using VIX.Enums;

namespace VIX
{
	/// <summary>
	/// Encapsulates the VM object snapshot handle and related functions
	/// </summary>
	public class Snapshot
	{
		/// <summary>
		/// Snapshot is not IDisposable. The finalizer only drops this reference.
		/// </summary>
		private VixCOMforNet.ISnapshot snapshotHandle = null;

		/// <summary>
		/// Internal constructor. Not intended for client use.
		/// </summary>
		/// <param name="handle"></param>
		internal Snapshot(VixCOMforNet.ISnapshot handle)
		{
			this.snapshotHandle = handle;
		}

		/// <summary>
		/// Disposing Finalizer
		/// </summary>
		~Snapshot()
		{
			this.snapshotHandle = null;
		}

		#region Public Properties

		/// <summary>
		/// Returns Snapshot Handle
		/// </summary>
		internal VixCOMforNet.ISnapshot Handle
		{
			get
			{
				return this.snapshotHandle;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Gets a snapshot child at a specified index.
		/// </summary>
		/// <param name="index">Index number.</param>
		/// <returns>The Snapshot object.</returns>
		public Snapshot GetChild(int index)
		{
			VixCOMforNet.ISnapshot tempHandle;
			// The index is not range-checked here. Any rejection comes back as the error code.
			ulong error = this.snapshotHandle.GetChild(index, out tempHandle);
			VixCOMWrapper.Instance.CheckForError(error);
			return new Snapshot(tempHandle);
		}

		/// <summary>
		/// Gets the number of child snapshots of a snapshot.
		/// </summary>
		/// <returns>Number of child snapshots.</returns>
		public int GetNumChildren()
		{
			int numChildren;
			// Pair this with GetChild to walk the snapshot tree.
			ulong error = this.snapshotHandle.GetNumChildren(out numChildren);
			VixCOMWrapper.Instance.CheckForError(error);
			return numChildren;
		}

		/// <summary>
		/// Gets the parent of a snapshot.
		/// </summary>
		/// <returns>Snapshot parent.</returns>
		public Snapshot GetParent()
		{
			VixCOMforNet.ISnapshot tempHandle;
			ulong error = this.snapshotHandle.GetParent(out tempHandle);
			VixCOMWrapper.Instance.CheckForError(error);
			// A root snapshot reports success with a null parent. It is turned into an exception
			// here, so this method never returns null.
			if (tempHandle == null)
			{
				throw new System.InvalidOperationException("You can't use this method on a root snapshot.");				
			}
			return new Snapshot(tempHandle);
		}

		/// <summary>
		/// For each property ID passed in it will return the property value.
		/// </summary>
		/// <param name="propertyIDs">Desired property.</param>
		/// <returns>The property values.</returns>
		public List<object> GetProperties(VIX_PROPERTY[] propertyIDs)
		{
			// One value comes back per property ID, in the order they were requested.
			return VixCOMWrapper.Instance.GetProperties((VixCOMforNet.IVixHandle)snapshotHandle, propertyIDs);
		}

		#endregion
	}
}
