using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Runtime.CompilerServices;
using System.Diagnostics;

namespace Zalvitec.ixleVan.Domain
{
	[Serializable]
	public abstract class EntityBase : INotifyPropertyChanged
	{
		protected EntityBase()
		{

		}
		#region Fields

		private Guid _id = Guid.Empty;

		[NonSerialized]
		private object _syncRoot = new object();

		private bool _isNew = true;
		private bool _isDirty = true;
		private bool _isDeleted;

		[NonSerialized]
		private PropertyChangedEventHandler _nonSerializableHandlers;

		private PropertyChangedEventHandler _serializableHandlers;

		#endregion

		#region Operators

		/// <summary>
		/// Creates a clone of the current entity object instance.
		/// </summary>
		public object Clone()
		{
			return Clone(this);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets/sets an <see cref="T:System.Guid"/> value representing the unique id of the current entity object.
		/// </summary>
		public Guid ID
		{
			get { return this._id; }
			set 
			{
				if (!this._id.Equals(value))
				{
					this._id = value;
					this.PropertyHasChanged("ID");
				}
			}
		}

		/// <summary>
		/// Gets an <see cref="System.Object"/> instance that can be used by client code
		/// to synchronize access to the current entity object.
		/// </summary>
		public object SyncRoot
		{
			get { return this._syncRoot; }
		}

		/// <summary>
		/// Gets a value indicating whether the current entity describes a new
		/// object, inserted at an arbitrary point in time.
		/// </summary>
		[Browsable(false)]
		public bool IsNew
		{
			get { return this._isNew; }
		}

		/// <summary>
		/// Gets a value indicating whether
		/// the current entity object is marked for deletion.
		/// </summary>
		[Browsable(false)]
		public bool IsToBeDeleted
		{
			get { return this._isDeleted; }
		}

		[Browsable(false)]
		public virtual bool IsDirty
		{
			get { return this._isDirty; }
		}

		#endregion

		#region Events

		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				// If we are talking about a convential method (i.e. not anonymous delegate or lambda expression)
				if (value.Method.IsPublic)
				{
					// Does the method live in a serializable class or is it declared as static?
					if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
					{
						this._serializableHandlers += value;	// Serializable normal method
						return;
					}
				}

				this._nonSerializableHandlers += value;			// Non-serializable method
			}

			remove
			{
				// If we are talking about a convential method (i.e. not anonymous delegate or lambda expression)
				if (value.Method.IsPublic)
				{
					// Does the method live in a serializable class or is it declared as static?
					if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
					{
						this._serializableHandlers -= value;	// Serializable normal method
						return;
					}
				}

				this._nonSerializableHandlers -= value;			// Non-serializable method
			}
		}

		#endregion

		#region Virtual methods

		/// <summary>
		/// Refreshes the current entity object.
		/// </summary>
		public virtual void Refresh()
		{
			throw new NotImplementedException("The EntityBase.Refresh() method is not supported.");
		}

		/// <summary>
		/// Persists the changes to the current entity as a new object into the underlying data source.
		/// </summary>
		public virtual void Insert()
		{
			throw new NotImplementedException("The EntityBase.Insert() method is not supported.");
		}

		/// <summary>
		/// Persists the changes made to the current entity into the underlying data source.
		/// </summary>
		public virtual void Update()
		{
			throw new NotImplementedException("The EntityBase.Update() method is not supported.");
		}

		/// <summary>
		/// Deletes an existing entity from its underlying data source.
		/// </summary>
		public virtual void Delete()
		{
			throw new NotImplementedException("The EntityBase.Delete() method is not supported.");
		}

		/// <summary>
		/// Persists the changes made to the current entity into the underlying data source.
		/// </summary>
		/// <remarks>
		/// The save method is an utility that triggers the appropriate actions in the database.
		/// <para/>
		/// Depending on the current entity's state, the appropriate action to trigger is one of <see cref="EntityBase.Insert"/>, <see cref="EntityBase.Update"/> or <see cref="EntityBase.Delete"/>.
		/// </remarks>
		public virtual void Save()
		{
			if (IsToBeDeleted)
			{
				Delete();
			}
			else if (IsDirty && IsNew)
			{
				Insert();
			}
			else if (IsDirty)
			{
				Update();
			}
			else
			{
				throw new NotImplementedException(string.Format(
					"The Entity<{0} trying to save at the EntityBase.Save() method is in an unimplemented state.",
					GetType().Name));
			}
		}
		#endregion

