/*
 * Holds one host's state as filled in by the property collector. Add(DynamicProperty) maps each
 * requested property name to a field. Add(VimEntity) files child VMs, networks and datastores into
 * lists without duplicates and links each VM back to this host. Child lists are exposed read-only,
 * while the firewall and console NIC dictionaries are returned live. Equality against a string or
 * another host matches on name or on any console IP.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Zalvitec.Vmware.Vim20;

namespace Zalvitec.Vmware.Vim
{
	public class HostSystemEntity : VimEntity
	{
		#region Vars
		private List<VirtualMachineEntity> _Vms;
		private List<NetworkEntity> _Networks;
		/// <summary>
		/// Keyed by the parsed IP of each console NIC; NICs without an IP are not stored.
		/// </summary>
		private Dictionary<IPAddress, HostVirtualNic> _ServiceConsoleNics;
		private List<DatastoreEntity> _Datastores;
		/// <summary>
		/// Keyed by ruleset key, so a repeated key replaces the earlier ruleset.
		/// </summary>
		private Dictionary<String, HostFirewallRuleset> _FirewallRules;
		private String _ConnectionState;
		private bool _InMaintenanceMode;
		private String _Version;
		private String _ProductLineId;
		private String _HostName;
		private String _DomainName;
		#endregion

		public HostSystemEntity()
		{
			_Vms = new List<VirtualMachineEntity>();
			_Networks = new List<NetworkEntity>();
			_Datastores = new List<DatastoreEntity>();
			_FirewallRules = new Dictionary<String, HostFirewallRuleset>(); ;
			_ServiceConsoleNics = new Dictionary<IPAddress, HostVirtualNic>();
		}

		#region Overrides
		protected override VimEntity CreateInstance()
		{
			return new HostSystemEntity();
		}
		#endregion

		#region Properties
		public IList<VirtualMachineEntity> VirtualMachines
		{
			// AsReadOnly wraps the live list: callers see later additions but cannot add
			// themselves; entries go in only through Add.
			get { return _Vms.AsReadOnly(); }
		}

		public IList<DatastoreEntity> Datastores
		{
			get { return _Datastores.AsReadOnly(); }
		}

		public IList<NetworkEntity> Networks
		{
			get { return _Networks.AsReadOnly(); }
		}

		public String ConnectionState
		{
			get { return _ConnectionState; }
			set { _ConnectionState = value; }
		}

		public bool InMaintenanceMode
		{
			get { return _InMaintenanceMode; }
			set { _InMaintenanceMode = value; }
		}

		public String ProductLineId
		{
			get { return _ProductLineId; }
			set { _ProductLineId = value; }
		}

		public String Version
		{
			get { return _Version; }
			set { _Version = value; }
		}

		public String HostName
		{
			get { return _HostName; }
			set { _HostName = value; }
		}

		public String DomainName
		{
			get { return _DomainName; }
			set { _DomainName = value; }
		}

		public IDictionary<String, HostFirewallRuleset> FirewallRules
		{
			// Returned directly, so callers can change the stored rules and NICs.
			get { return _FirewallRules; }
		}

		public IDictionary<IPAddress, HostVirtualNic> ServiceConsoleNics
		{
			get { return _ServiceConsoleNics; }
		}
		#endregion

		#region Helper Methods
		public DatastoreEntity FindDatastoreByName(string datastore) 
		{
			// Returns null when no datastore has that exact name; if several match, the first
			// wins.
			return _Datastores.Find(delegate(DatastoreEntity datastoreEntity) 
			{
				return datastoreEntity.Name == datastore;
			});
		}

		public IList<DatastoreEntity> FindDatastores(Predicate<DatastoreEntity> predicate)
		{
			return _Datastores.FindAll(predicate);
		}

		public IList<VirtualMachineEntity> FindVirtualMachines(Predicate<VirtualMachineEntity> predicate)
		{
			return _Vms.FindAll(predicate);
		}

		public IList<NetworkEntity> FindNetworks(Predicate<NetworkEntity> predicate)
		{
			return _Networks.FindAll(predicate);
		}

		/// <summary>
		/// Tests wether or not this host owns the dedicated <see cref="VirtualMachineEntity"/>.
		/// </summary>
		/// <param name="vm"></param>
		/// <returns></returns>
		public bool Contains(VirtualMachineEntity vm)
		{
			return _Vms.Contains(vm);
		}
		#endregion

		#region internal members
		internal protected override void Add(VimEntity vimEntity)
		{
			base.Add(vimEntity);
			if (vimEntity is VirtualMachineEntity)
			{
				VirtualMachineEntity vm = (VirtualMachineEntity)vimEntity;
				// A VM already in the list by its Equals is left alone, so Host is set only on its
				// first add.
				if (!_Vms.Contains(vm))
				{
					vm.Host = this;
					_Vms.Add(vm);
				}
			}
			else if (vimEntity is NetworkEntity)
			{
				if (!_Networks.Contains((NetworkEntity)vimEntity))
				{
					_Networks.Add((NetworkEntity)vimEntity);
				}

			}
			else if (vimEntity is DatastoreEntity)
			{
				if (!_Datastores.Contains((DatastoreEntity)vimEntity))
				{
					_Datastores.Add((DatastoreEntity)vimEntity);
				}
			}
		}

		internal protected override void Add(DynamicProperty property)
		{
			base.Add(property);
			switch (property.name)
			{
				case "config.network.dnsConfig.hostName":
					_HostName = property.val.ToString();
					break;

				case "config.network.dnsConfig.domainName":
					_DomainName = property.val.ToString();
					break;

				case "runtime.connectionState":
					_ConnectionState = property.val.ToString();
					break;

				case "runtime.inMaintenanceMode":
					// Unboxed directly, so the value must be a bool.
					_InMaintenanceMode = (bool)property.val;
					break;

				case "config.product.productLineId":
					_ProductLineId = property.val.ToString();
					break;

				case "summary.config.product.version":
					_Version = property.val.ToString();
					break;

				case "config.firewall.ruleset":
					HostFirewallRuleset[] rulesets = (HostFirewallRuleset[])property.val;
					foreach (HostFirewallRuleset rs in rulesets)
					{
						// Each ruleset passes through Clone before it is stored under rs.key.
						_FirewallRules[rs.key] = Clone(rs) as HostFirewallRuleset;
					}
					break;

				case "config.network.consoleVnic":
					HostVirtualNic[] vnics = (HostVirtualNic[])property.val;
					foreach (HostVirtualNic cp in vnics)
					{
						HostVirtualNic nic = Clone(cp) as HostVirtualNic;
						string ipAddress = nic.spec.ip.ipAddress;
						// A null or empty IP skips the NIC; a malformed address makes
						// IPAddress.Parse throw FormatException.
						if (!String.IsNullOrEmpty(ipAddress))
						{
							_ServiceConsoleNics[IPAddress.Parse(nic.spec.ip.ipAddress)] = nic;
						}
					}
					break;
			}
		}
		#endregion

		#region Equality
		public bool Equals(string host)
		{
			// True when the string equals this host's name or the text form of any console NIC
			// address.
			if (Name == host)
			{
				return true;
			}

			foreach (IPAddress ip in ServiceConsoleNics.Keys)
			{
				if (ip.ToString() == host)
				{
					return true;
				}
			}
			return false;
		}

		public bool Equals(HostSystemEntity host)
		{
			if (Name == host.Name)
			{
				return true;
			}

			foreach (IPAddress ip in ServiceConsoleNics.Keys)
			{
				// Checks this host's console IPs against the other host's name and console IPs
				// through Equals(string).
				if (host.Equals(ip.ToString()))
				{
					return true;
				}
			}
			return false;
		}
		#endregion

		public class QuerySpecs : VimEntityQuerySpecs
		{
			#region Overrides
			public override String Type
			{
				get { return "HostSystem"; }
			}

			public override VimEntityQuerySpecs[] GetNextLevelDependents()
			{
				// VMs, networks and datastores load beneath a host, matching the three traversals
				// below.
				return new VimEntityQuerySpecs[] { new VirtualMachineEntity.QuerySpecs(), new NetworkEntity.QuerySpecs(), new DatastoreEntity.QuerySpecs() };
			}

			public override SelectionSpec[] GetTraversals()
			{
				return new TraversalSpec[] { 
					CreateTraversalSpec("network", new NetworkEntity.QuerySpecs().GetSelections()),
					CreateTraversalSpec("vm", new VirtualMachineEntity.QuerySpecs().GetSelections()),
					CreateTraversalSpec("datastore", new DatastoreEntity.QuerySpecs().GetSelections())
				};
			}

			public override SelectionSpec[] GetSelections()
			{
				return new SelectionSpec[] { CreateSelectionSpec("network"), CreateSelectionSpec("vm"), CreateSelectionSpec("datastore") };
			}

			public override String[] GetPropertyNames()
			{
				// Each dotted name here must equal a case label in Add(DynamicProperty) for its
				// value to be kept.
				return new String[] { 
					"name", 
					"parent", 
					"vm", 
					"runtime.connectionState",
					"runtime.inMaintenanceMode",
					"summary.config.product.version",
					"config.product.productLineId",
					"network",
					"datastore",
					"config.firewall.ruleset",
					"config.network.consoleVnic",
					"config.network.dnsConfig.hostName",
					"config.network.dnsConfig.domainName"
				};
			}
			#endregion
		}
	}
}
