/*
 * Base class for serializable data transfer objects; each one tracks its persistence state as a
 * DTOState and carries a Guid identity. The Mark methods form a small state machine. A change
 * moves Empty to ToBeAdded and UnChanged to Changed, saving settles pending work into UnChanged,
 * and deletion goes through ToBeDeleted to Deleted on save. RollbackChangeState undoes one pending
 * step, and IsPersisted, IsActive and IsDirty test the state against masks. Clone makes a deep
 * copy through a binary round trip, and ToXml/FromXml convert the concrete type to and from XML.
 */
namespace Zalvitec.Common.DTO
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Xml.Serialization;
    using System.Xml;

    [Serializable]
    public abstract class DTOBase
    {
        private Guid _dtoGuid;
        /// <summary>
        /// Every constructor overwrites this initializer.
        /// </summary>
        private DTOState _state = DTOState.Empty;

        /// <summary>
        /// Starts Empty with a freshly generated Guid.
        /// </summary>
        protected DTOBase() : this(DTOState.Empty)
        {
        }

        protected DTOBase(DTOState state)
		{
			_state = state;
		    _dtoGuid = Guid.NewGuid();
		}

        /// <summary>
        /// Keeps the supplied identity and starts Empty.
        /// </summary>
        protected DTOBase(Guid id)
		{
			_state = DTOState.Empty;
            _dtoGuid = id;
		}


        public DTOState ChangeState
        {
            get { return _state; }
        }

        /// <summary>
        /// Private writable alias of the state; only the Mark methods and RollbackChangeState
        /// change it, while the public ChangeState stays read-only.
        /// </summary>
        private DTOState MyChangeState
        {
            get { return _state; }
            set { _state = value; }
        }

        public Guid ID
        {
            get { return _dtoGuid; }
            // Public setter, so any caller can reassign the identity after construction.
            set { _dtoGuid = value; }
        }

        public bool IsPersisted
        {
            // Persisted means UnChanged, Changed or ToBeDeleted: those members are ORed into one
            // mask and the test checks for any overlap with the current state, so Empty, ToBeAdded
            // and Deleted give false.
            get { return (ChangeState & (DTOState.UnChanged | DTOState.Changed | DTOState.ToBeDeleted)) > 0; }
        }

        public bool IsActive
        {
            // Active excludes Empty, ToBeDeleted and Deleted.
            get { return (ChangeState & (DTOState.ToBeAdded | DTOState.UnChanged | DTOState.Changed)) > 0; }
        }

        public bool IsDirty
        {
            // Dirty means Save has work to do (an insert, update or delete); UnChanged, Empty and
            // Deleted are not dirty.
            get { return (ChangeState & (DTOState.ToBeAdded | DTOState.Changed | DTOState.ToBeDeleted)) > 0; }
        }

        /// <summary>
        /// Only Empty and UnChanged move; every other known state is kept. For example, Empty
        /// becomes ToBeAdded and a second call leaves it ToBeAdded, while a ToBeDeleted object
        /// stays ToBeDeleted.
        /// </summary>
        public void MarkChanged()
        {
            switch (ChangeState)
            {
                case DTOState.Empty:
                    MyChangeState = DTOState.ToBeAdded;
                    break;
                case DTOState.ToBeAdded:
                    break;
                case DTOState.UnChanged:
                    MyChangeState = DTOState.Changed;
                    break;
                case DTOState.Changed:
                    break;
                case DTOState.ToBeDeleted:
                    break;
                case DTOState.Deleted:
                    break;
                default:
                    throw new NotImplementedException("The DTOBase.Changed() method does not support unknown DTOStates.");
            }
        }

        /// <summary>
        /// Called after persistence: a pending add or update collapses to UnChanged, a pending
        /// delete becomes Deleted, and saving an already Deleted object throws.
        /// </summary>
        public void MarkSaved()
        {
            switch (MyChangeState)
            {
                // Empty goes straight to UnChanged here without passing through ToBeAdded.
                case DTOState.Empty:
                    MyChangeState = DTOState.UnChanged;
                    break;
                case DTOState.ToBeAdded:
                    MyChangeState = DTOState.UnChanged;
                    break;
                case DTOState.Changed:
                    MyChangeState = DTOState.UnChanged;
                    break;
                case DTOState.ToBeDeleted:
                    MyChangeState = DTOState.Deleted;
                    break;
                case DTOState.Deleted:
                    throw new InvalidOperationException("The DTOBase.Saved() method does not support invalid DTOStates (Deleted).");
                case DTOState.UnChanged:
                    break;
                default:
                    throw new NotImplementedException("The DTOBase.Saved() method does not support unknown DTOStates.");
            }
        }

        /// <summary>
        /// Objects in Empty or ToBeAdded skip ToBeDeleted and go straight to Deleted; UnChanged or
        /// Changed objects wait in ToBeDeleted until MarkSaved. Marking twice throws.
        /// </summary>
        public void MarkToBeDeleted()
        {
            switch (MyChangeState)
            {
                case DTOState.Empty:
                    MyChangeState = DTOState.Deleted;
                    break;
                case DTOState.ToBeAdded:
                    MyChangeState = DTOState.Deleted;
                    break;
                case DTOState.UnChanged:
                    MyChangeState = DTOState.ToBeDeleted;
                    break;
                case DTOState.Changed:
                    MyChangeState = DTOState.ToBeDeleted;
                    break;
                case DTOState.ToBeDeleted:
                    throw new InvalidOperationException("The DTOBase.MarkToBeDeleted() method does not support deleting items that are already marked for deletion.");
                case DTOState.Deleted:
                    throw new InvalidOperationException("The DTOBase.MarkToBeDeleted() method does not support deleting items that are already deleted.");
                default:
                    throw new NotImplementedException("The DTOBase.MarkToBeDeleted() method does not support unknown DTOStates.");
            }
        }

        /// <summary>
        /// Only a Deleted object can be restored; every other state throws
        /// InvalidOperationException.
        /// </summary>
        public void MarkToBeUnDeleted()
        {
            switch (MyChangeState)
            {
                case DTOState.Empty:
                    throw new InvalidOperationException("The DTOBase.MarkToBeDeleted() method does not support deleting items that are already deleted.");
                case DTOState.ToBeAdded:
                    throw new InvalidOperationException("The DTOBase.MarkToBeDeleted() method does not support deleting items that are already deleted.");
                case DTOState.UnChanged:
                    throw new InvalidOperationException("The DTOBase.MarkToBeDeleted() method does not support deleting items that are already deleted.");
                case DTOState.Changed:
                    throw new InvalidOperationException("The DTOBase.MarkToBeDeleted() method does not support deleting items that are already deleted.");
                case DTOState.ToBeDeleted:
                    throw new InvalidOperationException("The DTOBase.MarkToBeDeleted() method does not support deleting items that are already marked for deletion.");
                case DTOState.Deleted:
                    // Becomes Changed rather than UnChanged, so a later Save treats it as an
                    // update.
                    MyChangeState = DTOState.Changed;
                    break;
                default:
                    throw new NotImplementedException("The DTOBase.MarkToBeDeleted() method does not support unknown DTOStates.");
            }
        }

        /// <summary>
        /// Only Empty may become UnChanged this way; every other state throws.
        /// </summary>
        public void MarkUnchanged()
        {
            switch (MyChangeState)
            {
                case DTOState.Empty:
                    MyChangeState = DTOState.UnChanged;
                    break;
                case DTOState.ToBeAdded:
                    throw new InvalidOperationException("The DTOBase.MarkUnChanged() method does not support marking a dto unchanged from state 'ToBeAdded'.");
                case DTOState.UnChanged:
                    throw new InvalidOperationException("The DTOBase.MarkUnChanged() method does not support marking a dto unchanged from state 'UnChanged'.");
                case DTOState.Changed:
                    throw new InvalidOperationException("The DTOBase.MarkUnChanged() method does not support marking a dto unchanged from state 'Changed'.");
                case DTOState.ToBeDeleted:
                    throw new InvalidOperationException("The DTOBase.MarkUnChanged() method does not support marking a dto unchanged from state 'ToBeDeleted'.");
                case DTOState.Deleted:
                    throw new InvalidOperationException("The DTOBase.MarkUnChanged() method does not support marking a dto unchanged from state 'Deleted'.");
                default:
                    throw new NotImplementedException("The DTOBase.MarkUnChanged() method does not support unknown DTOStates.");
            }
        }

        /// <summary>
        /// Undoes one pending step: ToBeAdded goes back to Empty, and Changed or ToBeDeleted go
        /// back to UnChanged. Empty and UnChanged stay, and Deleted throws. Only the state is
        /// restored; property values already written to the DTO stay as they are.
        /// </summary>
        public void RollbackChangeState()
        {
            switch(MyChangeState)
            {
                case DTOState.ToBeAdded:
                    MyChangeState = DTOState.Empty;
                    break;
                case DTOState.Changed:
                    MyChangeState = DTOState.UnChanged;
                    break;
                case DTOState.ToBeDeleted:
                    MyChangeState = DTOState.UnChanged;
                    break;
                case DTOState.Deleted:
                    throw new InvalidOperationException("The DTOBase.RollbackChangeState() method does not support rollback from state 'Deleted'.");
                case DTOState.Empty:
                case DTOState.UnChanged:
                    break;
                default:
                    throw new NotImplementedException("The DTOBase.RollbackChangeState() method does not support unknown DTOStates.");
            }
        }

        /// <summary>
        /// Deep copy that includes ID and change state; every field of the concrete type must be
        /// serializable, or Serialize throws.
        /// </summary>
        public virtual object Clone()
        {
            return ObjectCopy(this);
        }

        private static object ObjectCopy(object obj)
        {
            MemoryStream ms = null;
            try
            {
                // Initial capacity only; the stream grows as needed for larger objects.
                ms = new MemoryStream(50000);
                // The Clone streaming context lets serialization callbacks and ISerializable types
                // tell a copy apart from other serialization.
                BinaryFormatter bf = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.Clone));
                bf.Serialize(ms, obj);
                // Rewinds to the start, since Serialize leaves the position at the end of the
                // written data.
                ms.Seek(0, SeekOrigin.Begin);
                return bf.Deserialize(ms);
            }
            finally
            {
                if (ms != null)
                {
                    ms.Close();
                }
            }
        }

        #region Xml Related Methods

        public virtual string ToXml()
        {

			// Uses the runtime type, so subclass properties are written. XmlSerializer writes only
			// public read/write members, so ChangeState, which has no public setter, is not
			// included, while ID is. The concrete type needs a public parameterless constructor.
			XmlSerializer xmlSerializer = new XmlSerializer(GetType());
			using (StringWriter xmlStringWriter = new StringWriter())
			{
				xmlSerializer.Serialize(new XmlTextWriter(xmlStringWriter), this);
				return xmlStringWriter.ToString();
			}
		}

		/// <summary>
		/// Returns a new instance and leaves this one unchanged. The result comes from the
		/// parameterless constructor path, so its state is Empty, and its ID is then replaced by
		/// the one in the XML when present.
		/// </summary>
		public virtual DTOBase FromXml(string xmlStringToTurnIntoObject)
		{
			if (xmlStringToTurnIntoObject == null)
			{
				return null;
			}

			using (StringReader stringReader = new StringReader(xmlStringToTurnIntoObject))
			{
				XmlTextReader xmlTextReader = new XmlTextReader(stringReader);
				// With no resolver, external DTDs and entities referenced by the input are not
				// fetched.
				xmlTextReader.XmlResolver = null;

				XmlSerializer serializer = new XmlSerializer(GetType());
				// The as-cast yields null if the deserialized object is not a DTOBase.
				return serializer.Deserialize(xmlTextReader) as DTOBase;
			}
		}

		#endregion
    }
}
