using System;
using Zalvitec.Pooling;

namespace Zalvitec.Shell.Pooling
{
	/// <summary>
	/// Simple base class around disposable pattern implementation.
	/// </summary>
	public abstract class AbstractPool<T> : IPool<T>
	{
		#region IPool Members

		public abstract T Get();
		public abstract bool TryGet(out T item);
		public abstract void Put(T obj);

		#endregion
		
		#region IDisposable Members
		
		/// <summary>
		/// This reduces the chance of finalization actually occuring based off garbage collection, once the object is marked as Disposed.
		/// </summary>
		public void Dispose()
		{
			// Finalization is suppressed before cleanup so an explicitly disposed pool is never
			// finalized later.
			GC.SuppressFinalize(this);
			Dispose(true);
		}
		
		/// <summary>
		/// Finalizer for our disposable object.
		/// </summary>
		~AbstractPool()
		{
			// Passes false: overrides must not touch other managed objects on this path.
			Dispose(false);
		}
		
		/// <summary>
		/// Actual implementation of our disposable pattern, let derived classes easily add to the cleanup process.
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(bool disposing)
		{
		}
		
		#endregion
	}
}
