using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.CatalogManager.CoreLibrary.Collections.Backing;

namespace Zalvitec.CatalogManager.CoreLibrary.Collections
{
    /// <summary>
    /// A first-in first-out queue kept in its backing store, so that it outlives the process.
    /// </summary>
    public class PersistentQueue<T> : IQueue<T>
    {
        private readonly IQueueBacking<Guid, T> _backing;
        private readonly object _syncRoot = new object();

        public PersistentQueue(IQueueBacking<Guid, T> backing)
        {
            _backing = backing;
        }

        public T Dequeue()
        {
            lock (_syncRoot)
            {
                ItemWithId<Guid, T> first = _backing.First();
                _backing.RemoveItem(first.Id);
                return first.Item;
            }
        }

        public bool Empty()
        {
            lock (_syncRoot)
            {
                return !_backing.Any();
            }
        }

        public void Enqueue(T item)
        {
            lock (_syncRoot)
            {
                _backing.AddItem(new ItemWithId<Guid, T>(Guid.NewGuid(), item));
            }
        }

        public T Peek()
        {
            lock (_syncRoot)
            {
                return _backing.First().Item;
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            lock (_syncRoot)
            {
                return Snapshot(_backing.Select(i => i.Item).ToList()).GetEnumerator();
            }
        }

        // The workflow manager reads the enumerator back as an IEnumerable<T>: an iterator is both.
        private static IEnumerable<T> Snapshot(List<T> items)
        {
            foreach (T item in items)
            {
                yield return item;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
