/*
 * Base for per-type descriptions of a vSphere property collector query: the type name, its
 * property paths, traversal and selection specs, and the specs of types reached next.
 * GetPropertyFilterSpec joins them into one filter rooted at a given object.
 */
using Zalvitec.Vmware.Vim20;

namespace Zalvitec.Vmware.Vim
{
	public abstract class VimEntityQuerySpecs
	{
		public abstract string Type { get; }

		public abstract string[] GetPropertyNames();
		public abstract SelectionSpec[] GetTraversals();
		public abstract SelectionSpec[] GetSelections();
		public abstract VimEntityQuerySpecs[] GetNextLevelDependents();

		public virtual PropertySpec GetProperties()
		{
			return new PropertySpec() {
				type = this.Type,
				pathSet = this.GetPropertyNames()
			};
		}

		public virtual PropertyFilterSpec[] GetPropertyFilterSpec(ManagedObjectReference objRef)
		{
			ObjectSpec objectSpec = new ObjectSpec();
			objectSpec.obj = objRef;
			// skip false makes the collector return the start object's own properties as well as
			// those of objects reached through the traversals.
			objectSpec.skip = false;
			
			objectSpec.selectSet = GetTraversals();

			PropertyFilterSpec propertyFilterSpec = new PropertyFilterSpec();
			propertyFilterSpec.propSet = new PropertySpec[] { this.GetProperties() };
			propertyFilterSpec.objectSet = new ObjectSpec[] { objectSpec };

			return new PropertyFilterSpec[] { propertyFilterSpec };
		}

		protected TraversalSpec CreateTraversalSpec(string propertyName, params SelectionSpec[] selectSpec)
		{
			return new TraversalSpec() {
				type = this.Type,
				name = this._GetSelectionSpecName(propertyName),
				path = propertyName,
				selectSet = selectSpec
			};
		}

		protected SelectionSpec CreateSelectionSpec(string propertyName)
		{
			return new SelectionSpec() {
				name = this._GetSelectionSpecName(propertyName)
			};
		}

		private string _GetSelectionSpecName(string propertyName)
		{
			// Example: Type Datacenter and property hostFolder give Datacenter_hostFolder.
			return string.Format("{0}_{1}", this.Type, propertyName);
		}
	}
}
