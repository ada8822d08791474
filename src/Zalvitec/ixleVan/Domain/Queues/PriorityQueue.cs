using System.Collections.Generic;

namespace Zalvitec.ixleVan.Domain.Queues
{
    /// <summary>
    /// A queue that hands out the item of the highest priority first; items of equal priority in the order added.
    /// Remove() on an empty queue returns the default value.
    /// </summary>
    public class PriorityQueue<T> : QueueBase<T>
    {
        private readonly SortedDictionary<int, Queue<T>> _items = new SortedDictionary<int, Queue<T>>();

        public override void Add(T value)
        {
            Add(value, 0);
        }

        public void Add(T value, int priority)
        {
            lock (_monitor)
            {
                if (value == null && !_isNullAllowed)
                    return;
                // keys are stored negated so the highest priority comes first
                Queue<T> queue;
                if (!_items.TryGetValue(-priority, out queue))
                {
                    queue = new Queue<T>();
                    _items.Add(-priority, queue);
                }
                queue.Enqueue(value);
                ++_count;
            }
        }

        public override T Peek()
        {
            lock (_monitor)
            {
                foreach (Queue<T> queue in _items.Values)
                    return queue.Peek();
                return default(T);
            }
        }

        public override T Peek(int millisecondsTimout)
        {
            return Peek();
        }

        public override T Remove()
        {
            lock (_monitor)
            {
                foreach (KeyValuePair<int, Queue<T>> pair in _items)
                {
                    T value = pair.Value.Dequeue();
                    if (pair.Value.Count == 0)
                        _items.Remove(pair.Key);
                    --_count;
                    return value;
                }
                return default(T);
            }
        }

        public override T Remove(int millisecondsTimeout)
        {
            return Remove();
        }

        public override void Close()
        {
            lock (_monitor)
            {
                _isOpen = false;
            }
        }

        public override void Clear()
        {
            lock (_monitor)
            {
                _items.Clear();
                _count = 0;
            }
        }
    }
}
