using System;
using System.Collections.Generic;
using Zalvitec.Shell.Pooling;

namespace Zalvitec.Pooling
{
	/// <summary>
	/// This defines a simple manager for pooled objects. Upon a get request, the Pool manager will create a pool
	/// for callers once when a new key and pooling combination comes in the door, to reduce overhad when the
	/// number of pools is small, and the number of gets/puts to each pool is high.
	/// 
	/// Objects are removed from a pool by getting them through the indexer or TryGet, and inserted by
	/// setting them through the indexer.
	/// </summary>
	/// <typeparam name="TKey">The key for the pool.</typeparam>
	/// <typeparam name="TObj">The object type contained in the pool.</typeparam>
	public class PoolManager<TKey, TObj>
	{
		// our pool map, mapping keys to ObjectPools
		private readonly Dictionary<TKey, IPool<TObj>> pools;

		/// <summary>
		/// Construct a pool manager.
		/// </summary>
		/// <param name="factory">The pool factory used to generate new pools on a get().</param>
		public PoolManager(AbstractPoolFactory<TObj> factory) {
			if (factory == null) throw new ArgumentNullException("factory");
			this.factory = factory;
			pools = new Dictionary<TKey, IPool<TObj>>();
		}
		
		private readonly AbstractPoolFactory<TObj> factory;

		/// <summary>
		/// Lookup a strategy based off the key, or create if it doesn't exist.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public TObj this[TKey key]
		{
			get
			{
				var pool = GetPoolingStrategy(key);
				return pool.Get();
			}
			set {
				var pool = GetPoolingStrategy(key);
				pool.Put(value);
			}
		}
		
		/// <summary>
		/// Get a strategy based off key.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		private IPool<TObj> GetPoolingStrategy(TKey key)
		{
			IPool<TObj> pool;
			lock (pools) {
				if (!pools.TryGetValue(key, out pool))
					pools[key] = pool = factory.Create();
			}
			return pool;
		}

		/// <summary>
		/// Attempt to get an object from the pool.
		/// </summary>
		/// <param name="key">The lookup key to the pool.</param>
		/// <param name="item">The item being found</param>
		/// <returns>True if the object was found, false otherwise.</returns>
		public bool TryGet(TKey key, out TObj item)
		{
			var pool = GetPoolingStrategy(key);
			return pool.TryGet(out item);
		}

		/// <summary>
		/// Gets the list of keys in various pools.
		/// </summary>
		/// <returns>The list of keys in the pool.</returns>
		public List<TKey> GetAllKeys()
		{
			List<TKey> poolKeys = new List<TKey>();

			lock (pools) {
				foreach (KeyValuePair<TKey, IPool<TObj>> poolMapping in pools)
					poolKeys.Add(poolMapping.Key);
			}

			return poolKeys;
		}
	}
}
