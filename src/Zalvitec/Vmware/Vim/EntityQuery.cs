/*
 * Builds property-collector requests rooted at one managed object and turns the returned
 * ObjectContent array back into a tree of wrapper entities. The abstract base combines Root with a
 * fixed list of per-type query specs into a single PropertyFilterSpec, and subclasses decide which
 * property specs and traversals go in. Build makes one entity per result, indexes the entities by
 * reference value, then links children recursively from the root. ShallowQuery asks for the root
 * type's properties plus those of its next-level dependents, PropertyQuery asks only for the
 * root's own properties and links no children, and DeepQuery asks for every known type.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Vmware.Vim20;

namespace Zalvitec.Vmware.Vim
{
	public abstract class VimEntityQuery
	{
		private ManagedObjectReference _Root;
		/// <summary>
		/// One spec per supported type; the subclasses search it by type name for property specs
		/// and concatenate every entry's traversals.
		/// </summary>
		private VimEntityQuerySpecs[] _TypeSpecs;

		/*--------------------public---------------*/

		public VimEntityQuery(ManagedObjectReference rootObject)
		{
			_Root = rootObject;
			_TypeSpecs = new VimEntityQuerySpecs[]
			             	{
			             		new VirtualMachineEntity.QuerySpecs(),
			             		new VirtualMachineSnapshotEntity.QuerySpecs(),
			             		new ResourcePoolEntity.QuerySpecs(), 
			             		new NetworkEntity.QuerySpecs(),
			             		new HostSystemEntity.QuerySpecs(), 
			             		new FolderEntity.QuerySpecs(),
			             		new DatastoreEntity.QuerySpecs(), 
			             		new DatacenterEntity.QuerySpecs(), 
			             		new ComputeResourceEntity.QuerySpecs(),
			             		new ClusterComputeResourceEntity.QuerySpecs()
			             	};
		}

		/// <summary>
		/// Needs the root's reference among the results; a result whose type CreateObject does not
		/// know aborts the whole build with its exception.
		/// </summary>
		public VimEntity Build(ObjectContent[] results)
		{
			Dictionary<string, VimEntity> refToEntity = new Dictionary<string, VimEntity>(results.Length);
			VimEntity entity;

			foreach (ObjectContent result in results)
			{
				entity = CreateObject(result);
				entity.Reference = result.obj;
				if (result.propSet != null)
					foreach (DynamicProperty dynProp in result.propSet)
					{
						entity.Add(dynProp);
					}
				// Keyed by reference value alone, so a later result with the same value replaces
				// the earlier entity.
				refToEntity[entity.Reference.Value] = entity;
			}
			// Throws KeyNotFoundException if the root object was not returned.
			VimEntity objRoot = refToEntity[Root.Value];
			// The completed map is shared by the whole recursion, so each entity is expanded once
			// even when references loop back, such as a network listing a VM that lists the
			// network.
			AppendChildren(objRoot, refToEntity, new Dictionary<VimEntity, bool>());
			return objRoot;
		}

		/*----------------------protected/internal---------------*/

		protected VimEntity CreateObject(ObjectContent oc)
		{
			// Picks the wrapper from the reference's type name; a Datastore is split by the
			// runtime type of its first property's value, so it needs a non-empty propSet, and one
			// matching none of the three info types falls through to the exception.
			string flavor = oc.obj.type;
			if (flavor == "VirtualMachine") return new VirtualMachineEntity();
			if (flavor == "VirtualMachineSnapshot") return new VirtualMachineSnapshotEntity();
			if (flavor == "HostSystem") return new HostSystemEntity();
			if (flavor == "Folder") return new FolderEntity();
			if (flavor == "ResourcePool") return new ResourcePoolEntity();
			if (flavor == "Network") return new NetworkEntity();
			if (flavor == "Datastore")
			{
				if (oc.propSet[0].val is VmfsDatastoreInfo) return new VmfsDatastoreEntity();
				if (oc.propSet[0].val is NasDatastoreInfo) return new NasDatastoreEntity();
				if (oc.propSet[0].val is LocalDatastoreInfo) return new LocalDatastoreEntity();
			}
			if (flavor == "Datacenter") return new DatacenterEntity();
			if (flavor == "ComputeResource") return new ComputeResourceEntity();
			if (flavor == "ClusterComputeResource") return new ClusterComputeResourceEntity();
			throw new NotImplementedException(string.Format("VI type {0} does not have a corresponding wrapper", flavor));
		}

		/// <summary>
		/// Built fresh on every get: one filter with one ObjectSpec starting at Root (skip false,
		/// so the root itself is reported), selections from GetSelectionSpec and properties from
		/// GetPropertySpec.
		/// </summary>
		public virtual PropertyFilterSpec[] PropertyFilterSpec
		{
			get
			{
				ObjectSpec os = new ObjectSpec();
				os.obj = Root;
				os.skip = false;
				os.selectSet = GetSelectionSpec();

				PropertyFilterSpec pfs = new PropertyFilterSpec();
				pfs.propSet = GetPropertySpec();
				pfs.objectSet = new ObjectSpec[] { os };
				return new PropertyFilterSpec[] { pfs };
			}
		}

		public ManagedObjectReference Root
		{
			get { return _Root; }
			set { _Root = value; }
		}

		protected VimEntityQuerySpecs[] TypeSpecs
		{
			get { return _TypeSpecs; }
			set { _TypeSpecs = value; }
		}

		/*---------------------protected/abtract---------------------*/

		protected abstract PropertySpec[] GetPropertySpec();
		protected abstract SelectionSpec[] GetSelectionSpec();

		/*-------------------------virtual-----------------*/

		protected virtual void AppendChildren(VimEntity obj, IDictionary<string, VimEntity> ref2obj, IDictionary<VimEntity, bool> completed)
		{
			if (!completed.ContainsKey(obj))
			{
				completed[obj] = true;
				foreach (ManagedObjectReference mor in obj.ChildReferences)
				{
					if (ref2obj.ContainsKey(mor.Value))
					{
						VimEntity child = ref2obj[mor.Value];
						obj.Add(child);
						AppendChildren(child, ref2obj, completed);
					}
				}
			}
		}
	}

	public class ShallowQuery : VimEntityQuery
	{
		public ShallowQuery(ManagedObjectReference rootObject) : base(rootObject) { }

		/// <summary>
		/// Example: a ResourcePool root yields ResourcePool properties plus VirtualMachine
		/// properties, because the ResourcePool dependent matches the root type and is skipped; a
		/// root type with no spec throws NotSupportedException.
		/// </summary>
		protected override PropertySpec[] GetPropertySpec()
		{
			foreach (VimEntityQuerySpecs qSpec in TypeSpecs)
			{
				if (Root.type == qSpec.Type)
				{
					List<PropertySpec> list = new List<PropertySpec>();
					list.Add(qSpec.GetProperties());
					foreach (VimEntityQuerySpecs nextLvlQSpec in qSpec.GetNextLevelDependents())
					{
						if (nextLvlQSpec.Type != qSpec.Type) //Skip ourselves
							list.Add(nextLvlQSpec.GetProperties());
					}
					return list.ToArray();
				}
			}
			throw new NotSupportedException(string.Format("No property spec for {0} was found", Root.type));
		}

		/// <summary>
		/// Traversals from all types are sent whatever the root is, so a walk can continue through
		/// any type it reaches.
		/// </summary>
		protected override SelectionSpec[] GetSelectionSpec()
		{
			List<SelectionSpec> list = new List<SelectionSpec>(TypeSpecs.Length);
			foreach (VimEntityQuerySpecs qSpec in TypeSpecs)
			{
				list.AddRange(qSpec.GetTraversals());
			}
			return list.ToArray();
		}
	}

	public class PropertyQuery : VimEntityQuery
	{

		public PropertyQuery(ManagedObjectReference rootObject) : base(rootObject) { }

		public override PropertyFilterSpec[] PropertyFilterSpec
		{
			get
			{
				PropertyFilterSpec[] result = base.PropertyFilterSpec;
				// Marks the all flag of the single property spec as specified so that field is
				// sent with the request.
				result[0].propSet[0].allSpecified = true;
				return result;
			}
		}

		protected override PropertySpec[] GetPropertySpec()
		{
			foreach (VimEntityQuerySpecs qSpec in TypeSpecs)
			{
				if (Root.type == qSpec.Type)
				{
					return new PropertySpec[]{qSpec.GetProperties()};
				}
			}
			throw new NotSupportedException(string.Format("No property spec for {0} was found", Root.type));
		}

		protected override SelectionSpec[] GetSelectionSpec()
		{
			// A null selection set means nothing beyond the root object is traversed.
			return null; //No selection, just get properties
		}

		/// <summary>
		/// Empty, so Build returns the root with no children attached.
		/// </summary>
		protected override void AppendChildren(VimEntity obj, IDictionary<string, VimEntity> ref2obj, IDictionary<VimEntity, bool> completed) {} //Overrides to ensure we don't get more that we need
	}

	public class DeepQuery : VimEntityQuery
	{
		public DeepQuery(ManagedObjectReference rootObject) : base(rootObject) { }

		public override PropertyFilterSpec[] PropertyFilterSpec
		{
			get
			{
				ObjectSpec os = new ObjectSpec();
				os.obj = Root;
				os.skip = false;
				os.selectSet = GetSelectionSpec();

				PropertyFilterSpec pfs = new PropertyFilterSpec();
				pfs.propSet = GetPropertySpec();
				pfs.objectSet = new ObjectSpec[] { os };
				return new PropertyFilterSpec[] { pfs };
			}
		}


		/// <summary>
		/// One property spec per known type, so every object reached by traversal comes back with
		/// its properties.
		/// </summary>
		protected override PropertySpec[] GetPropertySpec()
		{
			List<PropertySpec> list = new List<PropertySpec>(TypeSpecs.Length);
			foreach (VimEntityQuerySpecs qSpec in TypeSpecs)
			{
				list.Add(qSpec.GetProperties());
			}
			return list.ToArray();
		}

		protected override SelectionSpec[] GetSelectionSpec()
		{
			List<SelectionSpec> list = new List<SelectionSpec>(TypeSpecs.Length);
			foreach (VimEntityQuerySpecs qSpec in TypeSpecs)
			{
				list.AddRange(qSpec.GetTraversals());
			}
			return list.ToArray();
		}
	}
}
