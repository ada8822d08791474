/*
 * Base classes for domain entities that wrap a DTOBase and expose its identity and change state.
 * Property writes go through SetProperty, which sets the DTO property by reflection, marks the DTO
 * changed, raises PropertyChanged and calls OnChangeStateChanged when the state moved. Save
 * dispatches on the state to the Insert, Update or Delete hooks that subclasses override. The
 * generic subclass adds typed DTO access and deep copies.
 */
namespace Zalvitec.Common.Domain
{
    using System;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.ComponentModel;
    using System.Reflection;

    using Zalvitec.Common.Exceptions;
    using Zalvitec.Common.DTO;
    using Zalvitec.Common.Arguments;

    public abstract class BusinessEntity : 
		IBusinessEntity,
		INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the caller's DTO reference, not a copy, so changes made through that reference
        /// show up here.
        /// </summary>
        private DTOBase _activeDTO;
        /// <summary>
        /// Exposed through SyncRoot for callers that coordinate access; the class itself never
        /// locks it.
        /// </summary>
        private readonly object _syncRoot = new object();
		public event PropertyChangedEventHandler PropertyChanged;

        internal BusinessEntity(DTOBase baseDTO)
        {
            try
            {
                _activeDTO = baseDTO;
            }
            catch (SerializationException ex)
            {
                _activeDTO = null;
                throw new DeveloperException("DTO must be serializable.", ex);
            }
        }

        internal DTOBase ActiveDTO
        {
            get { return _activeDTO; }
        }

		public Guid ID
		{
			get { return _activeDTO.ID; }
			protected set { _activeDTO.ID = value; }
		}

        public DTOState ChangeState
        {
            get { return ActiveDTO.ChangeState; }
        }

        public bool IsEmpty
        {
            get { return ActiveDTO.ChangeState == DTOState.Empty; }
        }

        public bool IsActive
        {
            get { return ActiveDTO.IsActive; }
        }

        public bool IsDirty
        {
            get { return ActiveDTO.IsDirty; }
        }

        public bool IsPersisted
        {
            get { return ActiveDTO.IsPersisted; }
        }

		protected bool SetProperty(string propertyName, object newValue) {
			return SetProperty(propertyName, newValue, true, true, true);
		}

		/// <summary>
		/// Captures the state first so that the comparison after MarkChanged can detect a
		/// transition. For example, UnChanged becomes Changed and triggers OnChangeStateChanged,
		/// while a second write on a Changed entity does not. The property is found by name among
		/// public instance properties of the DTO's runtime type. Returns true whenever it does not
		/// throw.
		/// </summary>
		protected bool SetProperty(string propertyName, object newValue, bool setIfValueHasChanged, bool withValidation, bool raiseChangedEvent) {
			DTOState initialChangeState = ChangeState;
			// while we might want to do this faster in some scenarios, it would be better later on to pass this responsibility to the implementor of this class.
			PropertyInfo pi = _activeDTO.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);

			pi.SetValue(_activeDTO, newValue, null);
			_activeDTO.MarkChanged();

			if (raiseChangedEvent) {
				RaiseEventPropertyChanged(propertyName);
			}

			RaiseEventChangeStateChanged(initialChangeState);
			return true;
		}

		/// <summary>
		/// Calls the overridable hook before notifying external subscribers.
		/// </summary>
		protected void RaiseEventPropertyChanged(string propertyName) {
			OnPropertyChanged(propertyName);
			// The null check is needed because an event with no subscribers is null.
			if (null != PropertyChanged) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		protected virtual void OnPropertyChanged(string propertyName) {
		}

        /// <summary>
        /// Runs the hook only when the state differs from the captured one.
        /// </summary>
        protected virtual void RaiseEventChangeStateChanged(DTOState initialChangeState)
        {
            if (initialChangeState != ChangeState)
            {
                OnChangeStateChanged(initialChangeState);
            }
        }

        protected virtual void OnChangeStateChanged(DTOState initialChangeState)
        {
            // do nothing.
        }

		/// <summary>
		/// Same capture-then-compare pattern as SetProperty, but raises no PropertyChanged.
		/// </summary>
		protected void MarkChanged() {
			DTOState initialState = ChangeState;
			ActiveDTO.MarkChanged();
			RaiseEventChangeStateChanged(initialState);
		}

        /// <summary>
        /// Returns a deep clone, so changes the caller makes to it do not reach the wrapped DTO.
        /// </summary>
        protected DTOBase GetActiveDTOBaseCopy()
        {
            return (DTOBase)_activeDTO.Clone();
        }

        public object SyncRoot
        {
            get { return _syncRoot; }
        }

        /// <summary>
        /// Dispatches on the pending state but does not call MarkSaved, so the state after Save
        /// depends on the overridden hooks. With the default empty hooks, the entity stays dirty.
        /// </summary>
        public virtual void Save()
        {
            switch (_activeDTO.ChangeState)
            {
                case DTOState.Empty:
                // Empty and Deleted have nothing valid to persist, so both throw.
                case DTOState.Deleted:
                    throw new InvalidOperationException("The BusinessEntity.Save() method does not support invalid DTOStates.");
                case DTOState.ToBeAdded:
                    Insert();
                    break;
                case DTOState.Changed:
                    Update();
                    break;
                case DTOState.ToBeDeleted:
                    Delete();
                    break;
                case DTOState.UnChanged:
                    break;
                default:
                    throw new NotImplementedException("The BusinessEntity.Save() method does not support unknown DTOStates.");
            }
        }

        /// <summary>
        /// From Empty or ToBeAdded the DTO goes straight to Deleted, after which Save throws.
        /// </summary>
        public virtual void MarkToBeDeleted() {
			DTOState initialState = ChangeState;
			ActiveDTO.MarkToBeDeleted();
			RaiseEventChangeStateChanged(initialState);
        }

        protected virtual void Refresh()
        {
            throw new NotImplementedException("The BusinessEntity.Refresh() method is not supported.");
        }

        protected virtual void Insert()
        {
            // do nothing... or be overridden
        }

        protected virtual void Update()
        {
            // do nothing... or be overridden
        }

        protected virtual void Delete()
        {
            // do nothing... or be overridden
        }
    }

    /// <summary>
    /// Adds typed access to the wrapped DTO; T constrains the constructor argument.
    /// </summary>
    public abstract class BusinessEntity<T> : BusinessEntity where T : DTOBase
    {
        protected BusinessEntity(T baseDTO) : base(baseDTO)
        {
        }

        protected T DTO
        {
            // The as-cast succeeds because the base only stores the constructor argument, which is
            // a T.
            get { return ActiveDTO as T; }
        }

        public Type DTOType
        {
            // The runtime type, which may be a subclass of T.
            get { return ActiveDTO.GetType(); }
        }

        /// <summary>
        /// Virtual so that derived entities can return the copy under a more specific DTO type.
        /// </summary>
        public virtual T GetDTOCopy()
        {
            return GetActiveDTOBaseCopy() as T;
        }
    }
}
