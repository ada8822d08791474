/*
 * Holds the identifying details of one lock: name, type, category, id, owner, data and timeout.
 * Lock state and extra settings are forwarded to an attached ILockImplementation. Plain fields are
 * read and written under a private sync object. Count, MaxCount, MaxRetries, RetryWaitPeriod and
 * HostConnection instead live in the implementation's named-property store through GetProperty and
 * SetProperty, so they hold values only once Implementation is set. Status, IsLocked and
 * CanDestroy also ask the implementation, and fall back to unlocked and destroyable when none is
 * attached. Clone copies the descriptor fields into a new instance that shares the same
 * implementation object.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Zalvitec.ixleVan.Locks.Interfaces;
using Zalvitec.Common.DTO.Authorization.Vmware;


namespace Zalvitec.ixleVan.Locks.Implementations
{
    internal class LockDescriptor : ILockDescriptor, IDisposable
    {
        /// <summary>
        /// Guards the backing fields below; every locked accessor in this class uses this object,
        /// not LockObj.
        /// </summary>
        private readonly object _syncRoot = new object();
        private string _name;
        private string _type;
        private string _category;
        private string _description;
        private string _lockdata;
        /// <summary>
        /// Each new descriptor starts with a fresh random Guid as its Id; factories and the copy
        /// constructor may replace it, and the property accepts any object, not only a Guid.
        /// </summary>
        private object _id = Guid.NewGuid();
        private object _owner;
        private bool _waitTillAcquired;
        private int _timeout = -1;
        private ILockImplementation _lockImplementation;
        private readonly object _lockobj = new object();
        /// <summary>
        /// Readonly list: the Children setter refills this same instance rather than replacing it,
        /// so references handed out earlier see the new contents.
        /// </summary>
        private readonly List<IChildDescriptor> _children = new List<IChildDescriptor>();

        internal LockDescriptor()
        {
        }

        /// <summary>
        /// Copy constructor used by Clone; a null source leaves the new descriptor with default
        /// fields and a fresh Id. Implementation is copied by reference, so both descriptors drive
        /// the same underlying lock, while Children, Start and End are not copied.
        /// </summary>
        private LockDescriptor(ILockDescriptor descriptor)
        {
            if (descriptor == null)
                return;

            Id = descriptor.Id;
            Name = descriptor.Name;
            Type = descriptor.Type;
            Category = descriptor.Category;
            Description = descriptor.Description;
            TimeOut = descriptor.TimeOut;
            WaitTillAcquired = descriptor.WaitTillAcquired;
            Implementation = descriptor.Implementation;
            Data = descriptor.Data;
            Owner = descriptor.Owner;
        }

        #region ILockDescriptor Members

        private object SyncRoot { get { return _syncRoot; } }
		
		/// <summary>
		/// Stored in the implementation's property bag under the key HostConnection; reads give
		/// null when no implementation is set or the stored value is not a HostConnectionDTO.
		/// </summary>
		public HostConnectionDTO HostConnection
		{
			get { return GetProperty("HostConnection") as HostConnectionDTO; }
			set { SetProperty("HostConnection", value); }
		}

		public bool HasHostConnection
		{
			get { return (bool) GetProperty("HasHostConnection"); }
		}

        public int Count
        {
            // Uses the lowercase key "count", unlike the other keys; the int cast unboxes whatever
            // the implementation returns, so a null result (for example with no implementation)
            // throws NullReferenceException.
            get { return (int)GetProperty("count"); }
            set { SetProperty("count", value); }
        }

        public int MaxCount
        {
            get { return (int)GetProperty("MaxCount"); }
            set { SetProperty("MaxCount", value); }
        }

        public object Id
        {
            get { lock (SyncRoot) { return _id; } }
            set { lock (SyncRoot) { _id = value; } }
        }

        public string Name
        {
            get { lock (SyncRoot) { return _name; } }
            set { lock (SyncRoot) { _name = value; } }
        }

        public string Data
        {
            get { lock (SyncRoot) { return _lockdata; } }
            set { lock (SyncRoot) { _lockdata = value; } }
        }

        public string Type
        {
            get { lock (SyncRoot) { return _type; } }
            set { lock (SyncRoot) { _type = value; } }
        }

        public string Category
        {
            get { lock (SyncRoot) { return _category; } }
            set { lock (SyncRoot) { _category = value; } }
        }

        public string Description
        {
            get { lock (SyncRoot) { return _description; } }
            set { lock (SyncRoot) { _description = value; } }
        }

        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public TimeSpan LockHeld
        {
            // Plain difference of End and Start; e.g. Start 10:00:00 and End 10:00:05 give 5
            // seconds. Neither is set in this class, so both default to DateTime.MinValue and the
            // result is zero until a caller fills them.
            get { return End - Start; }
        }

        public object Owner
        {
            get { lock (SyncRoot) { return _owner; } }
            set { lock (SyncRoot) { _owner = value; } }
        }

        public bool WaitTillAcquired
        {
            get { lock (SyncRoot) { return _waitTillAcquired; } }
            set { lock (SyncRoot) { _waitTillAcquired = value; } }
        }

		public LockStatus Status
		{
			get 
			{
				lock (SyncRoot)
				{
					// Derived only from IsLocked; Monitor locks are re-entrant for the same
					// thread, so IsLocked taking SyncRoot again here does not block.
					return IsLocked ? LockStatus.Locked : LockStatus.Unlocked;
				}
			}
		}

		public bool IsLocked
		{
			get
			{
				// Starts false so a descriptor without an implementation reports Unlocked.
				bool isLocked = false;
				lock (SyncRoot)
				{
					if (Implementation != null)
					{
						isLocked = Implementation.IsLocked;
					}
				}
				return isLocked;
			}
		}

		public bool IsUnlocked
		{
			get { return !IsLocked; }
		}

        public int TimeOut
        {
            get { lock (SyncRoot) { return _timeout; } }
            set { lock (SyncRoot) { _timeout = value; } }
        }

        public int MaxRetries
        {
            get { return (int)GetProperty("MaxRetries"); }
            set { SetProperty("MaxRetries", value); }
        }

        public int RetryWaitPeriod
        {
            get { return (int)GetProperty("RetryWaitPeriod"); }
            set { SetProperty("RetryWaitPeriod", value); }
        }

        public bool CanDestroy
        {
            get
            {
                lock (SyncRoot)
                {
                    // With no implementation nothing is held, so the descriptor counts as
                    // destroyable.
                    bool canDestroy = true;
                    if (Implementation != null)
                    {
                        canDestroy = Implementation.CanDestroy;
                    }
                    return canDestroy;
                }
            }
        }

        public object LockObj
        {
            // Separate from SyncRoot and not locked anywhere in this class; it gives callers a
            // per-descriptor object to lock on.
            get { return _lockobj; }
        }

        public ILockImplementation Implementation
        {
            get { return _lockImplementation; }
            set
            {
                // Null assignments are ignored, so once set the implementation can be replaced but
                // never cleared; this keeps the copy constructor from wiping anything when the
                // source has none.
                if (value != null)
                    _lockImplementation = value;
            }
        }

        public object GetProperty(string name)
        {
            object property = null;
            // Null or empty names yield null without touching the implementation.
            if (String.IsNullOrEmpty(name))
            {
                return null;
            }

            if (Implementation != null)
            {
                property = Implementation.GetProperty(name);
            }
            return property;
        }

        public void SetProperty(string name, object value)
        {
            if (String.IsNullOrEmpty(name))
            {
                return;
            }

            if (Implementation != null)
            {
                Implementation.SetProperty(name, value);
            }
        }

        public List<IChildDescriptor> Children
        {
            // Returns the live list, not a copy; the lock covers only reading the reference, so
            // callers that change the list must coordinate among themselves.
            get { lock (SyncRoot) { return _children; } }

            set
            {
                lock (SyncRoot)
                {
                    // Clear runs before AddRange on the same list, so a null value makes AddRange
                    // throw ArgumentNullException after the old children are already gone.
                    _children.Clear();
                    _children.AddRange(value);
                }
            }
        }

        public ILockDescriptor Clone()
        {
            return new LockDescriptor(this);
        }

        public void Add(IChildDescriptor child)
        {
            _children.Add(child);
        }

        public void Clear()
        {
            _children.Clear();
        }

        /// <summary>
        /// Merges only the timeout and the implementation state from another descriptor; name,
        /// type, id and the other fields stay as they were. A null descriptor is a no-op.
        /// </summary>
        public void Update( ILockDescriptor descriptor )
        {
            if (descriptor == null)
            {
                return;
            }

            TimeOut = descriptor.TimeOut;
            if (Implementation != null)
            {
                Implementation.Update(descriptor.Implementation);
            }
        }

        /// <summary>
        /// Builds a one-line summary; e.g. name "vm1", no description, type "VirtualType", category
        /// "VirtualMachineType" gives "(vm1, VirtualType, VirtualMachineType)  WaitTillAcquired:
        /// False  HashCode: n", then the implementation text if any, then "Id: " and the id.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("(" + Name);
            if (!String.IsNullOrEmpty(Description))
            {
                stringBuilder.Append(", " + Description);
            }
            stringBuilder.Append(", " + Type);
            if (!String.IsNullOrEmpty(Category))
            {
                stringBuilder.Append(", " + Category + ")");
            }
            else
            {
                stringBuilder.Append(")");
            }

            stringBuilder.Append("  WaitTillAcquired: " + WaitTillAcquired);
            stringBuilder.Append("  HashCode: " + GetHashCode());
            if (Implementation != null)
            {
                stringBuilder.Append(" LockImpl: ");
                stringBuilder.Append(Implementation.ToString());
            }
            stringBuilder.Append("Id: " + Id);
            return stringBuilder.ToString();
        }

		public void Dispose()
		{
			// Only empties the child list; the implementation is left as it is and is not disposed
			// here.
			_children.Clear();
		}
        #endregion
    }
}
