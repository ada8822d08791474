/*
 * Wraps a Network object, recording the virtual machines and hosts that the query attaches as its
 * children, and carries the query spec used to fetch a network and walk from it. Add is called for
 * each resolved child during tree linking and keeps each VM or host once. The spec fetches name,
 * host and vm, and uses host and vm as traversal paths.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Vmware.Vim20;

namespace Zalvitec.Vmware.Vim
{
	public class NetworkEntity : VimEntity
	{
		private List<VirtualMachineEntity> _Vms;
		private List<HostSystemEntity> _Hosts;

		public NetworkEntity() : base()
		{
			_Vms = new List<VirtualMachineEntity>();
			_Hosts = new List<HostSystemEntity>();
		}

		/*---------------------public------------*/

		public IList<VirtualMachineEntity> VirtualMachines
		{
			// A read-only view over the live list, so later additions show through but callers
			// cannot change it.
			get { return _Vms.AsReadOnly(); }
		}

		public IList<HostSystemEntity> Hosts
		{
			get { return _Hosts.AsReadOnly(); }
		}

		protected override VimEntity CreateInstance()
		{
			return new NetworkEntity();
		}

		/*------------internal----------*/
		protected internal override void Add(VimEntity vimEntity)
		{
			// The base class sees every child; the typed lists then keep only VMs and hosts,
			// skipping ones already held, and ignore any other type.
			base.Add(vimEntity);

			VirtualMachineEntity vme = vimEntity as VirtualMachineEntity;
			if (vme != null && !_Vms.Contains(vme)) 
			{
				_Vms.Add(vme);
				return;
			}
			HostSystemEntity hse = vimEntity as HostSystemEntity;
			if (hse != null && !_Hosts.Contains(hse)) 
			{
				_Hosts.Add(hse);
				return;
			}
		}

		//******************************************************

		public class QuerySpecs : VimEntityQuerySpecs
		{

			public override string Type { get { return "Network"; } }

			public override VimEntityQuerySpecs[] GetNextLevelDependents()
			{
				// ShallowQuery adds VM and host properties when a network is the root.
				return new VimEntityQuerySpecs[]{new VirtualMachineEntity.QuerySpecs(), new HostSystemEntity.QuerySpecs()};
			}

			public override SelectionSpec[] GetTraversals()
			{
				// Each traversal follows one Network property and is given the target type's own
				// selections, so the walk can go on from the host or VM it reaches.
				return new TraversalSpec[]
				       	{
				       		CreateTraversalSpec("host", new HostSystemEntity.QuerySpecs().GetSelections()),
				       		CreateTraversalSpec("vm", new VirtualMachineEntity.QuerySpecs().GetSelections())
				       	};
			}

			/// <summary>
			/// Names the same two paths as GetTraversals.
			/// </summary>
			public override SelectionSpec[] GetSelections()
			{
				return new SelectionSpec[] {
					CreateSelectionSpec("host"), 
					CreateSelectionSpec("vm")
				};
			}

			public override string[] GetPropertyNames()
			{
				return new string[] { "name", "host", "vm" };
			}
		}
	}
}
