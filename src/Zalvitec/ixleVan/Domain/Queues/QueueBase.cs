/*
 * Supplies the shared state and locking for generic queues. Subclasses implement adding, peeking,
 * removing with or without a timeout, closing and clearing. This base keeps the item count, the
 * open and null-allowed flags and one monitor object that every member here locks. RemoveAll and
 * ReleaseWaitingThreads are built from the abstract Remove and Close.
 */
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Exceptions;

namespace Zalvitec.ixleVan.Domain.Queues
{
    public abstract class QueueBase<T>
    {
        #region Public Fields

        public abstract void Add(T value);

        public abstract T Peek();

        public abstract T Peek(int millisecondsTimout);

        public abstract T Remove();

        public abstract T Remove(int millisecondsTimeout);

        public virtual T[] RemoveAll()
        {
            lock (_monitor)
            {
                // An empty queue gets the one shared empty array, so every empty call returns the
                // same instance. Otherwise Remove is called _count times while _monitor is held;
                // C# locks are re-entrant, so a Remove that locks _monitor again does not block
                // here.
                if (Count == 0)
                {
                    return _emptyObjectArray;
                }
                else
                {
                    T[] items = new T[_count];

                    for (int index = 0; index < items.Length; index++)
                    {
                        items[index] = Remove();
                    }

                    return items;
                }
            }
        }

        public abstract void Close();

        public virtual void Open()
        {
            lock (_monitor)
            {
                _isOpen = true;
            }
        }

        public void ReleaseWaitingThreads()
        {
            lock (_monitor)
            {
                // Close runs with the monitor held, and the prior open flag is put back
                // afterwards, so the queue stays open or closed as it was before the call.
                bool isOpen = _isOpen;

                Close();

                _isOpen = isOpen;
            }
        }

        public abstract void Clear();

        public bool IsOpen
        {
            get
            {
                bool result;

                lock (_monitor)
                {
                    result = _isOpen;
                }

                return result;
            }
        }

        public int Count
        {
            get
            {
                int result;

                lock (_monitor)
                {
                    result = _count;
                }

                return result;
            }
        }

        public bool IsNullAllowed
        {
            get
            {
                bool result;

                lock (_monitor)
                {
                    result = _isNullAllowed;
                }

                return result;
            }

            set
            {
                lock (_monitor)
                {
                    _isNullAllowed = value;
                }
            }
        }

        #endregion Public Methods

        #region Protected Methods

        protected QueueBase()
        {
        }

        #endregion Protected Methods

        #region Protected Classes

        /// <summary>
        /// A doubly linked node with a slot for a handed-over value and a flag recording whether
        /// one was set.
        /// </summary>
        protected sealed class WaitingThreadNode
        {
            #region Public Fields

            public T ReturnValue = default(T);
            public WaitingThreadNode Next;
            public WaitingThreadNode Previous;
            public bool ValueReturned;

            #endregion Public Fields
        }

        #endregion Protected Classes

        #region Protected Fields

        protected readonly T[] _emptyObjectArray = new T[0];
        protected int _count;
        protected bool _isNullAllowed;
        protected bool _isOpen = true;
        protected object _monitor = new object();

        #endregion Protected Fields
    }
}
