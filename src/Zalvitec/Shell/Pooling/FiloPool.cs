using System;
using System.Collections.Generic;
using System.Threading;
using Zalvitec.Logging;
using Zalvitec.Pooling;

namespace Zalvitec.Shell.Pooling
{
	/// <summary>
	/// A FILO pooling strategy. Items that stay in the pool longer than their maximum life are removed and disposed.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public sealed class FiloPool<T> : AbstractPool<T>
	{
		private readonly LinkedList<Zalvitec.Pooling.PoolNode<T>> items;
		private readonly TimeSpan maxLife;

		/// <summary>
		/// Create a FILO.
		/// </summary>
		/// <param name="maxLife">How long to maintain an object in this pool.</param>
		public FiloPool(TimeSpan maxLife)
		{
			this.maxLife = maxLife;
			this.items = new LinkedList<Zalvitec.Pooling.PoolNode<T>>();
		}
		
		/// <summary>
		/// Get the most recently added object from the pool. Throws if the pool is empty.
		/// </summary>
		/// <returns></returns>
		public override T Get() {
            lock (items) {
            	if (items.Count == 0)
            		throw new InvalidOperationException();
            	return Pop();
            }
		}
		
		/// <summary>
		/// Get the first element out of the pool (the most recently added one).
		/// </summary>
		private T Pop()
		{
			var node = items.First.Value;
			T item = node.Value;
			node.Dispose();
        	items.RemoveFirst();
        	return item;
		}
		
		/// <summary>
		/// Attempt to get an object from the pool.
		/// </summary>
		/// <param name="item">The object retrieved</param>
		/// <returns>True if the object was found. False otherwise.</returns>
		public override bool TryGet(out T item) {
			lock (items) {
            	if (items.Count == 0) {
                    item = default(T);
                    return false;
            	}
            	item = Pop();
            	return true;
			}
		}

		/// <summary>
		/// Put an object into the pool.
		/// </summary>
		/// <param name="obj"></param>
		public override void Put(T obj) {
			PoolNode<T> node = new PoolNode<T>(obj);

			lock (items)
				items.AddFirst(node);

			node.Timer = new Timer(delegate { RemoveExpired(node); }, null, maxLife, TimeSpan.Zero);
		}

        private void RemoveExpired(PoolNode<T> nodeToRemove)
        {
        	bool found = false;
        	try
        	{
				lock (items)
				{
					for(var n = items.Last; n != null; n = n.Previous)
						if (ReferenceEquals(n.Value, nodeToRemove))
						{
		                    items.Remove(n);
		                    found = true;
		                    break;
		                }
				}
        	}
        	finally
        	{
                if (found)
                    ItemDispose(nodeToRemove.Value);
                nodeToRemove.Dispose();
        	}
        }

        private static void DisposeItem(T item)
        {
            if (!Equals(item, default(T)) && item is IDisposable) {
                try {
                	Logger.Get().WriteMessage(String.Format("Disposing of expired item {0}", item));
                    ((IDisposable) item).Dispose();
                } catch (Exception e) {
                	Logger.Get().WriteMessage(String.Format("Dispose blew up with this error: {0}", e.Message));
                }
            }
        }
        
		private static void ItemDispose(T item)
		{
			var t = new Thread(() => DisposeItem(item)) {IsBackground = true};
			t.Start();
		}
	}
}
