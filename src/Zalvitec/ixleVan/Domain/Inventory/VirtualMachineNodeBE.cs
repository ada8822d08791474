/*
 * Represents one virtual machine from the inventory as a business entity wrapped around a
 * VirtualMachineNodeDTO. Most property getters read the DTO, and setters send real changes through
 * SetProperty. The Retrieve methods fetch fresh data from the virtualization API through
 * VirtualizationAccess on PreferredConnection and copy it in. Snapshot, power, registration and
 * relocation calls go through the same managers, and snapshot changes raise SnapshotCreated or
 * BeforeSnapshotDestroyed and update CurrentSnapshotMoRefId. Migration checks compare the host the
 * API reports with ParentHostSystemNodeBE and, on a change, raise Migrated and swap in the new
 * host. Path is derived from VMPathName and Datastores by SetPaths, so both must be current before
 * it runs.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Net;

using System.Text.RegularExpressions;
using Zalvitec.ixleVan.Domain.Connection;
using Zalvitec.ixleVan.Domain.VirtualMachines;
using Zalvitec.ixleVan.Exceptions.Facade;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Vmware.Vim;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.Facade.Interfaces.VirtualMachines;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Common.Types;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;
using Ref25 = Zalvitec.Vmware.Vim25;
using Ref40 = Zalvitec.Vmware.Vim40;
using Ref50 = Zalvitec.Vmware.Vim50;
using RefVim10 = Zalvitec.Vmware.Vim;
using RefVim20 = Zalvitec.Vmware.Vim20;
using ManagedObjectReference = Zalvitec.Vmware.Vim20.ManagedObjectReference;
using Zalvitec.ixleVan.VirtualizationService.Vmware;
using Zalvitec.ixleVan.VirtualizationService;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.BET;
using Zalvitec.Logging;
using Zalvitec.BET.Windows;
using Zalvitec.Shell.Commands;
using Zalvitec.Common;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.Interfaces;
using Zalvitec.TaskFramework;
using VimServiceFacade = Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.VimServiceFacade;
using VimConnector = Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.VimConnector;



namespace Zalvitec.ixleVan.Domain.Inventory
{
	/// <summary>
	/// Provides custom behavior and properties for VirtualMachines. 
	/// 	<seealso cref="InventoryNodeBE"/>
	/// </summary>
	/// <remarks>	
	/// 	When RetrieveFullProperties is called, this class processes all the
	/// 	method invokations to the virtual machine and populates the internal
	/// 	properties within the class.
	/// </remarks>
	public class VirtualMachineNodeBE : InventoryNodeBE, IVirtualMachineNodeBE
	{
		/// <summary>
		/// Backing store for DataCenterName; an empty value means the datacenter has not been
		/// resolved yet, so the getter will try ConfigureVMDataCenterName again.
		/// </summary>
		public string _dcName = string.Empty;
        
		#region Events
		/// <summary>
		/// Raised by OnMigrated when HasVMotioned finds the VM on a different host; subscribers run
		/// before the parent host and host connection are replaced.
		/// </summary>
		public event EventHandler<VirtualMachineMigratedEventArgs> Migrated;
		/// <summary>
		/// Raised by AddSnapshot after the snapshot manager returns a reference, carrying the new
		/// snapshot's managed object reference value.
		/// </summary>
		public event EventHandler<SnapshotCreatedEventArgs> SnapshotCreated;
		/// <summary>
		/// Raised by RemoveSnapshot and the reference-based RevertToSnapshot before the snapshot
		/// manager acts, so handlers can react while the snapshot still exists.
		/// </summary>
		public event EventHandler<EventArgs> BeforeSnapshotDestroyed;
		
		#endregion
		#region Constructors and Destructors

		/// <summary>
		/// Initializes a new instance of the  class.
		/// </summary>
		protected internal VirtualMachineNodeBE()
			: base(new VirtualMachineNodeDTO())
		{
            // Path is computed only if the DTO already carries a VMPathName; a fresh empty DTO
            // leaves Path null until a later retrieval fills VMPathName.
            SetPaths();
		}
        
		/// <summary>
		/// Builds the entity from an existing DTO and connection, letting the base decide whether
		/// child nodes are also created, and then derives Path from the DTO's VMPathName.
		/// </summary>
		protected internal VirtualMachineNodeBE(VirtualMachineNodeDTO dto, WebServiceConnectionDTO connectionInfo, bool recursivelyCreate)
			: base(dto, connectionInfo, recursivelyCreate)
		{
            SetPaths();
		}
		
		/// <summary>
		/// The caller supplies the parent host entity directly, so no host entity is built here and
		/// the same host instance may be shared by several VMs.
		/// </summary>
		protected internal VirtualMachineNodeBE(VirtualMachineNodeDTO dto, IHostSystemNodeBE hostBE, WebServiceConnectionDTO connectionInfo)
			: base(dto, connectionInfo)
		{
			this.ParentHostSystemNodeBE = hostBE;
            SetPaths();
		}

		/// <summary>
		/// The parent host entity is built from hostDTO, or from the DTO's own parent host when
		/// hostDTO is null, using the host connection, and the vCenter connection is then set on
		/// it.
		/// </summary>
		protected internal VirtualMachineNodeBE(VirtualMachineNodeDTO dto, HostSystemNodeDTO hostDTO, HostConnectionDTO hostConnection, VcConnectionDTO vcConnection)
			: base(dto)
		{
			HostConnection = hostConnection;
			this.VcConnection = vcConnection;
			this.ParentHostSystemNodeBE = new HostSystemNodeBE(hostDTO ?? dto.ParentHostSystemNodeDTO, hostConnection) 
											{ VcConnection = vcConnection };
			SetPaths();
		}

		/// <summary>
		/// Same as the four-argument overload, but it hands both connections and the
		/// recursive-creation flag to the HostSystemNodeBE constructor instead of setting
		/// VcConnection afterwards.
		/// </summary>
		protected internal VirtualMachineNodeBE(VirtualMachineNodeDTO dto, HostSystemNodeDTO hostDTO, HostConnectionDTO hostConnection, VcConnectionDTO vcConnection, bool recursivelyCreate)
			: base(dto)
		{
			HostConnection = hostConnection;
			this.VcConnection = vcConnection;
			this.ParentHostSystemNodeBE = new HostSystemNodeBE(hostDTO ?? dto.ParentHostSystemNodeDTO, vcConnection, hostConnection, recursivelyCreate);
			SetPaths();
		}

		/// <summary>
		/// Adds nothing to the base disposal; kept as an override point.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Typed view of the base DTO; every constructor hands the base a VirtualMachineNodeDTO, so
		/// the cast holds for instances built through them.
		/// </summary>
		private new VirtualMachineNodeDTO DTO
		{
			get { return (VirtualMachineNodeDTO)base.DTO; }
		}

		#region Virtualization Properties
        /// <summary>
        /// Builds a new Vim20 reference of type "VirtualMachine" from the stored object ref ID on
        /// each access instead of caching it; Reconfigure and Relocate read it this way.
        /// </summary>
        public override ManagedObjectReference ManagedObjectReference
        {
            get
            {
                var mo = VimServiceFacade.GetObjectRef20("VirtualMachine", base.DTO.VirtualizationObjectRefID);
                return mo;
            }
        }
        /// <summary>
        /// Loads the hardware version lazily: the first read with an empty DTO value asks the API
        /// and stores the answer in the DTO, so later reads skip the call.
        /// </summary>
        public string Version
		{
			get
			{
                string ver = DTO.Version;

                if (string.IsNullOrEmpty(ver))
                {
                    VirtualMachineNodeDTO vmNodeDTO = VirtualizationAccess.VirtualMachineManager(PreferredConnection).GetVirtualMachineVersion(VirtualizationObjectRefID);
                    ver = vmNodeDTO.VMConfiguration.Version;
                    DTO.Version = ver;
                }

                return ver;
			}
		}
        /// <summary>
        /// Strips the "vmx-" prefix and parses the rest, so "vmx-07" gives 7 and "vmx-10" gives 10;
        /// anything that does not parse, including an empty version, gives 0.
        /// </summary>
        public int VersionNumber
        {
            get
            {
                int ver;
                string versionStr = this.Version.Replace("vmx-", "");
                if (!Int32.TryParse(versionStr, out ver))
                {
                    ver = 0;
                }

                return ver;
            }
        }
        public bool IsCBTSupported
        {
            get { return this.DTO.IsCBTSupported; }
        }

		/// <summary>
		/// Resolved on demand; when no datacenter can be found the field stays empty, so each later
		/// read repeats the lookup.
		/// </summary>
		public string DataCenterName
		{
			get
			{
				if (string.IsNullOrEmpty(this._dcName))
				{
					ConfigureVMDataCenterName();
				}

				return this._dcName;
			}
			private set
			{
				_dcName = value;
			}
		}

		/// <summary>
		/// Like the other DTO-backed setters, this calls SetProperty only when the value differs;
		/// for lists, dictionaries and configuration objects that test compares references, so a
		/// new instance with equal content still goes through SetProperty.
		/// </summary>
		public IVirtualMachineConfig VMConfiguration
		{
			get
			{
				return DTO.VMConfiguration;
			}
			set
			{
				if (DTO.VMConfiguration != value)
				{
					SetProperty("VMConfiguration", value);
				}
			}
		}

		public List<string> ConfigFiles
		{
			get
			{
				return DTO.ConfigFiles;
			}
			set
			{
				if (DTO.ConfigFiles != value)
				{
					SetProperty("ConfigFiles", value);
				}
			}
		}

		public string VMPathName
		{
			get
			{
                return DTO.VMPathName;
			}
            set
            {
                if (DTO.VMPathName != value)
                {
                    SetProperty("VMPathName", value);
                }
            }
		}

        public bool DiskUuidEnabled
        {
            get
            {
                return DTO.DiskUuidEnabled;
            }
            set
            {
                if (DTO.DiskUuidEnabled != value)
                {
                    SetProperty("DiskUuidEnabled", value);
                }
            }
        }

        public string GuestFullName
        {
            get
			{
                return DTO.GuestFullName;
            }
            set
            {
                if (DTO.GuestFullName != value)
                {
                    SetProperty("GuestFullName", value);
                }
            }
        }

        public string GuestID
        {
            get
            {
                return DTO.GuestID;
            }
            set
            {
                if (DTO.GuestID != value)
                {
                    SetProperty("GuestID", value);
                }
            }
        }

        public string LogDirectory
        {
            get
            {
                return DTO.LogDirectory;
            }
            set
            {
                if (DTO.LogDirectory != value)
                {
                    SetProperty("LogDirectory", value);
                }
            }
        }

        public bool VSSEnabled
        {
            get
            {
                return this.DTO.IsVssEnabled;
            }
        }

        public bool Quiesce
        {
            get
            {
                return this.DTO.Quiesce;
            }
            set
            {
                if (this.DTO.Quiesce != value)
                {
                    this.SetProperty("Quiesce", value);
                }
            }
        }

        /// <summary>
        /// The private setter ignores a value equal to the current state, because
        /// IsCBTStateChangable compares against the current DTO value.
        /// </summary>
        public CBTStates CBTState
        {
            get
            {
                return this.DTO.CBTState;
            }

            private set
            {
                if (IsCBTStateChangable(value))
                {
                    DTO.CBTState = value;
                }
            }
        }
        
        /// <summary>
        /// Compares this VM's UUID with the local machine's WMI UUID after ConvertToAddmFormat,
        /// telling whether this code is running inside the VM; a UUID that is not a valid GUID
        /// string makes the Guid constructor throw.
        /// </summary>
        public bool IsRunningRanger
		{
			get
			{
			    Guid wmiuuid = new Guid(UUID);
			    return EnvironmentHelper.WmiUuid.ConvertToAddmFormat().Equals(wmiuuid);
			}
		}
        
        public string GuestIpAddress
        {
            get { return DTO.GuestIpAddress; }
        }

        #endregion
        #region Location Properties
        public FolderNodeDTO ParentFolderNodeDTO
        {
            get { return DTO.ParentFolderNodeDTO; }
            set {
                if (DTO.ParentFolderNodeDTO != value)
                {
                    SetProperty("ParentFolderNodeDTO", value);
                }
            }
        }

        /// <summary>
        /// Held only in this field and not in the DTO; the constructors, OnMigrated and callers set
        /// it, and HasVMotioned, RetrieveSnapshotInfo and RetrieveConnectionInfos read its version,
        /// name and reference.
        /// </summary>
        public IHostSystemNodeBE ParentHostSystemNodeBE
        {
            get { return this._parentHostSystemNodeBE; }
            set {
                if (this._parentHostSystemNodeBE != value)
                {
                    this._parentHostSystemNodeBE = value;
                }
            }
        }
        #endregion

        #region UUID Related Properties
		public string UUID
		{
			get
			{
				return this.DTO.UUID;
			}
			set
			{
                if (this.DTO.UUID != value)
                {
                    SetProperty("UUID", value);
                }
			}
		}

		/// <summary>
		/// Written only by SetPaths, which also looks up the datastore UUID from the Datastores
		/// dictionary.
		/// </summary>
		public DatastorePath Path
		{
			get;
			private set;
		}
        #endregion

		/// <summary>
		/// Root of the snapshot tree, rebuilt by RetrieveSnapshotInfo and RetrieveFullProperties;
		/// null means no snapshot is known, and the snapshot query helpers then return empty lists.
		/// </summary>
		public ISnapshotBE RootSnapshot
		{
			get;
			set;
		}

		public bool IsTemplate
		{
			get
			{
				return DTO.IsTemplate;
			}
			set
			{
				if (DTO.IsTemplate != value)
				{
					SetProperty("IsTemplate", value);
				}
			}
		}

        public PowerStateTypes PowerState
        {
            get
            {
                return DTO.PowerState;
            }
            set
            {
                if (DTO.PowerState != value)
                {
                    this.SetProperty("PowerState", value);
                }
            }
        }

        public VirtualMachineConnectionStateTypes ConnectionState
        {
            get
            {
                return DTO.ConnectionState;
            }
            set
            {
                if (DTO.ConnectionState != value)
                {
                    this.SetProperty("ConnectionState", value);
                }
            }

        }
        public List<VirtualMachineDisk> Disks
        {
            get
            {
                return DTO.Disks;
            }
            set
            {
                if (DTO.Disks != value)
                {
                    SetProperty("Disks", value);
                }
            }
        }
        public Dictionary<string, DatastoreDTO> Datastores
        {
            get { return DTO.Datastores; }
            set
            {
                if (DTO.Datastores != value)
                {
                    SetProperty("Datastores", value);
                }
            }
        }
        #endregion

        #region Events Handlers

        /// <summary>
        /// Handlers are invoked before the parent host and host connection are replaced, so during
        /// the event this entity still reports the old host.
        /// </summary>
        protected void OnMigrated(VirtualMachineMigratedEventArgs args)
		{
			// If there are eventhandlers to handle the event
			if (Migrated != null)
			{
				Migrated(this, args);
			}

			// The new host entity is built from the host DTO carried by the event args; the cast
			// requires the factory to return a HostSystemNodeBE for that DTO.
			this.ParentHostSystemNodeBE = (HostSystemNodeBE)InventoryFactory.CreateNewInventory(args.NewHost);
			this.HostConnection = args.NewHostConnectionDTO;
		}

		protected void OnSnapShotCreated(SnapshotCreatedEventArgs args)
		{
			// If there are eventhandlers to handle the event
			if (SnapshotCreated != null)
			{
				SnapshotCreated(this, args);
			}
		}

		protected void OnBeforeSnapShotDestroyed(EventArgs args)
		{
			// If there are eventhandlers to handle the event
			if (BeforeSnapshotDestroyed != null)
			{
				BeforeSnapshotDestroyed(this, args);
			}
		}
        
        #endregion
        internal delegate object ShellAction(ShellCommand cmd);

		#region Public Methods

		#region VM methods

		/// <summary>
		/// Removes all of the snapshots of the virtaulized objects from the virtualization server's snapshot manager.
		/// </summary>
		/// <param name="task">The task to monitor the progress of.</param>
		public void RemoveVzSnapshots(IProgressable task)
		{
			// Each matching snapshot is removed on its own with removeChildren false, so children
			// of a removed snapshot stay in the tree and each removal raises
			// BeforeSnapshotDestroyed once.
			List<ISnapshotBE> snapshots = GetVzSnapshots();
			foreach (ISnapshotBE snapshot in snapshots)
			{
				ManagedObjectReference snapRef = new ManagedObjectReference { type = "VirtualMachineSnapshot", Value = snapshot.VirtualizationObjectRefID };
				RemoveSnapshot(snapRef, false, task);
			}
		}

        /// <summary>
		/// Removes all of the snapshots of the virtaulized objects from the virtualization server's snapshot manager.
		/// </summary>
		/// <param name="task">The task to monitor the progress of.</param>
		public void RemoveHybridReplicationSnapshots(IProgressable task)
		{
            // Selects snapshots whose type shares any flag with HybridReplication and removes them
            // one by one without their children.
            List<ISnapshotBE> snapshots = GetSnapshotsByType(SnapshotType.HybridReplication);
			foreach (ISnapshotBE snapshot in snapshots)
			{
				ManagedObjectReference snapRef = new ManagedObjectReference { type = "VirtualMachineSnapshot", Value = snapshot.VirtualizationObjectRefID };
				RemoveSnapshot(snapRef, false, task);
			}
		}

        /// <summary>
		/// Removes all of the snapshots of the virtaulized objects from the virtualization server's snapshot manager.
		/// </summary>
		/// <param name="task">The task to monitor the progress of.</param>
		public void RemoveConsolidatedHelperSnapshots(IProgressable task)
		{
            // The anchored pattern matches names that begin with "Consolidated Helper" or
            // "Consolidate Helper", so a name with that text later in it is not removed.
            List<ISnapshotBE> snapshots = GetSnapshotsByNameMatch("(^Consolidated Helper)|(^Consolidate Helper)");
            if (snapshots != null)
            {
                var snapRefs =  from snapshot in snapshots
                                select new ManagedObjectReference { type = "VirtualMachineSnapshot", Value = snapshot.VirtualizationObjectRefID };
                                
                                foreach(ManagedObjectReference snapRef in snapRefs)
                                {
                                    RemoveSnapshot(snapRef, false, task);
                                }
            }
		}

        /// <summary>
        /// Flag test: a snapshot qualifies when its type shares at least one bit with the requested
        /// type, so a combined type value matches snapshots of any of its flags.
        /// </summary>
        private List<ISnapshotBE> GetSnapshotsByType(SnapshotType type)
        {
            if (RootSnapshot == null)
                return new List<ISnapshotBE>();

             return (RootSnapshot.Where(x => (x.Type & type) > 0)).ToList();
        }

        /// <summary>
        /// Gets the zalvitec created snapshots.
        /// </summary>
        /// <returns></returns>
		private List<ISnapshotBE> GetVzSnapshots()
		{
            if (this.RootSnapshot == null)
                return new List<ISnapshotBE>();

            // Bitmask applied to each snapshot's integer type; a snapshot counts when any of its
            // type bits overlaps this mask.
            const int vzSnapshotTypesMask = 893;

            // Enumerates the snapshots yielded by RootSnapshot and keeps those whose type bits
            // intersect the mask, returning a new list.
            return (from ISnapshotBE s in this.RootSnapshot
                    where ((int)s.Type & vzSnapshotTypesMask) > 0
                    select s).ToList(); 

        }

        /// <summary>
        /// Returns the snapshots whose description matches the regular expression;
        /// RegexOptions.Singleline only lets "." also match newlines.
        /// </summary>
        private List<ISnapshotBE> GetSnapshotsByDescriptionMatch(string matchPattern)
        {
            if (this.RootSnapshot == null)
                return new List<ISnapshotBE>();

            return (from ISnapshotBE s in this.RootSnapshot
                    where Regex.IsMatch(s.Description, matchPattern, RegexOptions.Singleline)
                    select s).ToList();

        }
        /// <summary>
        /// Same as the description match but applied to each snapshot's name;
        /// RemoveConsolidatedHelperSnapshots uses it.
        /// </summary>
        private List<ISnapshotBE> GetSnapshotsByNameMatch(string matchPattern)
        {
            if (this.RootSnapshot == null)
                return new List<ISnapshotBE>();

            return (from ISnapshotBE s in this.RootSnapshot
                    where Regex.IsMatch(s.Name, matchPattern, RegexOptions.Singleline)
                    select s).ToList();

        }

		/// <summary>
		/// Removes all of the snapshot of the virtaulized objects from the virtualization server's snapshot manager.
		/// </summary>
		/// <param name="task">The task to monitor the progress of.</param>
        public void RemoveAllSnapshots(IProgressable task)
		{
			// The relay lives in a using block so it is disposed whether the removal returns or
			// throws.
			var manager = new ZalvitecSnapshot(PreferredConnection);
			using (var relay = new Relay(manager, task))
			{
				manager.RemoveAllSnapshotsByVmRefID(VirtualizationObjectRefID);
			}
		}

        /// <summary>
        /// Uses the third-party snapshot manager and returns its progress monitor to the caller
        /// instead of running under a relay.
        /// </summary>
        public IProgressMonitor RemoveAllSnapshotsWithEvents(IProgressable task)
		{
            var manager = new ThirdPartySnapshot(PreferredConnection);
            return manager.RemoveAllSnapshotsByVmRefIDWithEvents(VirtualizationObjectRefID);
		}

		public void RevertToSnapshot(ManagedObjectReference snapshotManagedObjectReference, IProgressable task)
		{
			var manager = new ZalvitecSnapshot(PreferredConnection);
			using (var relay = new Relay(manager, task))
			{
				// Handlers are notified before the revert, while the current snapshot still
				// exists.
				OnBeforeSnapShotDestroyed(new EventArgs());
                manager.RevertSnapshotByRefID(snapshotManagedObjectReference.Value);
			}
		}

		public void RemoveSnapshot(ManagedObjectReference snapshotManagedObjectReference, bool removeChildren, IProgressable task)
		{
			var manager = new ZalvitecSnapshot(PreferredConnection);
			using (var relay = new Relay(manager, task))
			{
				OnBeforeSnapShotDestroyed(new EventArgs());
                manager.RemoveSnapshotByRefID(snapshotManagedObjectReference.Value, removeChildren);
				// Clearing the stored ID makes CurrentSnapshotMoRefId return an empty string until
				// a new snapshot is created.
				this._currentSnapshotMoRefId = string.Empty;
			}
		}

        /// <summary>
        /// Recursive walk that fails as soon as any snapshot has more than one child: root→A→B
        /// gives true, while a root with children A and B gives false.
        /// </summary>
        private static bool CheckChildrenForLinearity(ISnapshotBE snap)
        {
            if (snap.Children.Count > 1)
                return false;

            if (snap.Children.Count > 0)
                return CheckChildrenForLinearity(snap.Children[0]);

            return true;
        }

        public ManagedObjectReference AddSnapshot(IProgressable task, SnapshotType type)
		{
            // With no preferred connection the method first tries RetrieveConnectionInfos to
            // rebuild the host and vCenter connections.
            if (this.PreferredConnection == null)
            {
                Logger.Get().WriteError("PreferredConnection is null, attempting to reconnect");
                RetrieveConnectionInfos(task);
            }

            // If reconnecting did not help, the method logs and returns null instead of throwing,
            // so callers must check for null.
            if (this.PreferredConnection == null)
            {
                Logger.Get().WriteError("PreferredConnection is null after attempting to reconnect - snapshot creation aborted");
                return null;
            }

            Logger.Get().WriteDebug("Adding snapshot for preferred connection.");

            ManagedObjectReference mor;

			var manager = new ZalvitecSnapshot(PreferredConnection, type);
			using (var relay = new Relay(manager, task))
			{
				try
				{
					// The VM's Quiesce flag decides whether the snapshot is taken quiesced.
					mor = manager.CreateByVmRefID(VirtualizationObjectRefID, this.Quiesce);

					// Allow the snapshot tree to be regenerated on next RetrieveSnapshotInfo call
					this.CurrentSnapshotMoRefId = mor.Value;
				}
				catch (Exception e)
				{
					// The message is lowercased before the check, so any casing of this server
					// error is turned into a snapshot configuration exception, chosen by whether
					// the parent host is ESXi.
					if (e.Message.ToLower().Contains("detected an invalid snapshot configuration"))
					{
                        if (this.ParentHostSystemNodeBE.GetHostType() == HostTypes.ESXi)
						    throw new SnapshotConfigurationESXiInvalidException(this.Name);
                        else
                            throw new SnapshotConfigurationInvalidException(this.Name);
					}
                    // Any other failure is rethrown unchanged with its original stack trace, and
                    // no SnapshotCreated event is raised.
                    throw;
				}
				
				// Reached only when creation succeeded, still inside the relay's scope.
				OnSnapShotCreated(new SnapshotCreatedEventArgs(mor.Value));
			}
			return mor;
		}

		/// <summary>
		/// Creates a snapshot with the given name and description through the third-party snapshot
		/// manager and returns the server's progress monitor.
		/// </summary>
		public IProgressMonitor RestoreSnapshot(string snapshotName, string description)
		{
            var manager = new ThirdPartySnapshot(PreferredConnection, snapshotName, description);
            return manager.CreateByVmRefID(VirtualizationObjectRefID, snapshotName, this.Name);
		}

        /// <summary>
        /// Unlike the overload that takes a managed object reference, this one raises no
        /// BeforeSnapshotDestroyed event and returns the server's monitor directly.
        /// </summary>
        public IProgressMonitor RevertToSnapshot(ISnapshotBE snapshot)
        {
            IProgressMonitor monitor = VirtualizationAccess.VirtualMachineManager(PreferredConnection).RevertToSnapshot(snapshot.VirtualizationObjectRefID);

            return monitor;
        }

        public void Reload()
		{
			VirtualizationAccess.VirtualMachineManager(PreferredConnection).ReloadVmByRefID(VirtualizationObjectRefID);
		}

		public IProgressMonitor PowerOn()
        {
            IProgressMonitor progressMonitor = VirtualizationAccess.VirtualMachineManager(PreferredConnection).PowerOnByRefID(VirtualizationObjectRefID);
			return progressMonitor;
		}

		public IProgressMonitor PowerOff()
		{
            IProgressMonitor progressMonitor = VirtualizationAccess.VirtualMachineManager(PreferredConnection).PowerOffByRefID(VirtualizationObjectRefID);
			return progressMonitor;
		}

		/// <summary>
		/// Registration and unregistration use HostConnection rather than PreferredConnection; the
		/// VM is registered from its datastore path rendered with all display parts.
		/// </summary>
		public virtual IProgressMonitor Register()
        {
            IProgressMonitor progressMonitor = VirtualizationAccess.VirtualMachineManager(HostConnection).RegisterVm(Path.ToString(DatastorePath.DisplayFormats.All));
			return progressMonitor;
		}

        public virtual void Unregister()
        {
            VirtualizationAccess.VirtualMachineManager(HostConnection).UnRegisterVmByRefID(VirtualizationObjectRefID);
        }

		public IProgressMonitor Rename(string newName)
		{
            IProgressMonitor progressMonitor = VirtualizationAccess.VirtualMachineManager(PreferredConnection).RenameVmByRefID(VirtualizationObjectRefID, newName);
			return progressMonitor;
		}

		public IProgressMonitor SetNotes(string newNotes)
		{
		    IProgressMonitor progressMonitor = VirtualizationAccess.VirtualMachineManager(PreferredConnection).UpdateNotesOnVmByRefID(VirtualizationObjectRefID, newNotes);
            return progressMonitor;
		}

		public void SetEventOnVm(string eventText)
		{
            VirtualizationAccess.VirtualMachineManager(PreferredConnection).SetEventOnVmByRefID(VirtualizationObjectRefID, eventText);
		}

		public IProgressMonitor Reconfigure(RefVim20.VirtualMachineConfigSpec vmConfigSpec)
		{
            return VirtualizationAccess.VirtualMachineManager(PreferredConnection).ReconfigureVm(ManagedObjectReference, vmConfigSpec);
		}

        public IProgressMonitor Reconfigure(Ref25.VirtualMachineConfigSpec vmConfigSpec)
		{
            return VirtualizationAccess.VirtualMachineManager(PreferredConnection).ReconfigureVm(ManagedObjectReference, vmConfigSpec);
		}

        public IProgressMonitor Reconfigure(Ref40.VirtualMachineConfigSpec vmConfigSpec)
		{
            return VirtualizationAccess.VirtualMachineManager(PreferredConnection).ReconfigureVm(ManagedObjectReference, vmConfigSpec);
		}

        public IProgressMonitor Reconfigure(Ref50.VirtualMachineConfigSpec vmConfigSpec)
		{
            return VirtualizationAccess.VirtualMachineManager(PreferredConnection).ReconfigureVm(ManagedObjectReference, vmConfigSpec);
		}

        /// <summary>
        /// The node looked up here is the host's parent, found by the host's
        /// ParentVirtualizationObjectRefID, and its ref ID is what goes to the DRS call along with
        /// this VM's ref ID.
        /// </summary>
        public IProgressMonitor SetDRSState(bool state, IHostSystemNodeBE host)
        {
            InventoryNodeDTO hostDTO = InventoryCache.Get().FindNodeByConnection(host.ParentVirtualizationObjectRefID, host.ConnectionName);
            return VirtualizationAccess.VirtualMachineManager(PreferredConnection).SetDRSState(state, hostDTO.VirtualizationObjectRefID, VirtualizationObjectRefID);
        }

		/// <summary>
		/// Uses the Value of the freshly built VirtualMachine reference, which equals
		/// VirtualizationObjectRefID.
		/// </summary>
		public IProgressMonitor Relocate(RefVim20.VirtualMachineRelocateSpec spec)
		{
		    IProgressMonitor progressMonitor = VirtualizationAccess.VirtualMachineManager(PreferredConnection).RelocateVm(ManagedObjectReference.Value, spec);
			return progressMonitor;
		}
        
		public void MarkAsTemplate()
		{
			VirtualizationAccess.VirtualMachineManager(PreferredConnection).MarkAsTemplate(VirtualizationObjectRefID);
		}

		/// <summary>
		/// Resolves the host's parent node from the cache and builds it with its children, because
		/// the target resource pool is found by enumerating that subtree.
		/// </summary>
		public void MarkAsVirtualMachine(IHostSystemNodeBE targetHost)
		{
			WebServiceConnectionDTO connection = targetHost.PreferredConnection;
			InventoryNodeDTO hostDTO = InventoryCache.Get().FindNodeByConnection(targetHost.ParentVirtualizationObjectRefID, connection.Host);
			InventoryNodeBE hostBE = InventoryFactory.CreateNewInventory(hostDTO, true);
			// The first resource pool entity met while enumerating the parent subtree is used.
			var targetResourcePool = hostBE.FirstOrDefault(x => x is ResourcePoolNodeBE) as ResourcePoolNodeBE;
			if (targetResourcePool == null)
			{
				throw new InventoryException("Resource pool cannot be null when marking as a template.");
			}

			VirtualizationAccess.VirtualMachineManager(PreferredConnection).MarkAsVirtualMachine(VirtualizationObjectRefID, targetHost.VirtualizationObjectRefID, targetResourcePool.VirtualizationObjectRefID);
		}

		#endregion

		#region IProgressable Members

		public event EventHandler<TaskProgressChangedEventArgs> TaskProgressChanged;

		public event EventHandler<TaskEventArgs> TaskCompleted;

		public event EventHandler<TaskEventArgs> TaskAborted;

		public event EventHandler<TaskFailedEventArgs> TaskFailed;

		public event EventHandler<TaskExecutingEventArgs> TaskExecuting;

		/// <summary>
		/// Attaches the IProgressable handlers, needed to forward events.
		/// </summary>
		/// <param name="target">
		/// target object.
		/// </param>
		void IProgressable.AttachHandlers(IProgressable target)
		{
			// Forwards each of this entity's five task events to the target so its subscribers see
			// progress from operations run here; DetachHandlers undoes the same five.
			Progressable.AttachTaskAborted(this.TaskAborted, target);
			Progressable.AttachTaskCompleted(this.TaskCompleted, target);
			Progressable.AttachTaskExecuting(this.TaskExecuting, target);
			Progressable.AttachTaskFailed(this.TaskFailed, target);
			Progressable.AttachTaskProgressChanged(this.TaskProgressChanged, target);
		}

		/// <summary>
		/// Detaches the IProgressable handlers, needed to stop forwarding events.
		/// </summary>
		/// <param name="target">
		/// target object.
		/// </param>
		void IProgressable.DetachHandlers(IProgressable target)
		{
			Progressable.DetachTaskAborted(this.TaskAborted, target);
			Progressable.DetachTaskCompleted(this.TaskCompleted, target);
			Progressable.DetachTaskExecuting(this.TaskExecuting, target);
			Progressable.DetachTaskFailed(this.TaskFailed, target);
			Progressable.DetachTaskProgressChanged(this.TaskProgressChanged, target);
		}

		/// <summary>
		/// Gets a value indicating whether asynchronous.
		/// </summary>
		bool IProgressable.Asynchronous { get; set; }

		#endregion

		/// <summary>
		/// Checks whether this virtual machine has migrated to another host.
		/// </summary>
		public void PerformVmotionCheck(IProgressable task)
		{
			// Runs the migration check and ignores its boolean result; any host change still goes
			// through OnMigrated.
			this.HasVMotioned(task);
		}

		public bool HasVMotioned(IProgressable task)
		{
			using (var s = new VMotionCheckTask(task))
			{
				// Only a vCenter connection can report a VM on another host, so without one the
				// method returns false.
				if (VcConnection != null)
				{
					// Reads the VM fresh from the API by its ref ID; a missing VM or a missing
					// parent host throws instead of returning false.
					VirtualMachineNodeDTO newVm = VirtualizationAccess.InventoryVao(PreferredConnection).GetInventoryNode(base.DTO.VirtualizationObjectRefID) as VirtualMachineNodeDTO;
					if (newVm == null)
					{
						throw new VirtualMachineNotFoundException(base.DTO.Name, base.DTO.Parent != null ? base.DTO.Parent.Name : string.Empty);
					}

					if (newVm.ParentHostSystemNodeDTO == null)
					{
						throw new HostForVirtualMachineNotFoundException(Name);
					}
					
					HostSystemNodeDTO hostSysDTO = InventoryCache.Get().FindHostInInventory(newVm.ParentHostSystemNodeDTO.VirtualizationObjectRefID, true);
					if (hostSysDTO == null)
					{
						throw new HostForVirtualMachineNotFoundException(Name);
					}

					// Migration is detected by comparing the host ref ID reported now with the
					// reference of the cached parent host entity.
					if (hostSysDTO.VirtualizationObjectRefID != this.ParentHostSystemNodeBE.ManagedObjectReference.Value)
					{
						Logger.Get().WriteDebug("The VM {0}::{1} has migrated from host {2} to host {3}.", this.Name, this.UUID, this.ParentHostSystemNodeBE.Name, hostSysDTO.Name);
						
						// The new host must already have a cached connection under its name,
						// otherwise a HostUnreachableException is thrown and the entity keeps the
						// old host.
						HostConnectionDTO conn = ConnectionCache.Get().FindHostByConnectionName(hostSysDTO.Name);
						if (conn == null)
						{
							throw new HostUnreachableException(string.Format(ixleVanCommonStrings.MigrationOccurredAndNewHostNotReached, this.Name, hostSysDTO.Name));
						}
						
						var eventArgs = new VirtualMachineMigratedEventArgs(hostSysDTO, conn); 
						OnMigrated(eventArgs);
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Detects a storage move: true when some disk with the same SCSI ID now sits on a
		/// different datastore ref, e.g. disk 0:1 moving from one datastore ref to another.
		/// </summary>
		public bool HasStorageVMotioned(IProgressable task)
		{
			using (var s = new StorageVMotionCheckTask(task))
			{
				try
				{
					var currentVm = base.DTO as VirtualMachineNodeDTO;
					if (currentVm == null)
					{
						throw new VirtualMachineNotFoundException(base.DTO.Name, base.DTO.Parent != null ? base.DTO.Parent.Name : string.Empty);
					}

					// Reads the current VM from the API by UUID and compares it with the disks
					// cached in this DTO.
					VirtualMachineNodeDTO newVm = VirtualizationAccess.VirtualMachineManager(PreferredConnection).GetVirtualMachineByUUID(currentVm.UUID);
					return currentVm.Disks.Any(
						oldDisk => newVm.Disks.Any(
							newDisk =>
							oldDisk.SCSIID == newDisk.SCSIID &&
							oldDisk.DatastoreVirtualizationObjectRefID != newDisk.DatastoreVirtualizationObjectRefID));
				}
				catch(Exception e)
				{
					// Any exception, including the VirtualMachineNotFoundException thrown above,
					// is turned into false.
					return false;
				}
			}
		}

		/// <summary>
		/// Finds the VM's datacenter name; without a cached connection for the VM's connection name
		/// it returns early and leaves the name empty.
		/// </summary>
		public void ConfigureVMDataCenterName()
		{
			var node = this.DTO as InventoryNodeDTO;
			var conn = ConnectionCache.Get().FindByConnectionName(node.ConnectionName);

			if (conn == null)
			{
				return;
			}

			// Under vCenter it walks up the parents until a datacenter node or null; when the walk
			// ends at null the name stays unchanged. A direct host connection gets the fixed
			// "ha-datacenter" name.
			if (conn is VcConnectionDTO)
			{
				while (node != null && !(node is DatacenterNodeDTO))
				{
					node = GetParentDTO(conn, node);
				}

				if (node is DatacenterNodeDTO)
				{
					DataCenterName = node.Name;
                }
			}
			else
			{
				// Default Datacenter name for ESX without VC
				DataCenterName = "ha-datacenter";
			}
		}

		/// <summary>
		/// Finds the datastore whose bracketed name appears in the path, e.g. "[ds1] vm/vm.vmx"
		/// matches the datastore named "ds1"; the first match in dictionary order wins, and no
		/// match gives an empty string.
		/// </summary>
		public string MapFilepathToDatastoreUUID(string filename)
		{
			foreach (DatastoreDTO ds in this.Datastores.Values)
			{
				if (filename.Contains(String.Format("[{0}]", ds.Name)))
				{
					return ds.UUID;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Returns true while the current vMotion lock state differs from the requested one, i.e.
		/// while the mutex command still has work to do.
		/// </summary>
		private bool ValidateVMotionLockOperation(bool vmlock)
		{
			bool isLocked = VirtualizationAccess.VirtualMachineManager(PreferredConnection).QueryVMotionLocked(VirtualizationObjectRefID);
			return vmlock != isLocked;
		}

		public void LockVmforvMotion(bool vmlock, VddkTargetDeviceBase vddkTargetDevice, ICommandAdapter adapter)
		{
			try
			{
				int retry = 0;
				const string configKey = "RetryvMotionLock";
				// The retry limit comes from the "RetryvMotionLock" setting, with 3 as the
				// default.
				int configValue = 3;

				// Failsafe to prevent an infinite loop
				int maxRetry = AppConfigHelper.GetValue(configKey, configValue);

				// Each pass re-queries the lock state and runs the mutex command with the target
				// device's environment variables; the loop ends when the state matches or after
				// maxRetry commands.
				while ((this.ValidateVMotionLockOperation(vmlock)) && retry < maxRetry)
				{
                    CommandVmMutex cmd = new CommandVmMutex(vddkTargetDevice, vmlock);
                    cmd.EnvironmentVariables.AddRange(vddkTargetDevice.GetEnvironmentVariables());
					adapter.Execute(cmd);
					retry++;
				}
			}
			catch (Exception e)
			{
				// Failures are logged and not rethrown, so callers get no signal that the lock
				// state may not have changed.
				Logger.Get().WriteError("Attempt {0} virtual machine for vMotion failed. Reason: {1}.", vmlock ? "lock" : "unlock", e.Message);
			}
		}

		/// <summary>
		/// Only changes the CBT flag on the in-memory configuration, and only for hardware version
		/// 7 or later; an older or unparseable version (0) leaves it untouched.
		/// </summary>
		public void EnableChangeBlockTracking(bool enable)
		{
            int version = this.VersionNumber;
            if (version >= 7)
            {
                if (enable != this.VMConfiguration.ChangeBlockTrackingEnabled)
                {
                    this.VMConfiguration.ChangeBlockTrackingEnabled = enable;
                }
            }
		}

        /// <summary>
        /// No snapshots count as linear.
        /// </summary>
        public bool HasLinearSnapshots()
        {
            if (RootSnapshot == null)
                return true;

            return CheckChildrenForLinearity(RootSnapshot);
        }

        /// <summary>
        /// Returns the VzScript snapshots, and only when there are none falls back to
        /// HybridReplication ones, so the two kinds are never returned together.
        /// </summary>
        public  List<ISnapshotBE> RetrieveUnsupportedSnapshots()
        {
            if (RootSnapshot == null)
            {
                return new List<ISnapshotBE>();
            }

            List<ISnapshotBE> list = GetSnapshotsByType(SnapshotType.VzScript);
            if (list.Count == 0)
                list = GetSnapshotsByType(SnapshotType.HybridReplication);

            return list;
        }

        public void RetrievePath(IProgressable task)
        {
            using (var collectApiDataTask = new CollectApiDataTask(task, this.Name))
            {
                RetrievePath();
            }
        }

        /// <summary>
        /// Only the first returned DTO is used; an empty result leaves VMPathName and Path as they
        /// were.
        /// </summary>
        public void RetrievePath()
        {
            List<VirtualMachineNodeDTO> dtos = VirtualizationAccess.VirtualMachineManager(PreferredConnection).GetVirtualMachinePath(VirtualizationObjectRefID);

            if (dtos.Count <= 0) return;

            VMPathName = dtos[0].VMPathName;
            SetPaths();            
        }

        public void RetrieveResourceInformation(IProgressable task)
        {
            using (var collectApiDataTask = new CollectApiDataTask(task, this.Name))
            {
                RetrieveResourceInformation();
            }
        }

        /// <summary>
        /// Datastores is assigned before VMPathName and SetPaths, because SetPaths maps the path to
        /// a datastore UUID through that dictionary.
        /// </summary>
        public void RetrieveResourceInformation()
        {
            List<VirtualMachineNodeDTO> dtos = VirtualizationAccess.VirtualMachineManager(PreferredConnection).GetResourceInformation(VirtualizationObjectRefID);

            if (dtos == null || dtos.Count <= 0) return;

            Datastores = dtos[0].Datastores;
            VMPathName = dtos[0].VMPathName;
            Disks = dtos[0].Disks;
            SetPaths();
        }

        /// <summary>
        /// Destroys the VM on the server by its UUID rather than by ref ID and returns the progress
        /// monitor.
        /// </summary>
        public IProgressMonitor Destroy()
        {
            return VirtualizationAccess.VirtualMachineManager(PreferredConnection).DestoryVMByUUID(UUID);
        }
        #endregion

        #region DecisionEngine BE

        #region VM Static Creation Methods
        /// <summary>
        /// Picks the pool in this order: a pool directly under the compute resource, then one under
        /// the target host, then the first one found under any host child of the compute resource;
        /// null when none exists.
        /// </summary>
        private static ResourcePoolNodeDTO GetNewVmResourcePool(IInventoryNodeBE targetHostBE, InventoryNodeDTO computeResourceDTO)
        {
            var targetHostDTO = targetHostBE.GetDTOCopy();
            InventoryNodeDTO resourcePoolDTO = computeResourceDTO.Children.Where(child => child is ResourcePoolNodeDTO).FirstOrDefault() ??
                      targetHostDTO.Children.Where(child => child is ResourcePoolNodeDTO).FirstOrDefault();
            
            InventoryNodeDTO res = resourcePoolDTO;
            if (resourcePoolDTO == null)
            {
                // Only host children are searched, and the loop stops at the first host that has a
                // resource pool child.
                foreach (var child in computeResourceDTO.Children)
                {
                    if (child is HostSystemNodeDTO)
                    {
                        res = child.Children.Where(subChild => subChild is ResourcePoolNodeDTO).FirstOrDefault();
                    }
                    if (res != null)
                    {
                        break;
                    }
                }
            }
            return (ResourcePoolNodeDTO)res;
        }

        /// <summary>
        /// Walks parent links through the inventory cache until a datacenter node is reached, then
        /// returns that datacenter's VM folder.
        /// </summary>
        private static FolderNodeDTO GetNewVmFolder(ConnectionDTO<CredentialsDTO> conn, InventoryNodeDTO computeResourceDTO)
        {
            InventoryNodeDTO node = computeResourceDTO;
            do
            {
                node = InventoryCache.Get().FindNodeByConnection(node.ParentVirtualizationObjectRefID, conn.Host);
            }
            while (!(node is DatacenterNodeDTO));

            return ((DatacenterNodeDTO)node).VmFolder;
        }
        
        /// <summary>
        /// Resolves the compute resource above the target host and returns references to the
        /// resource pool and VM folder a new VM should use; the Ref40 and Ref50 overloads do the
        /// same for their API versions.
        /// </summary>
        private static void CreateHelper(IInventoryNodeBE targetHostBE, out RefVim20.ManagedObjectReference resourcePoolMoRef, out RefVim20.ManagedObjectReference folderMoRef)
        {
            WebServiceConnectionDTO connection = targetHostBE.PreferredConnection;

            InventoryNodeDTO computeResourceDTO = InventoryCache.Get().FindNodeByConnection(targetHostBE.ParentVirtualizationObjectRefID, connection.Host);
            ResourcePoolNodeDTO newVmResourcePool = GetNewVmResourcePool(targetHostBE, computeResourceDTO); 

			FolderNodeDTO newVmFolder = GetNewVmFolder(connection, computeResourceDTO);
			// The folder is checked before the resource pool, so when both are missing the folder
			// error is the one thrown.
			if (newVmFolder == null)
			{
				throw new InventoryException("Virtual machine folder cannot be null when creating a virtual machine.");
			}

			if (newVmResourcePool == null)
			{
				throw new InventoryException("Resource pool cannot be null when creating a virtual machine.");
			}

			resourcePoolMoRef = new RefVim20.ManagedObjectReference
			                      {
			                      	type = "ResourcePool",
			                      	Value = newVmResourcePool.VirtualizationObjectRefID
			                      };

			folderMoRef = new RefVim20.ManagedObjectReference
			                  {
			                  	type = "Folder",
			                  	Value = newVmFolder.VirtualizationObjectRefID
			                  };
		}

		private static void CreateHelper(IInventoryNodeBE targetHostBE, out Ref40.ManagedObjectReference resourcePoolMoRef, out Ref40.ManagedObjectReference folderMoRef)
        {
			WebServiceConnectionDTO connection = targetHostBE.PreferredConnection;

			InventoryNodeDTO computeResourceDTO = InventoryCache.Get().FindNodeByConnection(targetHostBE.ParentVirtualizationObjectRefID, connection.Host);
            ResourcePoolNodeDTO newVmResourcePool = GetNewVmResourcePool(targetHostBE, computeResourceDTO);

			FolderNodeDTO newVmFolder = GetNewVmFolder(connection, computeResourceDTO);
			if (newVmFolder == null)
			{
				throw new InventoryException("Virtual machine folder cannot be null when creating a virtual machine.");
			}

			if (newVmResourcePool == null)
			{
				throw new InventoryException("Resource pool cannot be null when creating a virtual machine.");
			}

			resourcePoolMoRef = new Ref40.ManagedObjectReference
			                      {
			                      	type = "ResourcePool",
			                      	Value = newVmResourcePool.VirtualizationObjectRefID
			                      };

			folderMoRef = new Ref40.ManagedObjectReference
			                  {
			                  	type = "Folder",
			                  	Value = newVmFolder.VirtualizationObjectRefID
			                  };
		}
        private static void CreateHelper(IInventoryNodeBE targetHostBE, out Ref50.ManagedObjectReference resourcePoolMoRef, out Ref50.ManagedObjectReference folderMoRef)
        {
			WebServiceConnectionDTO connection = targetHostBE.PreferredConnection;

			InventoryNodeDTO computeResourceDTO = InventoryCache.Get().FindNodeByConnection(targetHostBE.ParentVirtualizationObjectRefID, connection.Host);
            ResourcePoolNodeDTO newVmResourcePool = GetNewVmResourcePool(targetHostBE, computeResourceDTO);

			FolderNodeDTO newVmFolder = GetNewVmFolder(connection, computeResourceDTO);
			if (newVmFolder == null)
			{
				throw new InventoryException("Virtual machine folder cannot be null when creating a virtual machine.");
			}

			if (newVmResourcePool == null)
			{
				throw new InventoryException("Resource pool cannot be null when creating a virtual machine.");
			}

			resourcePoolMoRef = new Ref50.ManagedObjectReference
			{
			    type = "ResourcePool",
			    Value = newVmResourcePool.VirtualizationObjectRefID
			};

			folderMoRef = new Ref50.ManagedObjectReference
			{
			    type = "Folder",
			    Value = newVmFolder.VirtualizationObjectRefID
			};
        }
        
        #endregion
        
        /// <summary>
        /// The Vim20 and Vim25 overloads pass the host's own Vim20 reference, while the Ref40 and
        /// Ref50 overloads build a HostSystem reference of their own type from the host's ref ID.
        /// </summary>
        public static IProgressMonitor Create(IHostSystemNodeBE targetHostBE, RefVim20.VirtualMachineConfigSpec spec)
		{
            RefVim20.ManagedObjectReference resourcePoolMoRef, folderMoRef;
            CreateHelper(targetHostBE, out resourcePoolMoRef, out folderMoRef);

			return VirtualizationAccess.VirtualMachineManager(targetHostBE.PreferredConnection).CreateVM(spec,
																				targetHostBE.ManagedObjectReference,
																				folderMoRef, resourcePoolMoRef);
		}
        
        /// <summary>
        /// A Vim25 spec is still paired with Vim20 folder and pool references from the Vim20
        /// helper.
        /// </summary>
        public static IProgressMonitor Create(IHostSystemNodeBE targetHostBE, Ref25.VirtualMachineConfigSpec spec)
		{
            RefVim20.ManagedObjectReference resourcePoolMoRef, folderMoRef;
            CreateHelper(targetHostBE, out resourcePoolMoRef, out folderMoRef);

			return VirtualizationAccess.VirtualMachineManager(targetHostBE.PreferredConnection).CreateVM(spec,
																				targetHostBE.ManagedObjectReference,
																				folderMoRef, resourcePoolMoRef);
		}

        public static IProgressMonitor Create(IHostSystemNodeBE targetHostBE, Ref40.VirtualMachineConfigSpec spec)
		{
            Ref40.ManagedObjectReference resourcePoolMoRef, folderMoRef;
            CreateHelper(targetHostBE, out resourcePoolMoRef, out folderMoRef);

			Ref40.ManagedObjectReference hostSystemManagedObjectRef = new Ref40.ManagedObjectReference
            {
                type = "HostSystem",
                Value = targetHostBE.VirtualizationObjectRefID
            };

			return VirtualizationAccess.VirtualMachineManager(targetHostBE.PreferredConnection).CreateVM(spec,
                hostSystemManagedObjectRef,
                folderMoRef, resourcePoolMoRef);
		}
        public static IProgressMonitor Create(IHostSystemNodeBE targetHostBE, Ref50.VirtualMachineConfigSpec spec)
		{
            Ref50.ManagedObjectReference resourcePoolMoRef, folderMoRef;
            CreateHelper(targetHostBE, out resourcePoolMoRef, out folderMoRef);

			Ref50.ManagedObjectReference hostSystemManagedObjectRef = new Ref50.ManagedObjectReference
            {
                type = "HostSystem",
                Value = targetHostBE.VirtualizationObjectRefID
            };

			return VirtualizationAccess.VirtualMachineManager(targetHostBE.PreferredConnection).CreateVM(spec,
                hostSystemManagedObjectRef,
                folderMoRef, resourcePoolMoRef);
		}
        #endregion
        
        #region VMServer DataObject wrapper methods
        /// <summary>
        /// The parent host version picks the API layout: "5.0" and above, then "4.0" and above,
        /// else the oldest call; e.g. "4.1" uses the 4.0 call. The version string must parse as
        /// System.Version with at least major and minor parts.
        /// </summary>
        public void RetrieveSnapshotInfo()
        {
            VirtualMachineNodeDTO vmd;
            if ( new Version(ParentHostSystemNodeBE.Version) >= new Version("5.0"))
                vmd = VirtualizationAccess.VirtualMachineManager(PreferredConnection).GetVirtualMachineSnapshotLayout50(VirtualizationObjectRefID);
            else if ( new Version(ParentHostSystemNodeBE.Version) >= new Version("4.0"))
                vmd = VirtualizationAccess.VirtualMachineManager(PreferredConnection).GetVirtualMachineSnapshotLayout40(VirtualizationObjectRefID);
            else
                vmd = VirtualizationAccess.VirtualMachineManager(PreferredConnection).GetVirtualMachineSnapshotLayout(VirtualizationObjectRefID);
            

            // The old tree is cleared before the null check, so a failed lookup leaves
            // RootSnapshot null.
            if (this.RootSnapshot != null)
            {
                this.RootSnapshot = null;
            }

            if (vmd == null)
            {
                var message = string.Format("Failed to get snapshot information for VM with ID '{0}'.", VirtualizationObjectRefID);

                throw new Exception(message);
            }

            if (vmd.RootSnapshot != null)
            {
                // Configuration data is attached to every DTO in the tree before the snapshot
                // entities are built from it.
                SetSnapshotVmConfigInfos(vmd.RootSnapshot);

                this.RootSnapshot = SnapshotFactory.CreateNewSnapshot(vmd.RootSnapshot);
            }
 
            this.IsTemplate = vmd.IsTemplate;
            if (this.VMConfiguration != null)
            {
                // Snapshot layouts are replaced only when the API returned some, while the current
                // and root snapshot are always overwritten.
                if (vmd.VMConfiguration.SnapshotLayouts != null)
                {
                    this.VMConfiguration.SnapshotLayouts = vmd.VMConfiguration.SnapshotLayouts;
                }
                this.VMConfiguration.CurrentSnapshot = vmd.VMConfiguration.CurrentSnapshot;
                this.VMConfiguration.RootSnapshot = vmd.RootSnapshot;
            }

        }

		/// <summary>
		/// Recursivly sets the vmconfiginfo properties on the given snapshot and all of it's children.
		/// </summary>
		/// <param name="snapshot"></param>
		private void SetSnapshotVmConfigInfos(SnapshotDTO snapshot)
		{
			// Post-order walk: children are filled before their parent, with one API call per
			// snapshot.
			foreach (SnapshotDTO child in snapshot.Children)
			{
				SetSnapshotVmConfigInfos(child);
			}

            // The 5.0 and 4.0 branches cast the DTO to the matching snapshot DTO type, which
            // requires the tree to come from the layout call of the same version.
            if (new Version(this.ParentHostSystemNodeBE.Version) >= new Version("5.0"))
			{
                Ref50.VirtualMachineConfigInfo vmConfigInfo = VirtualizationAccess.VirtualMachineManager(PreferredConnection).GetSnapshotConfig50(snapshot.VirtualizationObjectRefID);
                ((Snapshot50DTO)snapshot).VmConfigInfo50 = vmConfigInfo;
			}
            else if (new Version(this.ParentHostSystemNodeBE.Version) >= new Version("4.0"))
            {
                Ref40.VirtualMachineConfigInfo vmConfigInfo = VirtualizationAccess.VirtualMachineManager(PreferredConnection).GetSnapshotConfig40(snapshot.VirtualizationObjectRefID);
                ((Snapshot40DTO)snapshot).VmConfigInfo40 = vmConfigInfo;
            }
            else
            {
                RefVim20.VirtualMachineConfigInfo vmConfigInfo = VirtualizationAccess.VirtualMachineManager(PreferredConnection).GetSnapshotConfig(snapshot.VirtualizationObjectRefID);
                snapshot.VmConfigInfo = vmConfigInfo;
            }
		}

        public CBTStates SetCBTState(bool enable)
        {
            // The assignment goes through the private setter, which skips equal values, and the
            // expression returns the state computed by SetVMCBTState.
            return this.CBTState = this.SetVMCBTState(enable, this.CBTState);
        }

        /// <summary>
        /// DiskUuidEnabled is updated only when SetVMDiskUuidFlagState reports success.
        /// </summary>
        public bool SetDiskUuidFlagState(bool enable)
        {
            bool success = this.SetVMDiskUuidFlagState(enable);
            if (success)
            {
                DiskUuidEnabled = enable;
            }
            return success;
        }

        private bool IsCBTStateChangable(CBTStates state)
        {
            bool notstate = (this.CBTState != state);

            return notstate;
        }
        private CBTStates SetVMCBTState(bool enable, CBTStates currentState)
        {
            CBTStates state = currentState;

            // The API is called only when the wanted state differs from the current one; otherwise
            // the current state is returned unchanged.
            if (IsCBTStateChangable(enable?CBTStates.Enable:CBTStates.Disable))
            {
                VirtualMachineNodeDTO vmNodeDTO = this.DTO;
                IVirtualMachineVao virtualMachineVao = VirtualizationAccess.VirtualMachineManager(PreferredConnection);
                state = virtualMachineVao.SetCBTState(vmNodeDTO, enable);
            }
            return state;
        }

        private bool SetVMDiskUuidFlagState(bool enable)
        {
            IVirtualMachineVao virtualMachineVao = VirtualizationAccess.VirtualMachineManager(PreferredConnection);
            bool isenabled = virtualMachineVao.IsDiskUuidEnabled(VirtualizationObjectRefID);
            // Queries the flag on the server and returns true when it already equals the requested
            // value, false otherwise.
            if (isenabled == enable)
            {
                return true;
            }

            return false;
        }

        #region VM Tools query Methods
		public int GetVMWareToolsVersion()
        {
            IVirtualMachineVao virtualMachineVao = VirtualizationAccess.VirtualMachineManager(PreferredConnection);
            int toolsVersion = virtualMachineVao.GetToolsVersion(VirtualizationObjectRefID);
            return toolsVersion;
        }

		public string GetGuestFullNameFromTools()
		{
			string guestName = VirtualizationAccess.VirtualMachineManager(PreferredConnection).GetGuestFullName(VirtualizationObjectRefID);
			return guestName;
		}
        #endregion

        #endregion

        /// <summary>
        /// Lists the virtual disks recorded in a snapshot's hardware configuration. A null
        /// snapshot, an ApplicationException from the property query or any other exception gives
        /// an empty list.
        /// </summary>
        public List<IVirtualMachineDiskConfig> QuerySnapshotVirtualMachineDisks(RefVim20.ManagedObjectReference snapshot)
		{
			var retVal = new List<IVirtualMachineDiskConfig>();
			using (var t = new Tracer())
			{
				try
				{
					if (snapshot == null)
					{
						throw new ArgumentNullException("snapshot");
					}

					t.WriteLine("Querying changeid for snapshot {0}.", snapshot.Value);
					// The Vim20 snapshot reference is copied into a Vim50 reference because the
					// property query below uses the 5.0 API types.
					var moRef = new Ref50.ManagedObjectReference
									{
										type = snapshot.type,
										Value = snapshot.Value
									};

					// retrieve only what we need.
					var pathList = new string[]
									{
										"config.hardware.device"
									};

					var filter = new Ref50.PropertyFilterSpec
									{
										propSet = new Ref50.PropertySpec[] { new Ref50.PropertySpec { } }
									};
					filter.propSet[0].all = true;
					filter.propSet[0].type = "VirtualMachineSnapshot";
					filter.propSet[0].pathSet = pathList;
					filter.objectSet = new Ref50.ObjectSpec[] { new Ref50.ObjectSpec { } };
					filter.objectSet[0].obj = moRef;
					filter.objectSet[0].skip = false;

					Ref50.ObjectContent[] oc;
					try
					{
						// The connector is opened for API version "5.0" and disposed right after
						// the single property query.
						using (var vimConnector = new VimConnector(PreferredConnection, "5.0"))
						{
							oc = VimServiceFacade.RetrieveProperties(vimConnector, new[] { filter });
						}
					}
					catch (ApplicationException)
					{
						oc = null;
					}
					
					if (oc == null)
						return retVal;

					foreach (var o in oc)
					{
						if (o.propSet != null)
						{
							foreach (Ref50.DynamicProperty dp in o.propSet)
							{
								// The property name is lowercased before comparison, so only the
								// device list is read from each object's properties.
								if (dp.name.ToLower().Equals("config.hardware.device"))
								{

                                    var virtualDevices = (Ref50.VirtualDevice[])dp.val;
                                    foreach(var device in virtualDevices)
                                    {

                                        // Only VirtualDisk devices are kept; controllers and other
                                        // devices are skipped.
                                        if (device is Ref50.VirtualDisk)
                                        {
                                            var disk = new VirtualMachineDiskConfig
                                                            {
                                                                Label = device.deviceInfo.label,
                                                                Summary = device.deviceInfo.summary,
                                                                DeviceKey = device.key,
                                                                ControllerKey = device.controllerKey,
                                                                ControllerUnitNumber = device.unitNumber,
                                                            };
                                            
                                            // Flat version 2 backings supply file name, change ID,
                                            // mode and thin provisioning; raw disk mapping
                                            // backings supply the same except thin provisioning.
                                            // An empty change ID leaves ChangeID at its default.
                                            if (device.backing is Ref50.VirtualDiskFlatVer2BackingInfo)
                                            {
                                                var backing = (Ref50.VirtualDiskFlatVer2BackingInfo)device.backing;

                                                disk.FileName = backing.fileName;

                                                if (!string.IsNullOrEmpty(backing.changeId))
                                                    disk.ChangeID = backing.changeId;

                                                disk.Mode = backing.diskMode;
                                                disk.ThinProvisioned = backing.thinProvisioned;
                                            }

                                            if (device.backing is Ref50.VirtualDiskRawDiskMappingVer1BackingInfo)
                                            {
                                                var backing = (Ref50.VirtualDiskRawDiskMappingVer1BackingInfo)device.backing;

                                                disk.FileName = backing.fileName;

                                                if (!string.IsNullOrEmpty(backing.changeId))
                                                    disk.ChangeID = backing.changeId;

                                                disk.Mode = backing.diskMode;
                                            }

                                            retVal.Add(disk);
                                        }
                                    }
								}
							}
						}
					}

					return retVal;
				}
				catch (Exception ex)
				{
					t.Write(ex);
					return new List<IVirtualMachineDiskConfig>();
				}
			}
		}

		/// <summary>
		/// Downloads the VM's .nvram file from its datastore and stores it base64-encoded in
		/// VMConfiguration.Bios.
		/// </summary>
		public void RetrieveVMBiosConfig(IProgressable task)
		{
			using (new RetreiveBIOSConfig(task))
			using (var t = new Tracer())
			{
				try
				{
					string dataCenterName = this.DataCenterName; // Default: "ha-datacenter"

					// The file is looked up beside the .vmx, in the same datastore directory, with
					// the .vmx base name and an .nvram extension.
					byte[] contents = DatastoreBE.GetFile(PreferredConnection,
						dataCenterName,
						Path.Datastore,
						this.Path.Directory + this.Path.FilenameWithoutExtension + ".nvram");

					// Convert.ToBase64String throws ArgumentNullException on null contents, which
					// the handler below logs; WebException is logged too, and other exceptions
					// propagate.
					this.VMConfiguration.Bios = Convert.ToBase64String(contents);
				}
				catch (WebException wex)
				{
					t.WriteLine("Unable to to retreive BIOS Novram" + wex.Message);
				}
				catch (ArgumentNullException)
				{
					t.WriteLine("Unable to to retreive BIOS Novram. It connected but returned null");
				}
			}
		}

        /// <summary>
        /// Writes the saved BIOS back next to the .vmx only when one was captured; WebException is
        /// logged, while a malformed base64 string throws FormatException to the caller.
        /// </summary>
        public void RestoreVMBiosConfig(IProgressable task)
		{
			using (new RestoreBIOSConfig(task))
			using (var t = new Tracer())
			{
				try
				{
					if (this.VMConfiguration.Bios != null)
					{
						DatastoreBE.WriteFile(PreferredConnection,
							this.DataCenterName,
							this.Path.Datastore,
							this.Path.Directory + this.Path.FilenameWithoutExtension + ".nvram",
							Convert.FromBase64String(this.VMConfiguration.Bios));
					}

				}
				catch (WebException wex)
				{
					t.WriteLine("Unable to to restore BIOS Novram" + wex.Message);
				}
			}
		}

		public void WriteVAConfigurationDisk(byte[] diskContents, string diskPathName, int diskSizeinKB)
		{
			// The buffer is zero-filled to the full disk size, e.g. 4 KB gives 4096 bytes, and the
			// contents are copied to its start; contents larger than the buffer throw.
			// diskSizeinKB times 1024 must fit in an int.
			var bytes = new Byte[diskSizeinKB * 1024];
			diskContents.CopyTo(bytes, 0);

			// Only the datastore name is escaped, turning "+" into "%2B" before it is used in the
			// file transfer; diskPathName is passed unchanged.
			string dsName = Path.Datastore.Replace(@"+", Uri.EscapeDataString(@"+"));

			DatastoreBE.WriteFile(PreferredConnection, DataCenterName, dsName, diskPathName, bytes);
		}

		/// <summary>
		/// Source and destination both use the datacenter the cache reports for the given host DTO.
		/// </summary>
		public IProgressMonitor MoveVirtualMachineDisk(string srcName, string destName, bool createParentFolder, InventoryNodeDTO hostSystemDTO)
		{
			var dc = new Ref40.ManagedObjectReference
					{
						type = "Datacenter",
						Value = InventoryCache.Get().GetDatacenter(hostSystemDTO)
					};

			if (createParentFolder)
			{
				// The parent directory is the text before the first '/', e.g. "[ds1]
				// newvm/disk.vmdk" gives "[ds1] newvm"; a destination without '/' makes Substring
				// throw.
				string parentDir = destName.Substring(0, destName.IndexOf('/'));
				VirtualizationAccess.HostManager(PreferredConnection).MakeDirectory(parentDir, dc, true);
			}

			return VirtualizationAccess.VirtualMachineManager(PreferredConnection).MoveVirtualDisk(srcName, dc, destName, dc);
		}

        #region Create Method Overrides
        /// <summary>
        /// Runs RetrieveSnapshotInfo inside a CollectApiDataTask so the work is reported under this
        /// VM's name.
        /// </summary>
        public override void RetrieveSnapshotInfos(IProgressable task)
        {
            using (var collectApiDataTask = new CollectApiDataTask(task, this.Name))
            {
                this.RetrieveSnapshotInfo();
            }
        }

        public override void RetrieveFullProperties(IProgressable task)
		{
			using (var collectApiDataTask = new CollectApiDataTask(task, this.Name))
			{
				// The parent host version is passed so the manager can query with a matching API
				// version; no result throws VirtualMachineNotFoundException.
				VirtualMachineNodeDTO vmd = VirtualizationAccess.VirtualMachineManager(PreferredConnection).GetVirtualMachineByRefID(this.VirtualizationObjectRefID, ParentHostSystemNodeBE.Version);

				if (vmd == null)
				{
					throw new VirtualMachineNotFoundException(Name, ParentHostSystemNodeBE.Name);
				}

				// Each value goes through its setter, so only changed values reach SetProperty,
				// and an unchanged CBT state is skipped by the private setter.
				this.ConnectionState = vmd.ConnectionState;
				this.PowerState = vmd.PowerState;
                this.DiskUuidEnabled = vmd.DiskUuidEnabled;
                this.GuestFullName = vmd.GuestFullName;
                this.GuestID = vmd.GuestID;
                this.LogDirectory = vmd.LogDirectory;
                this.Datastores = vmd.Datastores;
                this.Disks = vmd.Disks;
				this.VMConfiguration = vmd.VMConfiguration;
                this.ParentFolderNodeDTO = vmd.ParentFolderNodeDTO;
				this.IsTemplate = vmd.IsTemplate;
				this.CBTState = vmd.CBTState;
				this.VMPathName = vmd.VMPathName;
				// Runs after Datastores and VMPathName are assigned, so Path and its datastore
				// UUID reflect the fresh data.
				SetPaths();

				Logger.Get().WriteObject("VirtualMachineNodeBE properties updated from API.", this, true);

                //Update RootSnapshot
                if (this.RootSnapshot != null)
                {
                    this.RootSnapshot = null;
                }

                // Unlike RetrieveSnapshotInfo, the tree is rebuilt without filling per-snapshot
                // configuration data.
                if (vmd.RootSnapshot != null)
                {
                    this.RootSnapshot = SnapshotFactory.CreateNewSnapshot(vmd.RootSnapshot);
                }
			}
		}

        public override void RetrieveConnectionInfos(IProgressable task)
        {
            using (var collectCredentialsTask = new CollectCredentialsTask(task, this.Name))
            {
                /* PreferredConnection has likely either been one we know the VM exists.
                 * so our result of this, is that the one the host chooses based on our (Vm, host) tuple.
                 * Find the VC it's under.
                 */
                if (VcConnection == null)
                {
					VirtualCenterRootNodeDTO virtualCenter = InventoryCache.Get().FindVcForVmByVmIdentifier(UUID, Name, true);
					if (virtualCenter != null)
					{
						VcConnection = ConnectionCache.Get().FindVCByConnectionName(virtualCenter.ConnectionName);
					}
                }

                // The host connection is searched in order: by the parent host's name, then by its
                // first service console IP, then by the host name on the parent host's own
                // connection.
                HostConnection = ConnectionCache.Get().FindHostByConnectionName(ParentHostSystemNodeBE.Name);
                

                //If the host finds it thats not supposed to, fallback to direct search on ip
                if (HostConnection == null && ParentHostSystemNodeBE.ServiceConsoleNicIPs.Count > 0)
                {
                    HostConnection = ConnectionCache.Get().FindHostByConnectionName(ParentHostSystemNodeBE.ServiceConsoleNicIPs[0].ToString());
                }

				if (HostConnection == null && ParentHostSystemNodeBE.HostConnection != null) 
				{
					HostConnection = ConnectionCache.Get().FindHostByConnectionName(ParentHostSystemNodeBE.HostConnection.Host);
				}
            }
        }

        /// <summary>
        /// For a VM node, the backup manager's view of the parent host is filtered down to entries
        /// whose ref ID equals this VM's.
        /// </summary>
        public override List<VirtualMachineNodeDTO> FindAllVirtualMachines()
        {
            VirtualMachineNodeDTO dto = base.DTO as VirtualMachineNodeDTO;
            if (dto == null)
            {
                return base.FindAllVirtualMachines();
            }

            HostSystemNodeDTO data = VirtualizationAccess.BackupProcessManager(PreferredConnection).GetHostSystemToBackup(dto.ParentHostSystemNodeDTO.VirtualizationObjectRefID);
            return data.VirtualMachines.Where(vm => vm.VirtualizationObjectRefID == this.VirtualizationObjectRefID).ToList();
        }

		/// <summary>
		/// Derives Path from VMPathName and tags it with the matching datastore UUID; an empty
		/// VMPathName leaves the previous Path unchanged.
		/// </summary>
		private void SetPaths()
		{
            if (string.IsNullOrEmpty(DTO.VMPathName)) return;

            Path = new DatastorePath(DTO.VMPathName) 
						{ 
							UUID = MapFilepathToDatastoreUUID(DTO.VMPathName) 
						};
		}
        #endregion

		#region InventoryNodeBE Explicit interface implementations

        /// <summary>
        /// These explicit implementations expose the base members through the IInventoryNodeBE
        /// interface.
        /// </summary>
        Type IInventoryNodeBE.DTOType { get { return base.DTOType; } }
		bool IInventoryNodeBE.IsEmpty { get { return base.IsEmpty; } }
		object IInventoryNodeBE.SyncRoot { get { return base.SyncRoot; } }

		#endregion

		#region Protected Methods

		#region Task Action Methods

		protected delegate void VMAction();

		#endregion

		#endregion

        IHostSystemNodeBE _parentHostSystemNodeBE;
        /// <summary>
        /// Set by AddSnapshot and cleared by RemoveSnapshot; the public getter treats it as a
        /// switch and usually returns a value taken from VMConfiguration.
        /// </summary>
        string _currentSnapshotMoRefId;
		public string CurrentSnapshotMoRefId
		{
			get
			{
				// With no stored ID the getter returns an empty string, whatever the configuration
				// says.
				if (string.IsNullOrEmpty(this._currentSnapshotMoRefId))
				{
					return string.Empty;
				}

				// The configuration's current snapshot wins over the stored ID when it is set.
				if (!string.IsNullOrEmpty(VMConfiguration.CurrentSnapshot))
				{
					return VMConfiguration.CurrentSnapshot;
				}

				// Next, a snapshot layout whose key equals the stored ID confirms it, e.g. a
				// stored "snapshot-12" found among the layouts returns "snapshot-12".
				if (VMConfiguration.SnapshotLayouts.Count > 0)
				{
					string snapshot = VMConfiguration.SnapshotLayouts.Find(snap => snap.keyVirtualizationId == this._currentSnapshotMoRefId).keyVirtualizationId;
					if (!string.IsNullOrEmpty(snapshot))
					{
						return snapshot;
					}
				}

				// As a last resort the root snapshot's ID is returned, otherwise an empty string.
				if (VMConfiguration.RootSnapshot != null)
				{
					return VMConfiguration.RootSnapshot.VirtualizationObjectRefID;
				}

				return string.Empty;
			}
			set
			{
				this._currentSnapshotMoRefId = value;
			}
		}
    }
}
