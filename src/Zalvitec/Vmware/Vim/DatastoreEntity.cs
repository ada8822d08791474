/*
 * Base for datastore entities. When the "info" property is added, it fills the name, URL, free
 * space and maximum file size. It compares equal to a datastore name, or to a DatastorePath whose
 * datastore part matches. Subclasses override Add and read their own info subtype after calling
 * this one. The nested QuerySpecs treats datastores as a leaf of the traversal and requests only
 * "info".
 */
using System;
using Zalvitec.Vmware.Vim20;
using Zalvitec.Common.Exceptions;

namespace Zalvitec.Vmware.Vim
{
	public abstract class DatastoreEntity : VimEntity,
		IEquatable<String>,
		IEquatable<DatastorePath>
	{
		private String _Url;
		private Int64 _FreeSpace;
		private Int64 _MaxFileSize;
		private Int64 _Capacity;

		public DatastoreEntity()
		{
			_Url = String.Empty;
		}

		#region Overrides
		protected internal override void Add(DynamicProperty property)
		{
			base.Add(property);
			// Capacity is not set here; NasDatastoreEntity fills it from its NAS info. A value
			// that is not a DatastoreInfo is ignored.
			if (property.name == "info")
			{
				DatastoreInfo di = property.val as DatastoreInfo;
				if (di != null)
				{
					this.Name = di.name;
					this.Url = di.url;
					this.FreeSpace = di.freeSpace;
					this.MaxFileSize = di.maxFileSize;
				}
			}
		}
		#endregion

		#region Properties
		public String Url
		{
			get { return _Url; }
			set { _Url = value; }
		}

		public Int64 FreeSpace
		{
			get { return _FreeSpace; }
			set { _FreeSpace = value; }
		}

		public Int64 MaxFileSize
		{
			get { return _MaxFileSize; }
			set { _MaxFileSize = value; }
		}

		public Int64 Capacity
		{
			get { return _Capacity; }
			set { _Capacity = value; }
		}
		#endregion

		#region IEquitable
		/// <summary>
		/// Matches by name only, with an ordinal, case-sensitive comparison. An entity named "ds1"
		/// equals the string "ds1" and any DatastorePath whose datastore part is "ds1".
		/// </summary>
		public bool Equals(String other)
		{
			return Name.Equals(other);
		}

		public bool Equals(DatastorePath other)
		{
			return Equals(other.Datastore);
		}
		#endregion

		public class QuerySpecs : VimEntityQuerySpecs
		{
			#region Properties
			public override String Type
			{
				get { return "Datastore"; }
			}
			#endregion

			#region Overrides
			/// <summary>
			/// Datastores are a leaf: there are no dependents, traversals or selections below them.
			/// </summary>
			public override VimEntityQuerySpecs[] GetNextLevelDependents()
			{
				return new VimEntityQuerySpecs[] {};
			}

			public override SelectionSpec[] GetTraversals()
			{
				return new TraversalSpec[] {};
			}

			public override SelectionSpec[] GetSelections()
			{
				return new SelectionSpec[] {};
			}

			public override String[] GetPropertyNames()
			{
				return new String[] {"info"};
			}
			#endregion
		}
	}
}
