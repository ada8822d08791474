/*
 * Represents a compute resource node that gathers its hosts and one resource pool as linked
 * entities are added to it. The nested query specs read name, parent, resourcePool and host. They
 * follow the host and resourcePool properties into the host and resource pool specs, so one query
 * reaches both.
 */
using System.Collections.Generic;
using Zalvitec.Vmware.Vim20;

namespace Zalvitec.Vmware.Vim
{
	public class ComputeResourceEntity : VimEntity
	{
		private List<HostSystemEntity> _Hosts = null;
		private ResourcePoolEntity _ResourcePool = null;

		public ComputeResourceEntity()
		{
			this._Hosts = new List<HostSystemEntity>();
		}

		#region Public properties

		public IList<HostSystemEntity> Hosts
		{
			get { return this._Hosts.AsReadOnly(); }
		}

		public ResourcePoolEntity ResourcePool
		{
			get { return this._ResourcePool; }
			set { this._ResourcePool = value; }
		}

		#endregion

		protected internal override void Add(VimEntity vimEntity)
		{
			base.Add(vimEntity);

			HostSystemEntity host = vimEntity as HostSystemEntity;
			if (host != null) {
				// A host equal to one already held, with the same reference and name, is not added
				// twice.
				if (this._Hosts.Contains(host) == false) {
					this._Hosts.Add(host);
				}
			}
			else {
				ResourcePoolEntity pool = vimEntity as ResourcePoolEntity;
				// Only the first pool is kept here; later pools are still linked by the base Add.
				if (pool != null && this.ResourcePool == null) {
					this.ResourcePool = pool;
				}
			}
		}

		protected override VimEntity CreateInstance()
		{
			return new ComputeResourceEntity();
		}

		public class QuerySpecs : VimEntityQuerySpecs
		{
			public override string Type
			{
				get { return "ComputeResource"; }
			}


			public override VimEntityQuerySpecs[] GetNextLevelDependents()
			{
				return new VimEntityQuerySpecs[] {
					new HostSystemEntity.QuerySpecs(), 
					new ResourcePoolEntity.QuerySpecs()
				};
			}

			public override SelectionSpec[] GetTraversals()
			{
				// Traversal names are built from Type, e.g. ComputeResource_host here, or
				// ClusterComputeResource_host in the subclass.
				return new TraversalSpec[] {
					this.CreateTraversalSpec("host", new HostSystemEntity.QuerySpecs().GetSelections()),
					this.CreateTraversalSpec("resourcePool", new ResourcePoolEntity.QuerySpecs().GetSelections())
				};
			}

			public override SelectionSpec[] GetSelections()
			{
				return new SelectionSpec[] { 
					this.CreateSelectionSpec("host"), 
					this.CreateSelectionSpec("resourcePool") 
				};
			}

			public override string[] GetPropertyNames()
			{
				return new string[] { 
					"name", 
					"parent", 
					"resourcePool", 
					"host" 
				};
			}
		}
	}
}
