using System;
using Zalvitec.Pooling;

namespace Zalvitec.Shell.Pooling
{
	/// <summary>
	/// A factory for the FiloPool.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public sealed class FiloPoolFactory<T> : AbstractPoolFactory<T>
	{
		/// <summary>
		/// Every pool made by this factory gets this same maximum life.
		/// </summary>
		private readonly TimeSpan maxLife;
		
		/// <summary>
		/// Create a FiloPoolFactory
		/// </summary>
		/// <param name="maxLife">The maximum life of an item forced into the pool.</param>
		public FiloPoolFactory(TimeSpan maxLife)
		{
			// Stored unchecked; any TimeSpan is handed to each FiloPool.
			this.maxLife = maxLife;
		}

        #region IPoolFactory Members
        /// <summary>
        /// Create a FILO.
        /// </summary>
        /// <returns></returns>
        public override IPool<T> Create()	{ return new FiloPool<T>(maxLife); }
        #endregion
	}
}