		#region Methods



		#region State Changing
		/// <summary>
		/// Marks the current entity object as being new, inserted at an arbitrary point in time.
		/// </summary>
		public virtual void MarkNew()
		{
			this._isNew = true;
			this._isDeleted = false;

			MarkDirty();
		}

		/// <summary>
		/// Marks the current entity object as being not new.
		/// </summary>
		public virtual void MarkOld()
		{
			this._isNew = false;

			MarkClean();
		}

		/// <summary>
		/// Marks the current entity object for deletion.
		/// </summary>
		public void MarkToBeDeleted()
		{
			this._isDeleted = true;

			MarkDirty();
		}

		/// <summary>
		/// Marks this entity object as changed but not yet saved.
		/// </summary>
		public void MarkDirty()
		{
			// by default this also raises the PropertyChanged event;
			// this behaviour can be supressed by using
			// the bool overload
			MarkDirty(false);
		}

		/// <summary>
		/// Marks the current entity object as changed but not saved and
		/// optionally raises the PropertyChanged event.
		/// </summary>
		/// <param name="suppressEvent"></param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void MarkDirty(bool suppressEvent)
		{
			this._isDirty = true;

			if (!suppressEvent)
			{
				OnUnknownPropertyChanged();
			}
		}

		/// <summary>
		/// This is the "opposite" of <see cref="EntityBase.MarkDirty()"/>/>.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected void MarkClean()
		{
			this._isDirty = false;
			OnUnknownPropertyChanged();
		}

		#endregion

		#region Events Supporting Methods

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected virtual void OnIsDirtyChanged()
		{
			OnUnknownPropertyChanged();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected virtual void OnUnknownPropertyChanged()
		{
			OnPropertyChanged(string.Empty);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (this._nonSerializableHandlers != null)
			{
				this._nonSerializableHandlers(this, new PropertyChangedEventArgs(propertyName));
			}

			if (this._serializableHandlers != null)
			{
				this._serializableHandlers(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		protected void PropertyHasChanged()
		{
			// Go back to the stack and get the name of the calling method, which should
			// be a property accessor that called since the PropertyHasChanged() member has
			// been introduced to be called from an property "setter" method.
			string callingMethodName = new StackTrace().GetFrame(1).GetMethod().Name;

			// Strip get_ or set_ from Get or Set properties to get just the
			// name of the property itself.
			string propertyName = callingMethodName.Substring("set_".Length);

			// Call the overloaded member
			PropertyHasChanged(propertyName);
		}

		protected virtual void PropertyHasChanged(string propertyName)
		{
			// Mark the object as changed but not saved
			MarkDirty(true);

			// Make the PropertyChanged event notify subscribers that
			// the state of the current business object has changed, pointing to
			// the right property
			OnPropertyChanged(propertyName);
		}
		#endregion 
		#endregion

		#region Binary Serialization

		/// <summary>
		/// Returns a complete copy of the current entity object instance.
		/// </summary>
		/// <param name="obj">Object to clone.</param>
		public static object Clone(object obj)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				// Create a BinaryFormatter with null as the ISurrogateSelector, and a new StreamingContext instance
				// configured for cloning.
				BinaryFormatter f = new BinaryFormatter(null,
					new StreamingContext(StreamingContextStates.Clone));

				// Perform the cloning.
				f.Serialize(stream, obj);
				// Rewind back to the initial position so
				// it can be deserialized.
				stream.Position = 0;
				return f.Deserialize(stream);
			}
		}

		[OnDeserialized]
		private void OnDeserializedRestoreSyncRoot(StreamingContext context)
		{
			this._syncRoot = new object();
		}

		#endregion
	}
}
