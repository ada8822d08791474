/*
 * Wraps a ResourcePool object, recording the virtual machines and nested resource pools attached
 * to it while the query links the tree, and carries the query spec used to fetch a pool and walk
 * from it. Add receives each resolved child and keeps each VM or child pool once. The spec lists
 * the pool type among its own dependents and traverses resourcePool back into the same type, so
 * nested pools are reached at any depth; ShallowQuery skips the self-listed dependent when
 * gathering properties.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Vmware.Vim20;

namespace Zalvitec.Vmware.Vim
{
	public class ResourcePoolEntity : VimEntity
	{
		private List<VirtualMachineEntity> _Vms;
		private List<ResourcePoolEntity> _ResourcePools;

		public ResourcePoolEntity() : base()
		{
			_Vms = new List<VirtualMachineEntity>();
			_ResourcePools = new List<ResourcePoolEntity>();
		}

		protected override VimEntity CreateInstance()
		{
			return new ResourcePoolEntity();
		}

		/*---------------------public------------*/
		
		public IList<VirtualMachineEntity> VirtualMachines
		{
			// A read-only view over the live list, so later additions show through but callers
			// cannot change it.
			get { return _Vms.AsReadOnly(); }
		}

		public IList<ResourcePoolEntity> ResourcePools
		{
			get { return _ResourcePools.AsReadOnly(); }
		}

		/*------------internal----------*/
		
		protected internal override void Add(VimEntity vimEntity)
		{
			// The base class sees every child; only VMs and resource pools are added to the typed
			// lists, duplicates are skipped, and other types are ignored here.
			base.Add(vimEntity);

			VirtualMachineEntity vme = vimEntity as VirtualMachineEntity;
			if (vme != null && !_Vms.Contains(vme))
			{
				_Vms.Add(vme);
				return;
			}
			ResourcePoolEntity rpe = vimEntity as ResourcePoolEntity;
			if (rpe != null && !_ResourcePools.Contains(rpe)) 
			{
				_ResourcePools.Add(rpe);
				return;
			}
		}

		//******************************************************

		public class QuerySpecs : VimEntityQuerySpecs
		{
			public override string Type { get { return "ResourcePool"; } }

			public override VimEntityQuerySpecs[] GetNextLevelDependents()
			{
				return new VimEntityQuerySpecs[] { new VirtualMachineEntity.QuerySpecs(), new ResourcePoolEntity.QuerySpecs() };
			}

			public override SelectionSpec[] GetTraversals()
			{
				// The resourcePool traversal passes the pool type's own selections, which name
				// resourcePool again, letting the walk descend through nested pools.
				return new TraversalSpec[]
				         	{
				         		CreateTraversalSpec("vm", new VirtualMachineEntity.QuerySpecs().GetSelections()),
				         		CreateTraversalSpec("resourcePool", new ResourcePoolEntity.QuerySpecs().GetSelections())
				         	};
			}

			public override SelectionSpec[] GetSelections()
			{
				return new SelectionSpec[]
				       	{
				       		CreateSelectionSpec("vm"),
				       		CreateSelectionSpec("resourcePool")
				       	};
			}

			public override string[] GetPropertyNames()
			{
				// parent is fetched as a property but is not a traversal path, so it does not lead
				// the walk upward.
				return new string[] { "name", "parent", "vm", "resourcePool" };
			}
		}
	}
}
