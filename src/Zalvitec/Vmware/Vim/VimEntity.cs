/*
 * Base node of an in-memory tree of vSphere managed objects built from property collector results.
 * Properties come in through Add(DynamicProperty), which records the name, the parent reference
 * and any referenced objects. Linked entities come in through Add(VimEntity), which makes an
 * entity a child only when its parent reference matches this node. Paths are built by walking up
 * Parent, and Clone copies the whole linked graph by replaying the stored properties and links.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Zalvitec.Vmware.Vim20;

namespace Zalvitec.Vmware.Vim
{
	[Serializable]
	public abstract class VimEntity : ICloneable, IEquatable<VimEntity>
	{
		public const string SchemeName = "";
		private string _Name = null;
		private ExtendedManagedObjectReference _Reference = null;
		private ManagedObjectReference _ParentReference = null;
		private List<VimEntity> _Children = null;
		private List<VimEntity> _Links = null;
		private List<DynamicProperty> _Properties = null;
		private List<ManagedObjectReference> _ChildReferences = null;
		private VimEntity _Parent = null;
		private bool _Visisted = false;

		protected VimEntity()
		{
			this._Name = string.Empty;
			this._Properties = new List<DynamicProperty>();
			this._Children = new List<VimEntity>();
			this._Links = new List<VimEntity>();

			this._ChildReferences = new List<ManagedObjectReference>();
			this._Reference = new ExtendedManagedObjectReference();
		}

		protected VimEntity(ManagedObjectReference objRef) : this()
		{
			this.Reference = objRef;
		}

		public virtual string Name
		{
			get { return this._Name; }
			// Null is stored as an empty string, so Path, ToString and Equals never see a null
			// name.
			set { this._Name = (value == null ? string.Empty : value); }
		}

		public string ParentPath
		{
			get {
				if (this._Parent == null) {
					return string.Empty;
				}

				return this._Parent.Path;
			}
		}

		public string FriendlyParentPath
		{
			get {
				if (this._Parent == null) {
					return string.Empty;
				}

				return this._Parent.FriendlyPath;
			}
		}

		public string Path
		{
			get {
				// Example: a parent whose Path is /a and a reference value b give /a/b; with no
				// parent the empty path gets a slash, giving /b.
				StringBuilder path = new StringBuilder(this.ParentPath);
				if (path.ToString().EndsWith("/") == false) {
					path.Append("/");
				}
				path.Append(this.Reference.Value);
				return path.ToString();
			}
		}

		public string FriendlyPath
		{
			get {
				StringBuilder path = new StringBuilder(this.FriendlyParentPath);
				if (path.ToString().EndsWith("/") == false) {
					path.Append("/");
				}
				path.Append(this.Name);
				return path.ToString();
			}
		}

		public virtual ManagedObjectReference Reference
		{
			get {
				// Hands out a new plain reference on every call, so changing it does not alter the
				// stored one.
				return new ManagedObjectReference() {
					Value = this._Reference.Value,
					type = _Reference.type
				};
			}
			set {
				if (value == null) {
					throw new ArgumentNullException("Reference");
				}

				this._Reference = new ExtendedManagedObjectReference(value);
			}
		}

		public virtual IList<VimEntity> Children
		{
			get { return this._Children.AsReadOnly(); }
		}

		public virtual IList<VimEntity> Links
		{
			get { return this._Links.AsReadOnly(); }
		}

		public VimEntity Parent
		{
			get { return this._Parent; }
			set { this._Parent = value; }
		}

		public bool Visisted
		{
			get { return this._Visisted; }
			set { this._Visisted = value; }
		}

		public override string ToString()
		{
			return string.Format("{0} [{1}:{2}]",
				(this._Name == string.Empty ? "NONAME" : this._Name), this._Reference.type, this._Reference.Value);
		}

		public override int GetHashCode()
		{
			return this._Reference.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			return this.Equals(obj as VimEntity);
		}

		public bool Equals(VimEntity other)
		{
			// Equal means the same object, or equal references and equal names; GetHashCode uses
			// the reference alone, so equal entities hash alike.
			return (object.ReferenceEquals(this, other) == true ||
				(object.ReferenceEquals(other, null) == false &&
				this._Reference.Equals(other._Reference) && this.Name == other.Name));
		}

		public bool Contains(ManagedObjectReference childRef)
		{
			// Matches on Value only, ignoring type, against references collected by
			// Add(DynamicProperty); a null childRef throws.
			foreach (ManagedObjectReference managedObjectRef in this._ChildReferences) {
				if (managedObjectRef.Value == childRef.Value) {
					return true;
				}
			}

			return false;
		}

		public bool Contains(VimEntity child)
		{
			return this.Contains(child.Reference);
		}

		public bool IsDescendentOrSelf(VimEntity obj)
		{
			VimEntity cur = obj;

			// Climbs from obj through Parent until it meets this entity or runs past the root; a
			// null obj gives false.
			while (this.Equals(cur) == false && cur != null) {
				cur = cur.Parent;
			}

			return (cur != null);
		}

		protected internal virtual void Add(VimEntity vimEntity)
		{
			// A child must name this entity as parent by both value and type, and it then gets
			// Parent set here. Every added entity, child or not, is recorded once as a link, which
			// Clone and the searches follow.
			if (vimEntity.ParentReference != null && vimEntity.ParentReference.Value == this._Reference.Value &&
				vimEntity.ParentReference.type == this._Reference.type) {
				if (this._Children.Contains(vimEntity) == false) {
					vimEntity.Parent = this;
					this._Children.Add(vimEntity);
				}
			}

			if (this._Links.Contains(vimEntity) == false) {
				this._Links.Add(vimEntity);
			}
		}

		protected internal virtual void Add(DynamicProperty property)
		{
			this._Properties.Add(property);

			// parent is checked before the reference cases, so the parent is never counted as a
			// child reference.
			if (property.name == "parent") {
				this._ParentReference = property.val as ManagedObjectReference;
			}
			else if (property.name == "name") {
				this.Name = property.val as string;
			}
			else if (property.val is ManagedObjectReference) {
				// Any other property holding one reference, or an array of them, adds to the
				// references used by Contains.
				this._ChildReferences.Add(property.val as ManagedObjectReference);
			}
			else if (property.val is Array &&
				property.val.GetType().GetElementType() == typeof(ManagedObjectReference)) {
				foreach (ManagedObjectReference childRef in property.val as ManagedObjectReference[]) {
					this._ChildReferences.Add(childRef);
				}
			}
		}

		internal IList<ManagedObjectReference> ChildReferences
		{
			get { return this._ChildReferences.AsReadOnly(); }
		}

		internal ManagedObjectReference ParentReference
		{
			get { return this._ParentReference; }
		}

		protected IList<DynamicProperty> Properties
		{
			get { return this._Properties.AsReadOnly(); }
		}

		#region ICloneable Members

		public virtual object Clone()
		{
			// Starts a graph copy with an empty map from originals to copies.
			return this.Clone(this, new Dictionary<VimEntity, VimEntity>(500));
		}

		public object Clone(DynamicData obj)
		{
			if (obj == null) { return default(DynamicData); }
			// Creates an instance of the runtime type with its parameterless constructor and
			// assigns each public property value across by reflection, as is in both branches.
			object clone = Activator.CreateInstance(obj.GetType());

			PropertyInfo[] propertyInstances = obj.GetType().GetProperties();
			int count = 0;
			foreach (PropertyInfo property in propertyInstances) {
				Type identity = property.PropertyType.GetInterface("ICloneable", true);
				if (identity != null) {
					object value = property.GetValue(obj,
						(property.GetIndexParameters().Length == 0 ? null : property.GetIndexParameters()));

					propertyInstances[count].SetValue(clone, value,
						(property.GetIndexParameters().Length == 0 ? null : property.GetIndexParameters()));
				}
				else {
					propertyInstances[count].SetValue(clone,
						property.GetValue(obj,
						property.GetIndexParameters()),
						property.GetIndexParameters());
				}
				count++;
			}
			
			return clone;
		}

		protected virtual VimEntity Clone(VimEntity obj, IDictionary<VimEntity, VimEntity> cloned)
		{
			// If already cloned then return the clone.
			if (cloned.ContainsKey(obj) == true) {
				return cloned[obj];
			}

			// The bare entity is of the same concrete type; replaying the stored properties
			// rebuilds name, parent reference and child references.
			VimEntity bare = obj.CreateInstance();
			bare.Reference = new ExtendedManagedObjectReference(obj._Reference);
			bare.Name = obj._Name;

			foreach(DynamicProperty property in obj._Properties) {
				bare.Add(property);
			}

			// Registering the copy before cloning links makes a link back to an entity already in
			// progress resolve to that copy rather than recurse without end.
			cloned[obj] = bare;

			// Clone children.
			foreach (VimEntity link in obj._Links) {
				// Adding each cloned link reruns Add, so subclass bookkeeping such as hosts or
				// folders is rebuilt on the copy.
				bare.Add(this.Clone(link, cloned));
			}

			return bare;
		}

		/// <summary>
		/// Each subclass returns a new empty instance of its own type for Clone.
		/// </summary>
		protected abstract VimEntity CreateInstance();
		#endregion
	}
}
