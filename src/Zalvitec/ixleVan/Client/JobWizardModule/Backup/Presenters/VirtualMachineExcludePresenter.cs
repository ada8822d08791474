/*
 * Builds and maintains the table of machines that a backup wizard page shows for excluding
 * machines from a backup job, and writes the chosen exclusions back into the active backup job
 * template. InitializeView picks the virtual or the physical path from the wizard initialization
 * service and runs a helper behind a wait form. The helper refreshes the host or physical
 * connection lists and gathers the machines of the job's node or backup group. The results fill
 * one shared DataTable and are also stored in the backup advanced work item. SetExclusionList then
 * rewrites the template's excluded list and publishes the same table to descendant work items.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Common.Generic;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Backup.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Common;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Constants;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Dialogs;


#endregion

namespace Zalvitec.ixleVan.Client.JobWizardModule.Backup.Presenters
{
	/// <summary>
	/// Presenter for the exclusion page; it registers itself in its work item and needs the view
	/// and every service dependency set before InitializeView runs.
	/// </summary>
	public class VirtualMachineExcludePresenter : PresenterBase, IDisposable
	{
		/// <summary>
		/// Column names of the shared machine table; physical machines reuse the same columns, so
		/// host and name columns also hold connection data.
		/// </summary>
		internal const string VMCOLUMN_KEY = "Key";
		internal const string VMCOLUMN_UUID = "UUID";
		internal const string VMCOLUMN_NAME = "Virtual Machine";
		internal const string VMCOLUMN_HOSTNAME = "Host";
		internal const string VMCOLUMN_DISKS = "Disks";
		internal const string VMCOLUMN_SIZE = "Size";
		internal const string VMCOLUMN_NOTES = "Notes";
		internal const string VMCOLUMN_EXCLUDE = "Exclude";
		internal const string VMCOLUMN_HOSTCONNECTIONNAME = "HostConnection";

		private IVirtualMachineExcludeView _view;

		#region fields

		private readonly WorkItem _workItem;
		private readonly DataTable _virtualMachineTable;
		/// <summary>
		/// UUIDs that SetExclusionList always appends after the caller's list; each initialize
		/// helper clears it.
		/// </summary>
		private readonly List<string> _excludedTemplateUuids;
		/// <summary>
		/// Hosts found for the current host connections; filled by GetHostInformation and not
		/// index-aligned with _hostCredentials.
		/// </summary>
		private readonly List<HostSystemNodeDTO> _hosts;
		/// <summary>
		/// Every host connection seen on the last refresh, including those for which the inventory
		/// returned no host node.
		/// </summary>
		private readonly List<HostConnectionDTO> _hostCredentials;
		private readonly List<PhysicalMachineInventoryNodeDTO> _physicalMachines;
		private readonly List<PhysicalMachineConnectionDTO> _physicalMachinesCredentials;
		/// <summary>
		/// Set after the first Dispose call so later calls skip the work item cleanup.
		/// </summary>
		private bool _disposedValue; // To detect redundant calls

		private IConnectionProvider _connectionService;
		private IJobProvider _jobService;
		private IInventoryProvider _inventoryService;
		private IActiveJobTemplateService activeJobTemplateService;
		private IJobWizardInitializationService _jobWizardInitializationService;

		#endregion fields

		#region constructor

		/// <summary>
		/// Builds the table before anything else so VirtualMachineTable is never null, then adds
		/// the presenter to the work item's Items, which Dispose undoes.
		/// </summary>
		[InjectionConstructor]
		public VirtualMachineExcludePresenter([ServiceDependency] WorkItem workItem)
		{
			_virtualMachineTable = CreateVMTable();
			_excludedTemplateUuids = new List<string>();
			_hosts = new List<HostSystemNodeDTO>();
			_hostCredentials = new List<HostConnectionDTO>();
			_physicalMachines = new List<PhysicalMachineInventoryNodeDTO>();
			_physicalMachinesCredentials = new List<PhysicalMachineConnectionDTO>();
			_workItem = workItem;
			_workItem.Items.Add(this);
		}

		#endregion constructor

		#region properties

		internal IVirtualMachineExcludeView View
		{
			set { _view = value; }
		}

		#endregion properties

		#region IDisposable Support

		/// <summary>
		/// Removes both this presenter and the view from the work item once; _disposedValue is set
		/// even when disposing is false, so a later Dispose(true) would then skip the removal.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!_disposedValue)
			{
				if (disposing && _workItem != null)
				{
					_workItem.Items.Remove(this);
					_workItem.Items.Remove(_view);
				}
			}
			_disposedValue = true;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion IDisposable Support

		#region - dependants -

		[ServiceDependency]
		public IConnectionProvider ConnectionService
		{
			set { _connectionService = value; }
		}

		[ServiceDependency]
		public IJobProvider JobService
		{
			set { _jobService = value; }
		}

		[ServiceDependency]
		public IInventoryProvider InventoryService
		{
			set { _inventoryService = value; }
		}

		[ServiceDependency]
		public IActiveJobTemplateService ActiveJobTemplateService
		{
			set { activeJobTemplateService = value; }
		}

		[ServiceDependency]
		public IJobWizardInitializationService JobWizardInitializationService
		{
			set { _jobWizardInitializationService = value; }
		}

		#endregion - dependants -

		#region publications

		/// <summary>
		/// Raised by OnNotifyVirtualMachineExclusionListModified; the scope limits delivery to
		/// subscribers in descendant work items.
		/// </summary>
		[EventPublication("Global::ixleVan//Client//NotifyVirtualMachineExclusionListModified", PublicationScope.Descendants)]
		public event EventHandler<DataEventArgs<DataTable>> NotifyVirtualMachineExclusionListModified;

		#endregion publications

		#region properties

		internal List<HostSystemNodeDTO> Hosts
		{
			get { return _hosts; }
		}

		internal List<HostConnectionDTO> HostCredentials
		{
			get { return _hostCredentials; }
		}

		internal List<PhysicalMachineInventoryNodeDTO> PhysicalMachines
		{
			get { return _physicalMachines; }
		}

		internal List<PhysicalMachineConnectionDTO> PhysicalMachinesCredentials
		{
			get { return _physicalMachinesCredentials; }
		}

		/// <summary>
		/// Inventory node found for a single-node job; set by GetVirtualMachineDiskInclusionList
		/// only when the template has no backup group.
		/// </summary>
		internal InventoryNodeDTO InventoryNodeToBackup { get; set; }

		/// <summary>
		/// Physical machine found for a single-machine job, looked up by the template's node name.
		/// </summary>
		internal PhysicalMachineInventoryNodeDTO PhysicalMachineNodeToBackup { get; set; }

		internal static string NotesThinDiskPrefix
		{
			get { return ixleVanCommonStrings.VmExclusionNotesThinDiskPrefix; }
		}

		/// <summary>
		/// Casts the active template directly, so a template of another type throws
		/// InvalidCastException here, while a null template yields null.
		/// </summary>
		public BackupJobTemplateDTO BackupJobTemplate
		{
			get
			{
				return (BackupJobTemplateDTO)activeJobTemplateService.ActiveJobTemplateDTO;
			}
			set
			{
				activeJobTemplateService.ActiveJobTemplateDTO = value;
			}
		}

		public DataTable VirtualMachineTable
		{
			get { return _virtualMachineTable; }
		}

		#endregion properties

		#region methods

		/// <summary>
		/// Called when page loads in backup wizard
		/// This is where the view is initialized
		/// </summary>
		internal void InitializeView()
		{
			// Empties the table first so a failed query leaves no rows from an earlier load.
			_virtualMachineTable.Clear();
			_view.HideRefreshUI();

			if (!_jobWizardInitializationService.IsPhysicalMachine)
			{
				List<VirtualMachineNodeDTO> virtualMachines =
					WaitForm.Show(ixleVanCommonStrings.QueryingVMInformation, new InitializeViewDelegate(InitializeViewHelper)) as
					List<VirtualMachineNodeDTO>;

				// Null means the helper found no backup template or caught an exception; an empty
				// list still counts as success and gives an empty table.
				if (virtualMachines != null)
				{
					PopulateTableWithVirtualMachineInfo(virtualMachines);

					JobWizardModuleWorkItem parentWorkItem = _workItem.Parent as JobWizardModuleWorkItem;
					if (parentWorkItem != null)
					{
						BackupAdvancedWorkItem _backupAdvancedWorkItem = parentWorkItem.WorkItems.Get<BackupAdvancedWorkItem>(WorkItemNames.BACKUP_ADVANCED_WORK_ITEM);
						if (_backupAdvancedWorkItem != null)
						{
							// The old list is removed before adding so the named slot always holds
							// the latest query result.
							if (_backupAdvancedWorkItem.Items.Contains(WorkItemNames.VIRTUALMACHINES_LIST))
							{
								object virtualMachinesList = _backupAdvancedWorkItem.Items.Get(WorkItemNames.VIRTUALMACHINES_LIST);
								_backupAdvancedWorkItem.Items.Remove(virtualMachinesList);
							}
							_backupAdvancedWorkItem.Items.Add(virtualMachines, WorkItemNames.VIRTUALMACHINES_LIST);
						}
					}
				}
				else
				{
					_view.ShowRefreshUI();
				}
			}
			else
			{
				// Physical path: same flow as above, but it stores the list under the physical
				// machines key.
				List<PhysicalMachineInventoryNodeDTO> physicalMachines =
					WaitForm.Show(ixleVanCommonStrings.QueryingVMInformation, new PhysicalMachineInitializeViewDelegate(PhysicalMachineInitializeViewHelper)) as
					List<PhysicalMachineInventoryNodeDTO>;

				if (physicalMachines != null)
				{
					PopulateTableWithPhysicalMachineInfo(physicalMachines);

					JobWizardModuleWorkItem parentWorkItem = _workItem.Parent as JobWizardModuleWorkItem;
					if (parentWorkItem != null)
					{
						BackupAdvancedWorkItem _backupAdvancedWorkItem = parentWorkItem.WorkItems.Get<BackupAdvancedWorkItem>(WorkItemNames.BACKUP_ADVANCED_WORK_ITEM);
						if (_backupAdvancedWorkItem != null)
						{
							if (_backupAdvancedWorkItem.Items.Contains(WorkItemNames.PHYSICALMACHINES_LIST))
							{
								object physicalMachineList = _backupAdvancedWorkItem.Items.Get(WorkItemNames.PHYSICALMACHINES_LIST);
								_backupAdvancedWorkItem.Items.Remove(physicalMachineList);
							}
							_backupAdvancedWorkItem.Items.Add(physicalMachines, WorkItemNames.PHYSICALMACHINES_LIST);
						}
					}
				}
				else
				{
					_view.ShowRefreshUI();
				}
			}
		}

		/// <summary>
		/// Rebuilds the table from the given list; machines whose row key already exists are
		/// skipped by AddVmToTable, so the first occurrence wins.
		/// </summary>
		internal void PopulateTableWithVirtualMachineInfo(List<VirtualMachineNodeDTO> virtualMachines)
		{
			_virtualMachineTable.Clear();

			if (_hosts == null)
			{
				_view.CheckHostsList();
				Logger.Get().WriteObject(ixleVanCommonStrings.ErrorNoHost, _hosts);
			}

			foreach (VirtualMachineNodeDTO virtualMachine in virtualMachines)
			{
				AddVmToTable(virtualMachine);
			}
		}

		/// <summary>
		/// Physical counterpart of PopulateTableWithVirtualMachineInfo, adding one row per machine
		/// through AddPhysicalMachineToTable.
		/// </summary>
		internal void PopulateTableWithPhysicalMachineInfo(List<PhysicalMachineInventoryNodeDTO> physicalMachines)
		{
			_virtualMachineTable.Clear();

			if (_physicalMachines == null)
			{
				_view.CheckHostsList();
				Logger.Get().WriteObject(ixleVanCommonStrings.ErrorNoHost, _physicalMachines);
			}

			foreach (PhysicalMachineInventoryNodeDTO physicalMachine in physicalMachines)
			{
				AddPhysicalMachineToTable(physicalMachine);
			}
		}

		/// <summary>
		/// Replaces the template's list instead of merging, so exclusions not in the argument are
		/// dropped; duplicates between the two sources are kept.
		/// </summary>
		internal void SetExclusionList(List<string> excludedVirtualMachineUUIDs)
		{
			BackupJobTemplate.ExcludedVms = new List<string>();
			BackupJobTemplate.ExcludedVms.AddRange(excludedVirtualMachineUUIDs);
			BackupJobTemplate.ExcludedVms.AddRange(_excludedTemplateUuids);
			// Notifies descendants only after the template holds the new list.
			OnNotifyVirtualMachineExclusionListModified();
		}

		/// <summary>
		/// Passes the live table, not a copy, so subscribers see later changes made by this
		/// presenter.
		/// </summary>
		internal void OnNotifyVirtualMachineExclusionListModified()
		{
			if (NotifyVirtualMachineExclusionListModified != null)
			{
				NotifyVirtualMachineExclusionListModified(this, new DataEventArgs<DataTable>(VirtualMachineTable));
			}
		}

		/// <summary>
		/// Reloads hosts from the connection service; only connections of type HostConnectionDTO
		/// are kept, and the inventory is queried once with all of them.
		/// </summary>
		private void GetHostInformation()
		{
			_hosts.Clear();
			_hostCredentials.Clear();

			List<HostConnectionDTO> hostCreds = new List<HostConnectionDTO>(_connectionService.GetHostConnections().OfType<HostConnectionDTO>());

			//get hostnodes
			SerializableDictionary<HostConnectionDTO, HostSystemNodeDTO> hostNodes =
				_inventoryService.GetHostSystemByCredentials(hostCreds.ToArray());

			foreach (HostConnectionDTO hostCredential in hostCreds)
			{
				HostSystemNodeDTO hostNode = null;
				// A credential with no matching host node is still recorded below, so
				// _hostCredentials can be longer than _hosts.
				if (hostNodes.ContainsKey(hostCredential))
				{
					hostNode = hostNodes[hostCredential];
				}

				// Each list is locked separately while it is appended, so the two lists are never
				// updated under one lock.
				lock (_hosts)
				{
					if (hostNode != null)
					{
						_hosts.Add(hostNode);
					}
				}
				lock (_hostCredentials)
				{
					_hostCredentials.Add(hostCredential);
				}
			}
		}

		/// <summary>
		/// Collects the VMs with their disk inclusion data in one of three ways: a job without a
		/// backup group uses its single inventory node; the edit wizard reloads the template's
		/// group from the job service; a new group job uses the group selected in the wizard. It
		/// returns null when there is no backup template or any exception is thrown, and an empty
		/// list when a group yields no nodes.
		/// </summary>
		private List<VirtualMachineNodeDTO> GetVirtualMachineDiskInclusionList()
		{
			try
			{
				List<VirtualMachineNodeDTO> virtualMachines = new List<VirtualMachineNodeDTO>();
				BackupJobTemplateDTO backupJobTemplate = activeJobTemplateService.ActiveJobTemplateDTO as BackupJobTemplateDTO;
				if (backupJobTemplate == null)
				{
					return null;
				}

				if (backupJobTemplate.BackupGroupId == Guid.Empty)
				{
					InventoryNodeToBackup = _inventoryService.FindNodeByIdentifierAndConnectionId(backupJobTemplate.InventoryNodeVirtualizationObjectId, backupJobTemplate.InventorySourceId, true);
					virtualMachines = _inventoryService.GetVirtualMachineDiskInclusionList(InventoryNodeToBackup);
				}
				else if (_jobWizardInitializationService.IsEditWizard)
				{
					BackupJobTemplateDTO template = activeJobTemplateService.ActiveJobTemplateDTO as BackupJobTemplateDTO;
					if (template != null)
					{
						BackupGroupDTO backupGroup = _jobService.GetBackupGroupById(template.BackupGroupId);
						// A group that the job service cannot find is treated like a group without
						// nodes and gives an empty list.
						List<IInventoryNode> inventoryNodes = backupGroup != null ? _inventoryService.GetInventoryNodesForBackupGroup(backupGroup) : null;
						if (inventoryNodes == null)
						{
							return virtualMachines;
						}

						foreach (IInventoryNode inventoryNode in inventoryNodes)
						{
							// A node that is not an InventoryNodeDTO makes this cast throw, and
							// the catch below turns that into a null result.
							InventoryNodeDTO inventoryNodeToBackup = (InventoryNodeDTO)inventoryNode;
							if (inventoryNodeToBackup != null)
							{
								virtualMachines.AddRange(_inventoryService.GetVirtualMachineDiskInclusionList(inventoryNodeToBackup));
							}
						}
					}
				}
				else
				{
					List<IInventoryNode> inventoryNodes = _inventoryService.GetInventoryNodesForBackupGroup(_jobWizardInitializationService.SelectedBackupGroup);
					if (inventoryNodes == null)
					{
						return virtualMachines;
					}
					foreach (IInventoryNode inventoryNode in inventoryNodes)
					{
						InventoryNodeDTO inventoryNodeToBackup = (InventoryNodeDTO)inventoryNode;
						if (inventoryNodeToBackup != null)
						{
							List<VirtualMachineNodeDTO> currentList = _inventoryService.GetVirtualMachineDiskInclusionList(inventoryNodeToBackup);
							// When a single VM node yields one entry without a parent host, the
							// host is copied from the group's node so the Host column can still be
							// filled.
							if (currentList.Count == 1
								&& currentList[0].ParentHostSystemNodeDTO == null
								&& inventoryNodeToBackup is VirtualMachineNodeDTO)
							{
								currentList[0].ParentHostSystemNodeDTO = (inventoryNodeToBackup as VirtualMachineNodeDTO).ParentHostSystemNodeDTO;
							}

							virtualMachines.AddRange(currentList);
						}
					}
				}

				return virtualMachines;
			}
			catch (Exception ex)
			{
				Logger.Get().WriteObject("Exception", ex);
				return null;
			}
		}

		/// <summary>
		/// Physical counterpart of GetHostInformation; credentials without a machine node are still
		/// added to _physicalMachinesCredentials.
		/// </summary>
		private void GetPhysicalMachineInformation()
		{
			_physicalMachines.Clear();
			_physicalMachinesCredentials.Clear();

			List<PhysicalMachineConnectionDTO> physicalMachineCreds = new List<PhysicalMachineConnectionDTO>(_connectionService.GetPhysicalConnections().OfType<PhysicalMachineConnectionDTO>());

			//get physical machine nodes
			SerializableDictionary<PhysicalMachineConnectionDTO, PhysicalMachineInventoryNodeDTO> physicalMachines = _inventoryService.GetPhysicalMachineByCredentials(physicalMachineCreds.ToArray());

			foreach (PhysicalMachineConnectionDTO physicalMachineCredential in physicalMachineCreds)
			{
				PhysicalMachineInventoryNodeDTO physicalMachineNode = null;
				if (physicalMachines.ContainsKey(physicalMachineCredential))
				{
					physicalMachineNode = physicalMachines[physicalMachineCredential];
				}

				lock (_physicalMachines)
				{
					if (physicalMachineNode != null)
					{
						_physicalMachines.Add(physicalMachineNode);
					}
				}
				lock (_physicalMachinesCredentials)
				{
					_physicalMachinesCredentials.Add(physicalMachineCredential);
				}
			}
		}

		/// <summary>
		/// Same three cases as the virtual version, but machines are matched by connection name:
		/// the template's node name for a single-machine job, or each group member's node name.
		/// Members whose machine cannot be found are skipped, and any exception gives null.
		/// </summary>
		private List<PhysicalMachineInventoryNodeDTO> GetPhysicalMachineDiskInclusionList()
		{
			try
			{
				List<PhysicalMachineInventoryNodeDTO> physicalMachines = new List<PhysicalMachineInventoryNodeDTO>();
				BackupJobTemplateDTO backupJobTemplate = activeJobTemplateService.ActiveJobTemplateDTO as BackupJobTemplateDTO;
				if (backupJobTemplate == null)
				{
					return null;
				}

				if (backupJobTemplate.BackupGroupId == Guid.Empty)
				{
					// If no machine matches the name, the list passed on holds a single null
					// entry.
					PhysicalMachineNodeToBackup = _inventoryService.FindPhysicalMachineByConnectionName(backupJobTemplate.InventoryNodeName);
					var _list = new List<PhysicalMachineInventoryNodeDTO> { PhysicalMachineNodeToBackup };
					physicalMachines = _inventoryService.GetPhysicalMachineDiskInclusionList(_list);
				}
				else if (_jobWizardInitializationService.IsEditWizard)
				{
					BackupJobTemplateDTO template = activeJobTemplateService.ActiveJobTemplateDTO as BackupJobTemplateDTO;
					if (template != null)
					{
						BackupGroupDTO backupGroup = _jobService.GetBackupGroupById(template.BackupGroupId);
						if (backupGroup != null)
						{
							foreach (BackupGroupMemberDTO backupGroupMember in backupGroup.Members)
							{
								PhysicalMachineInventoryNodeDTO physicalMachineToBackup = _inventoryService.FindPhysicalMachineByConnectionName(backupGroupMember.NodeName);
								if (physicalMachineToBackup != null)
								{
									var _list = new List<PhysicalMachineInventoryNodeDTO> { physicalMachineToBackup };
									physicalMachines.AddRange(_inventoryService.GetPhysicalMachineDiskInclusionList(_list));
								}
							}
						}
					}
				}
				else
				{
					foreach (BackupGroupMemberDTO backupGroupMember in _jobWizardInitializationService.SelectedBackupGroup.Members)
					{
						PhysicalMachineInventoryNodeDTO physicalMachineToBackup = _inventoryService.FindPhysicalMachineByConnectionName(backupGroupMember.NodeName);
						if (physicalMachineToBackup != null)
						{
							var _list = new List<PhysicalMachineInventoryNodeDTO> { physicalMachineToBackup };
							var _physical = _inventoryService.GetPhysicalMachineDiskInclusionList(_list);
							physicalMachines.AddRange(_physical);
						}
					}
				}

				return physicalMachines;
			}
			catch (Exception ex)
			{
				Logger.Get().WriteObject("Exception", ex);
				return null;
			}
		}

		/// <summary>
		/// Runs inside the wait form: refreshes host data, resets the template UUIDs, then gathers
		/// the VMs, whose result decides between table and refresh UI.
		/// </summary>
		private List<VirtualMachineNodeDTO> InitializeViewHelper()
		{
			GetHostInformation();

			_excludedTemplateUuids.Clear();
			List<VirtualMachineNodeDTO> virtualMachines = GetVirtualMachineDiskInclusionList();

			return virtualMachines;
		}

		private List<PhysicalMachineInventoryNodeDTO> PhysicalMachineInitializeViewHelper()
		{
			GetPhysicalMachineInformation();

			_excludedTemplateUuids.Clear();
			List<PhysicalMachineInventoryNodeDTO> physicalMachines = GetPhysicalMachineDiskInclusionList();

			return physicalMachines;
		}

		/// <summary>
		/// Adds one row per VM; VMs without a UUID are skipped. For example, object ref "vm-12"
		/// with UUID "abc" gets the key "vm-12_abc", so the same VM reached through two group nodes
		/// gives one row.
		/// </summary>
		private void AddVmToTable(VirtualMachineNodeDTO virtualMachine)
		{
			if (string.IsNullOrEmpty(virtualMachine.UUID))
			{
				return;
			}

			DataRow row = _virtualMachineTable.NewRow();

			row[VMCOLUMN_KEY] = virtualMachine.VirtualizationObjectRefID + "_" + virtualMachine.UUID;
			row[VMCOLUMN_UUID] = virtualMachine.UUID;
			row[VMCOLUMN_NAME] = virtualMachine.Name;

			List<VirtualMachineDisk> disks = virtualMachine.Disks;

			row[VMCOLUMN_DISKS] = disks.Count;

			string notes = string.Empty;

			// Stops at the first problem disk, so disk order decides the note: an independent disk
			// listed before an unsupported one yields the incompatibility note.
			foreach (VirtualMachineDisk disk in disks)
			{
				if (disk.DiskMode == VirtualMachineDisk.VirtualMachineVirtualDiskModes.unsupported)
				{
					notes = ixleVanCommonStrings.DiskUnsupported;
					break;
				}

				if (disk.DiskMode == VirtualMachineDisk.VirtualMachineVirtualDiskModes.independent_nonpersistent
					|| disk.DiskMode == VirtualMachineDisk.VirtualMachineVirtualDiskModes.independent_persistent)
				{
					notes = ixleVanCommonStrings.DiskIncompatibility;
					break;
				}
			}

			string cannotBackupNote = virtualMachine.ConnectionState == VirtualMachineConnectionStateTypes.Connected
								? string.Empty
								: string.Format(ixleVanCommonStrings.CannotBackupVM,
												EnumHelper.GetReadableDescription(
													virtualMachine.ConnectionState));

			// For a disconnected VM the disk note and the state note are joined, e.g. "<disk
			// note>, <And> <cannot back up note>"; a connected VM keeps only the disk note.
			string stateNote = virtualMachine.ConnectionState == VirtualMachineConnectionStateTypes.Connected
								? notes
								: notes == string.Empty
									? cannotBackupNote
									: string.Format("{0}, {1} {2}", notes, ixleVanCommonStrings.And, cannotBackupNote);

			// Without a parent host the Host column keeps its default value and HostConnection
			// stays empty.
			if (virtualMachine.ParentHostSystemNodeDTO != null)
			{
				if (virtualMachine.ParentHostSystemNodeDTO.InMaintenanceMode)
				{
					// Maintenance mode is added to any earlier note with " & " or stands alone.
					stateNote = string.IsNullOrEmpty(stateNote) ? ixleVanCommonStrings.HostIsInMaintenanceMode : string.Format("{0} & {1}", stateNote, ixleVanCommonStrings.HostIsInMaintenanceMode);
				}

				row[VMCOLUMN_HOSTNAME] = virtualMachine.ParentHostSystemNodeDTO.FormattedName();
				row[VMCOLUMN_HOSTCONNECTIONNAME] = virtualMachine.ParentHostSystemNodeDTO.ConnectionName;
			}

			string thinNote = stateNote;

			// Thin disks are listed only when no other note exists; disks "A" and "B" give the
			// prefix followed by "A / B".
			if (string.IsNullOrEmpty(thinNote))
			{
				IEnumerable<string> thinNames = disks.Where(disk => disk.ThinProvisioned).Select(disk => disk.FriendlyName);
				if (thinNames.Count() > 0)
				{
					thinNote = NotesThinDiskPrefix + thinNames.Aggregate((diskname, next) => diskname + " / " + next);
				}
			}

			row[VMCOLUMN_NOTES] = thinNote;

			try
			{
				// The primary key on Key throws ConstraintException for a repeated key, and the
				// new row is dropped.
				_virtualMachineTable.Rows.Add(row);
			}
			catch (ConstraintException)
			{
				//If a constraint exception happened then the row was a duplicate. Don't add it.
			}
		}

		/// <summary>
		/// Adds one row per physical machine, keyed by connection id, and relabels the shared
		/// columns for physical machines on each call.
		/// </summary>
		private void AddPhysicalMachineToTable(PhysicalMachineInventoryNodeDTO physicalMachine)
		{
			_virtualMachineTable.Columns[VMCOLUMN_NAME].Caption = "Physical Machines";
			// Returns early only when the ID's text form is empty.
			if (string.IsNullOrEmpty(physicalMachine.ID.ToString()))
			{
				return;
			}

			DataRow row = _virtualMachineTable.NewRow();

			row[VMCOLUMN_KEY] = physicalMachine.ConnectionId;
			row[VMCOLUMN_UUID] = physicalMachine.UUID;
			row[VMCOLUMN_NAME] = physicalMachine.ConnectionName;

			Dictionary<int, DiskInformation> disks = physicalMachine.Disks;

			_virtualMachineTable.Columns[VMCOLUMN_DISKS].Caption = "Total Disks";
			row[VMCOLUMN_DISKS] = physicalMachine.Disks.Count;

			_virtualMachineTable.Columns[VMCOLUMN_SIZE].Caption = "Total Size (GB)";
			// Capacities are summed in KB and shifted right by 20, i.e. divided by 1,048,576, to
			// get whole GB: 524,288,000 KB gives 500, and any remainder is truncated.
			var size = disks.Sum(diskinfo => diskinfo.Value.CapacityInKb);
			row[VMCOLUMN_SIZE] = size >> 20;

			string notes = string.Empty;

			// A note is written only for a machine without disks: a connected machine gets the
			// no-disks message, and otherwise its connection state explains why it cannot be
			// backed up.
			if (physicalMachine.Disks.Count < 1)
			{
				if (physicalMachine.LocalConnectionState == ClientConnectionState.Connected)
				{
					notes = ixleVanCommonStrings.ThePhysicalMachineHasNoDisks;
				}
				else
				{
					notes = string.Format(ixleVanCommonStrings.CannotBackupPhysicalMachine, EnumHelper.GetReadableDescription(physicalMachine.LocalConnectionState));
				}
			}

			// Physical machines have no separate host, so both host columns hold the connection
			// name.
			row[VMCOLUMN_HOSTNAME] = physicalMachine.ConnectionName;
			row[VMCOLUMN_HOSTCONNECTIONNAME] = physicalMachine.ConnectionName;

			row[VMCOLUMN_NOTES] = notes;
			try
			{
				_virtualMachineTable.Rows.Add(row);
			}
			catch (ConstraintException)
			{
				//If a constraint exception happened then the row was a duplicate. Don't add it.
			}
		}

		/// <summary>
		/// Builds the table schema once per presenter; Key, UUID, HostConnection and Size are
		/// mapped as Hidden, and Host, Virtual Machine, Disks and Notes are normal columns.
		/// </summary>
		private DataTable CreateVMTable()
		{
			DataColumn[] keyColumns = new DataColumn[2];

			DataTable table = new DataTable("AvailableVMTable");

			//hidden columns			
			DataColumn keyColumn = new DataColumn(VMCOLUMN_KEY, Type.GetType("System.String"))
			{
				ColumnMapping = MappingType.Hidden
			};
			table.Columns.Add(keyColumn);
			keyColumns[0] = keyColumn;

			// Key is the primary key, which makes repeated keys fail in Rows.Add; the AddVmToTable
			// and AddPhysicalMachineToTable methods rely on this to drop duplicates.
			table.PrimaryKey = keyColumns;


			DataColumn UUIDColumn = new DataColumn(VMCOLUMN_UUID, Type.GetType("System.String"))
			{
				ColumnMapping = MappingType.Hidden
			};

			table.Columns.Add(UUIDColumn);


			DataColumn hostconnectionnameColumn = new DataColumn(VMCOLUMN_HOSTCONNECTIONNAME, Type.GetType("System.String"))
			{
				ColumnMapping = MappingType.Hidden
			};

			table.Columns.Add(hostconnectionnameColumn);

			//normal table columns
			DataColumn hostColumn = new DataColumn(VMCOLUMN_HOSTNAME, Type.GetType("System.String"));
			table.Columns.Add(hostColumn);
			// Rows added without a parent host show this default host text.
			table.Columns[VMCOLUMN_HOSTNAME].DefaultValue = ixleVanCommonStrings.DefaultHost;
			table.Columns[VMCOLUMN_HOSTNAME].Caption = ixleVanCommonStrings.Host;

			DataColumn nameColumn = new DataColumn(VMCOLUMN_NAME, Type.GetType("System.String"));
			table.Columns.Add(nameColumn);
			table.Columns[VMCOLUMN_NAME].Caption = ixleVanCommonStrings.VirtualMachine;

			DataColumn disksColumn = new DataColumn(VMCOLUMN_DISKS, Type.GetType("System.Int32"));
			table.Columns.Add(disksColumn);
			table.Columns[VMCOLUMN_DISKS].Caption = ixleVanCommonStrings.Disks;

			DataColumn sizeColumn = new DataColumn(VMCOLUMN_SIZE, Type.GetType("System.Int32"))
			{
				ColumnMapping = MappingType.Hidden
			};

			table.Columns.Add(sizeColumn);
			table.Columns[VMCOLUMN_SIZE].Caption = ixleVanCommonStrings.Size;

			DataColumn notesColumn = new DataColumn(VMCOLUMN_NOTES, Type.GetType("System.String"));
			table.Columns.Add(notesColumn);
			table.Columns[VMCOLUMN_NOTES].Caption = ixleVanCommonStrings.Notes;

			return table;
		}

		#endregion methods

		#region delegates

		/// <summary>
		/// Typed delegates passed to WaitForm.Show; their result is returned as object and cast
		/// back in InitializeView.
		/// </summary>
		private delegate List<VirtualMachineNodeDTO> InitializeViewDelegate();
		private delegate List<PhysicalMachineInventoryNodeDTO> PhysicalMachineInitializeViewDelegate();

		#endregion delegates

	}
}
