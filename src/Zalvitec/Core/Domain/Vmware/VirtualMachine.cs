/*
 * Represents one VMware virtual machine as a cached copy of its inventory state, and wraps the
 * remote operations performed on it. Instances come from the Load overloads or from CreateNew, and
 * all of them call Refresh. Refresh fetches a node DTO by MoRefId or Uuid through the connection
 * chosen by PreferredConnection, maps it with AutoMapper and copies it onto this object through
 * Update. Most operations follow one pattern: get an IProgressMonitor from the virtualization
 * facade, forward its progress to an optional child task of ProgressableTask, record any error in
 * a captured flag, Start the monitor, and throw TaskFailedException if the flag was set. Snapshot
 * helpers walk the cached RootSnapshot tree. Reconfigure keeps a DeviceConfigurator that
 * RollbackReconfiguration later reuses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using AutoMapper;
using Zalvitec.BET.TargetDevice;
using Zalvitec.BET.Windows;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Logging;
using Zalvitec.Shell.Interfaces;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Exceptions.Facade;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.VirtualizationService;
using Zalvitec.ixleVan.VirtualizationService.Vmware;
using Zalvitec.Vmware.Exceptions;
using Zalvitec.Vmware.Vim;

namespace Zalvitec.Core.Domain.Vmware
{
	/// <summary>
	/// Holds inventory values that are copied in by Update and stay as they are until the next
	/// Refresh. Only DiskUuidEnabled and PowerState are updated by the operations themselves,
	/// DiskUuidEnabled after a successful flag change and PowerState through RefreshPowerState.
	/// </summary>
	public class VirtualMachine : IDisposable
	{
		#region Enumerations

		/// <summary>
		/// Result of Shutdown. A soft result means the guest OS shut itself down, and a hard result
		/// means PowerOff was used.
		/// </summary>
		public enum ShutdownSuccessTypes
		{
			SoftSuccess = 0,
			SoftFailure = 1,
			HardSuccess = 2,
			HardSuccessAfterSoftFailover = 3,
			/// <summary>
			/// Alias with the same value, 3, so code comparing against either name sees the same
			/// result.
			/// </summary>
			HardSuccessAfterSoftFailure = HardSuccessAfterSoftFailover
		}

		/// <summary>
		/// Strategy passed to Shutdown. SoftFailingOverToHard first tries a guest shutdown and
		/// powers off only if that does not complete.
		/// </summary>
		public enum ShutdownTypes
		{
			Soft = 0,
			Hard = 1,
			SoftFailingOverToHard = 2,
			/// <summary>
			/// Alias with the same value, 2, as SoftFailingOverToHard.
			/// </summary>
			SoftThenHard = SoftFailingOverToHard
		}

		#endregion

		#region Private Members

		/// <summary>
		/// Set by the first Reconfigure overload so that RollbackReconfiguration can undo the same
		/// change; it stays null until that overload runs.
		/// </summary>
		private DeviceConfigurator _deviceConfigurator;
		/// <summary>
		/// Set by the error handlers of the first Reconfigure overload and of
		/// UpgradeHardwareVersion. While it is true, RollbackReconfiguration refuses to run.
		/// </summary>
		private bool _reconfigureFailed;

		private string _name;
		/// <summary>
		/// Starts empty rather than null so the Version getter can test it with IsNullOrEmpty and
		/// fall back to VmConfiguration.
		/// </summary>
		private string _version = string.Empty;
		private string _vmPathName;
		/// <summary>
		/// Cache for DatacenterName; an empty value means it has not been looked up yet.
		/// </summary>
		private string _datacenterName = string.Empty;

		/// <summary>
		/// Keyed collection of datastores; assigning it through the Datastores property recomputes
		/// Path.
		/// </summary>
		private Dictionary<string, Datastore> _datastores;

		#endregion

		#region Constructors

		/// <summary>
		/// Instances are built through the static Load and CreateNew methods, which fill the
		/// properties and then call Refresh.
		/// </summary>
		protected VirtualMachine()
		{
		}

		#region IDisposable

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only drops references to the task, host, snapshot tree and connections so they can be
		/// collected; it runs the same way from Dispose and from the finalizer.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			ProgressableTask = null;
			ParentHost = null;
			RootSnapshot = null;

			HostConnection = null;
			VcConnection = null;
		}

		/// <summary>
		/// Finalizer path; calls Dispose(false), which clears the same references.
		/// </summary>
		~VirtualMachine()
		{
			Dispose(false);
		}

		#endregion

		#endregion

		#region Properties

		public Task ProgressableTask { get; set; }

		public bool IsVssEnabled { get; set; }

		public bool IsTemplate { get; set; }

		public string Uuid { get; set; }

		public string Name
		{
			// Falls back from the VIM name to Uuid and then to MoRefId, so a machine loaded only
			// by id still has a display value for logs and task names.
			get
			{
				var name = _name ?? Uuid;
				return name ?? MoRefId;
			}
			set { _name = value; }
		}

		/// <summary>
		/// Raw name as set, without the Uuid and MoRefId fallback that Name applies, so it is null
		/// when no name was assigned.
		/// </summary>
		public string VimName { get { return _name; } }

		public string MoRefId { get; set; }

		public string ParentMoRefId { get; set; }

		public string LogDirectory { get; set; }

		public string SnapshotDirectory { get; set; }

		public string SuspendDirectory { get; set; }

		public bool DiskUuidEnabled { get; set; }

		public string GuestFullName { get; set; }

		public string GuestId { get; set; }

		public string GuestIpAddress { get; set; }

		public string Annotation { get; set; }

		public string ChangeId { get; set; }

		public string Version
		{
			// Prefers the explicitly set value; when it is empty, the version in VmConfiguration
			// is used, for example "vmx-08".
			get
			{
			    string versionCurrent = _version;
                if (string.IsNullOrEmpty(versionCurrent) && VmConfiguration != null)
                {
                    versionCurrent = VmConfiguration.Version;
                }
                return versionCurrent;
			}
			// Null is ignored, so Update copying a null Version from a freshly mapped machine
			// keeps the previous value.
			set
			{
				if (value != null)
				{
					_version = value;
				}
			}
		}

		public string VmPathName
		{
			get { return _vmPathName; }
			// SetPath needs both VmPathName and Datastores, so either assignment order ends with
			// Path set once both are present.
			set
			{
				_vmPathName = value;
				// datastore uuid gets set here
				SetPath();
			}
		}

		public bool IsCbtSupported { get; set; }

        public CBTStates CbtState { get; set; }

        public PowerStateTypes PowerState { get; set; }

        public VirtualMachineConnectionStateTypes ConnectionState { get; set; }

        /// <summary>
        /// Derived from the cached PowerState; call RefreshPowerState first for the live value.
        /// </summary>
        public bool IsPoweredOn
        {
            get { return PowerState == PowerStateTypes.PoweredOn; }
        }

        public HostSystem ParentHost { get; set; }

		public Snapshot RootSnapshot { get; set; }

		public IVirtualMachineConfig VmConfiguration { get; set; }

		public List<VirtualMachineDisk> Disks { get; set; }
		public List<VirtualMachineAdapter> Adapters { get; set; }

		public DatastorePath Path { get; private set; }

		public Dictionary<string, Datastore> Datastores
		{
			get { return _datastores; }
			// Assigning datastores recomputes Path when VmPathName is already known.
			set
			{
				_datastores = value;
				// path gets set here
				SetPath();
			}
		}

		public HostConnection HostConnection { get; set; }
		public VcConnection VcConnection { get; set; }

		public ApiConnection PreferredConnection
		{
			// Uses vCenter whenever one is attached, unless the parent is the standalone
			// "ha-host". Machines loaded directly from a VcConnection have a null ParentMoRefId
			// and therefore go through vCenter.
			get
			{
				if (VcConnection != null && ParentMoRefId != "ha-host")
				{
					return VcConnection;
				}

				return HostConnection;
			}
		}

		public WebServiceConnectionDTO VaoTempConnection
		{
			// Rebuilt from PreferredConnection on every access, so it follows any later change to
			// VcConnection, HostConnection or ParentMoRefId.
			get { return DtoMapper.MapConnection(PreferredConnection); }
		}

		public HostConnectionDTO VaoTempHostConnection
		{
			// The "as" cast yields null when the mapped DTO is not a HostConnectionDTO.
			get { return DtoMapper.MapConnection(HostConnection) as HostConnectionDTO; }
		}

		public string DatacenterName
		{
			// Looked up from the inventory on first use and cached; an empty result is not cached,
			// so it is looked up again on the next access.
			get
			{
				if (string.IsNullOrEmpty(_datacenterName))
				{
					_datacenterName = VirtualizationAccess.InventoryVao(VaoTempConnection).GetParentDatacenterName(MoRefId);
				}
				return _datacenterName;
			}
		}

		#endregion

		#region Static Helper Methods

		public static VirtualMachine Load(string vmUuid, HostSystem host)
		{
			return Load(vmUuid, host, null);
		}

		/// <summary>
		/// Loads by UUID. Refresh sees an empty MoRefId and therefore looks the machine up by Uuid,
		/// and the MoRefId is filled in afterwards from the result.
		/// </summary>
		public static VirtualMachine Load(string vmUuid, HostSystem host, Task progressableTask)
		{
			if (host.PreferredConnection == null)
			{
				throw new NullReferenceException(string.Format("The preferred connection for the host {0} was null.", host.Name));
			}

			// Copies the host's connections and MoRefId so that PreferredConnection resolves the
			// same way it does for the host.
			var vm = new VirtualMachine
			{
				ProgressableTask = progressableTask,
				ParentHost = host,
				ParentMoRefId = host.MoRefId,
				VcConnection = host.VcConnection,
				HostConnection = host.HostConnection,
				Uuid = vmUuid,
			};

			// Refresh populates every inventory property; before this call only the identifiers
			// and connections are set.
			vm.Refresh();

			return vm;
		}

		public static VirtualMachine Load(HostSystem host, string vmMoRefId)
		{
			return Load(host, vmMoRefId, null);
		}

		public static VirtualMachine Load(HostSystem host, string vmMoRefId, Task progressableTask)
		{
			if (host.PreferredConnection == null)
			{
				throw new NullReferenceException(string.Format("The preferred connection for the host {0} was null.", host.Name));
			}

			var vm = new VirtualMachine
			{
				ProgressableTask = progressableTask,
				ParentHost = host,
				ParentMoRefId = host.MoRefId,
				VcConnection = host.VcConnection,
				HostConnection = host.HostConnection,
				MoRefId = vmMoRefId,
			};

			vm.Refresh();

			return vm;
		}

		/// <summary>
		/// Loads through vCenter with no host. Name is seeded with the MoRefId so the lookup and
		/// task names have a value until Refresh replaces it.
		/// </summary>
		public static VirtualMachine Load(VcConnection vcConnection, string vmMoRefId)
		{
			var vm = new VirtualMachine
			{
				ProgressableTask = null,
				ParentHost = null,
				ParentMoRefId = null,
				VcConnection = vcConnection,
				HostConnection = null,
				MoRefId = vmMoRefId,
                Name = vmMoRefId,
			};

			vm.Refresh();

			return vm;
		}

		/// <summary>
		/// UUID variant of the vCenter load; Refresh takes the by-UUID path because MoRefId is
		/// empty.
		/// </summary>
		public static VirtualMachine Load(string vmUuid, VcConnection vcConnection)
		{
			var vm = new VirtualMachine
			{
				ProgressableTask = null,
				ParentHost = null,
				ParentMoRefId = null,
				VcConnection = vcConnection,
				HostConnection = null,
				Uuid = vmUuid,
                Name = vmUuid,
			};

			vm.Refresh();

			return vm;
		}

		#endregion

		#region Static CreateNew

		/// <summary>
		/// Creates a VM on the host in three stages: the facade creation call chosen by host
		/// version, then repair of disks whose original size has an odd sector count, then a final
		/// Refresh of a new instance that is returned. All mapping keys are device keys.
		/// </summary>
		public static VirtualMachine CreateNew(HostSystem host
			, List<NetworkMapping> networkMappings
			, List<DiskMapping> diskMappings
			, string targetDatastoreUuid
			, IVirtualMachineConfig vmConfig
			, string displayName
			, string targetVmUuid
			, Task progressableTask
			, IAdapterFactory adapterFactory
			, string vmUuidToSet = null)
		{
			// A child progress task exists only when a parent task was given; the using statement
			// accepts a null task.
			using(Task task = progressableTask == null ? null : new TaskCreateVm(progressableTask, displayName))
			{
				if(host.PreferredConnection == null)
				{
					throw new NullReferenceException(string.Format("The preferred connection for the host {0} was null.", host.Name));
				}

				Datastore targetDatastore = host.FindDatastore( targetDatastoreUuid);

				if(targetDatastore == null)
				{
					throw new NullReferenceException(string.Format("The primary target datastore {0} could not be found on host {1}", targetDatastoreUuid, host.Name));
				}

				// ToDictionary throws ArgumentException if two mappings share a key, so each
				// device key may appear only once.
				Dictionary<int, string> nets = networkMappings.ToDictionary(x => x.Key, y => y.TargetNetworkName);
				// Resolves each target datastore UUID to its name on this host, because the
				// creation call takes datastore names.
				Dictionary<int, string> disks = diskMappings.ToDictionary(x => x.Key, y => host.FindDatastore(y.TargetDatastoreUuid, true).Name);
				List<NetworkDTO> networks = ConvertToNetworkDTO(host.Networks);
				// Works on a clone so that the capacity changes made by OddDiskSectorConfigure do
				// not alter the caller's vmConfig.
				IVirtualMachineConfig configToRestore = vmConfig.Clone();
				// Returns the device keys whose disks need the odd-sector repair after creation,
				// and changes their capacity in the clone.
				List<int> oddDiskSectorKeys = OddDiskSectorConfigure(configToRestore, diskMappings);
				string createdVmRefId;

				// Chooses the creation call by host version: below 3.5.0 uses Map20, below 5.0.0
				// uses Map40, and anything else uses Map50. For example, a 4.1 host takes the
				// Map40 branch.
				if(host.Version < new Version("3.5.0"))
				{
					using(IProgressMonitor createMonitor = VirtualizationAccess.VirtualMachineManager(host.VaoTempConnection).CreateVmWithMap20(displayName, targetVmUuid, targetDatastore.Name, nets, disks, host.MoRefId, host.VmFolderMoRefId, host.ResourcePoolMoRefId, configToRestore, networks, vmUuidToSet))
					{
						bool taskFailed = false;
						TaskErrorEventArgs errorArgs = null;

						if(task != null)
						{
							createMonitor.OnProgressChanged += delegate(object sender, ProgressEventArgs e)
							{
								task.SetStatus(e.Value);
							};
						}
						// The error handler only records the failure; taskFailed is read right
						// after Start returns, so the error must already have been raised by then
						// to be seen.
						createMonitor.OnError += delegate(object sender, TaskErrorEventArgs e)
						{
							taskFailed = true;
							errorArgs = e;
						};

						Logger.Get().WriteDebug("Starting the reconfigure task that was created.");
						createMonitor.Start();

						// errorArgs is non-null here because the same handler sets both variables.
						if(taskFailed)
						{
							throw new TaskFailedException(errorArgs.Message);
						}

						createdVmRefId = createMonitor.ResultMoRefId;
					}
				}
				else if(host.Version < new Version("5.0.0"))
				{
					// Same monitor handling as the Map20 branch, with the 4.x creation call.
					using(IProgressMonitor createMonitor = VirtualizationAccess.VirtualMachineManager(host.VaoTempConnection).CreateVmWithMap40(displayName, targetVmUuid, targetDatastore.Name, nets, disks, host.MoRefId, host.VmFolderMoRefId, host.ResourcePoolMoRefId, configToRestore, networks, vmUuidToSet))
					{
						bool taskFailed = false;
						TaskErrorEventArgs errorArgs = null;

						if(task != null)
						{
							createMonitor.OnProgressChanged += delegate(object sender, ProgressEventArgs e)
							{
								task.SetStatus(e.Value);
							};
						}
						createMonitor.OnError += delegate(object sender, TaskErrorEventArgs e)
						{
							taskFailed = true;
							errorArgs = e;
						};

						Logger.Get().WriteDebug("Starting the reconfigure task that was created.");
						createMonitor.Start();

						if(taskFailed)
						{
							throw new TaskFailedException(errorArgs.Message);
						}

						createdVmRefId = createMonitor.ResultMoRefId;
					}
				}
				else
				{
					// Same monitor handling with the 5.0 and later creation call.
					using(IProgressMonitor createMonitor = VirtualizationAccess.VirtualMachineManager(host.VaoTempConnection).CreateVmWithMap50(displayName, targetVmUuid, targetDatastore.Name, nets, disks, host.MoRefId, host.VmFolderMoRefId,
																																				  host.ResourcePoolMoRefId, configToRestore, networks, vmUuidToSet))
					{
						bool taskFailed = false;
						TaskErrorEventArgs errorArgs = null;

						if(task != null)
						{
							createMonitor.OnProgressChanged += delegate(object sender, ProgressEventArgs e)
							{
								task.SetStatus(e.Value);
							};
						}
						createMonitor.OnError += delegate(object sender, TaskErrorEventArgs e)
						{
							taskFailed = true;
							errorArgs = e;
						};

						Logger.Get().WriteDebug("Starting the reconfigure task that was created.");
						createMonitor.Start();

						if(taskFailed)
						{
							throw new TaskFailedException(errorArgs.Message);
						}

						createdVmRefId = createMonitor.ResultMoRefId;
					}
				}

				// The creation can succeed without reporting a MoRefId; without one the machine
				// cannot be loaded, so this is treated as an error.
				if(string.IsNullOrEmpty(createdVmRefId))
				{
					throw new VirtualMachineNotCreatedException("Virtual machine created but could not determine target moRefId.");
				}

				// Odd-sector disks were created with a changed capacity in the clone, so each one
				// is rebuilt here with its original size.
				if(oddDiskSectorKeys.Count > 0)
				{
					var vm = new VirtualMachine
					{
						ProgressableTask = progressableTask,
						ParentHost = host,
						ParentMoRefId = host.MoRefId,
						VcConnection = host.VcConnection,
						HostConnection = host.HostConnection,
						MoRefId = createdVmRefId,
						Name = displayName,
					};

					// Run a full refresh, we may not have anything in the config file yet
					vm.Refresh();

					// Each key must exist both in the refreshed VM's disks and in the caller's
					// mappings, otherwise VirtualMachineDiskException is thrown and the remaining
					// disks are not processed.
					foreach(int oddDiskSectorKey in oddDiskSectorKeys)
					{
						int key = oddDiskSectorKey;
						VirtualMachineDisk disk = vm.Disks.Find(d => d.DeviceKey == key);
						if(disk == null)
						{
							throw new VirtualMachineDiskException(string.Format("Unable to find disk key {0} in the virtual machine.", key));
						}

						// The mapping supplies OriginalDiskSize, the byte size recorded before the
						// capacity change.
						DiskMapping mapping = diskMappings.Find(d => d.Key == key);
						if(mapping == null)
						{
							throw new VirtualMachineDiskException(string.Format("Unable to find original disk size for virtual machine disk key {0}.", key));
						}

						disk.AdapterFactory = adapterFactory;

						// Creates a local disk with the exact original size and clones it into the
						// new VM. The finally removes the local disk even when the clone throws.
						try
						{
							disk.CreateLocalOddSectorDisk(mapping.OriginalDiskSize);
							disk.CloneDisk(vm);
						}
						finally
						{
							disk.CleanLocallyCreatedDisk();
						}
					}
				}

				// Re-refresh and return it.
				var refreshedVm = new VirtualMachine
				{
					ProgressableTask = progressableTask,
					ParentHost = host,
					ParentMoRefId = host.MoRefId,
					VcConnection = host.VcConnection,
					HostConnection = host.HostConnection,
					MoRefId = createdVmRefId,
					Name = displayName
				};

				// A new instance is loaded so the returned object reflects the disks after the
				// odd-sector clones, not the state read before them.
				refreshedVm.Refresh();

				return refreshedVm;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Sends the lock or unlock command until the queried vMotion lock state matches vmlock or
		/// the retry limit is reached. Any exception is logged and swallowed, so callers get no
		/// failure signal.
		/// </summary>
		public void LockVmforvMotion(bool vmlock, VddkTargetDeviceBase vddkTargetDevice, ICommandAdapter adapter)
		{
			try
			{
                // Default limit is 3 attempts when the "RetryvMotionLock" setting is absent.
                int i = 0, retrycount = Common.AppConfigHelper.GetValue("RetryvMotionLock", 3);
                // ValidateVMotionLockOperation queries the live state before every attempt. For
                // example, with vmlock true and the VM already locked, the loop body never runs.
                while (ValidateVMotionLockOperation(vmlock) && (i < retrycount))
                {
                    CommandVmMutex vmMutex = new CommandVmMutex(vddkTargetDevice, vmlock);
                    vmMutex.EnvironmentVariables.AddRange(vddkTargetDevice.GetEnvironmentVariables());
                    adapter.Execute(vmMutex);
                    i += 1;
                }
			}
			catch(Exception e)
			{
				// Logs "lock" or "unlock" according to the requested operation.
				Logger.Get().WriteError("Attempt {0} virtual machine for vMotion failed. Reason: {1}.", vmlock ? "lock" : "unlock", e.Message);
			}
		}

        /// <summary>
        /// Expects versions in the "vmx-N" form. "vmx-07" becomes 7 and "vmx-09" becomes 9, so that
        /// pair runs the upgrade, while asking for "vmx-07" on a "vmx-08" machine returns without
        /// creating a task.
        /// </summary>
        public void UpgradeHardwareVersion(string newHardWareVersion)
        {
            // Convert to ints.
            int iCurHardwareVersion = int.Parse(Version.Replace("vmx-", ""));
            // int.Parse throws FormatException when the text after removing "vmx-" is not a
            // number.
            int iNewhHardwareVersion = int.Parse(newHardWareVersion.Replace("vmx-", ""));

            // Make sure that we are increasing the version only. See Product bug 36452.
            if (iNewhHardwareVersion <= iCurHardwareVersion)
                return;

            // Version still holds the old value here; it is not updated after the upgrade, so a
            // Refresh is needed to see the new one.
            using (Task task = ProgressableTask == null ? null : new TaskUpgradeVmHardwareVersion(ProgressableTask, Name, Version, newHardWareVersion))
            {
                bool taskFailed = false;
                TaskErrorEventArgs errorArgs = null;

                IProgressMonitor upgradeMonitor = VirtualizationAccess.VirtualMachineManager(VaoTempConnection).UpgradeVmHardwareVersion(MoRefId, newHardWareVersion);

                if (task != null)
                {
                    upgradeMonitor.OnProgressChanged += delegate(object sender, ProgressEventArgs e)
                    {
                        task.SetStatus(e.Value);
                    };
                }

                upgradeMonitor.OnError += delegate(object sender, TaskErrorEventArgs e)
                {
                    taskFailed = true;
                    errorArgs = e;
                    // Setting this also blocks RollbackReconfiguration, since a failed upgrade
                    // leaves no reconfiguration to undo.
                    _reconfigureFailed = true;
                    Logger.Get().WriteWarning("VirtualMachine::UpgradeHardwareVersion-> Error encountered, Reason: {0}", e.Message);
                };

                Logger.Get().WriteDebug("Starting the upgrade virtual machine hardware task that was created.");
                upgradeMonitor.Start();

                // Thrown inside the using so the child task is disposed before the exception
                // leaves.
                if (taskFailed) throw new TaskFailedException(errorArgs.Message);
            }
        }

		/// <summary>
		/// Reconfigures the VM to configureToThisConfig through a DeviceConfigurator kept in a
		/// field, which lets RollbackReconfiguration undo the change later. Network and disk
		/// dictionaries are keyed by device key.
		/// </summary>
		public void Reconfigure(List<NetworkMapping> networkMappings, List<DiskMapping> diskMappings, IVirtualMachineConfig configureToThisConfig, string displayName)
		{
			Dictionary<int, string> nets = networkMappings.ToDictionary(x => x.Key, y => y.TargetNetworkName);
			// Resolves datastores through ParentHost, so this overload needs a machine loaded with
			// a host.
			Dictionary<int, string> disks = diskMappings.ToDictionary(x => x.Key, y => ParentHost.FindDatastore(y.TargetDatastoreUuid).Name);

            using (Task task = ProgressableTask == null ? null : new TaskReconfigureVm(ProgressableTask, Name))
            {
            	bool taskFailed = false;
            	TaskErrorEventArgs errorArgs = null;

            	// The current VmConfiguration is passed as the starting state, so it should be
            	// fresh from Refresh before calling.
            	_deviceConfigurator = new DeviceConfigurator(VaoTempConnection, MoRefId, nets, disks, VmConfiguration, configureToThisConfig, displayName);
            	IProgressMonitor reconfigureMonitor = _deviceConfigurator.ReConfigure();

				if (task != null)
				{
					reconfigureMonitor.OnProgressChanged += delegate(object sender, ProgressEventArgs e)
					{
						task.SetStatus(e.Value);
					};
				}
				
				// Marks the reconfiguration as failed, which later stops RollbackReconfiguration
				// from trying to undo it.
				reconfigureMonitor.OnError += delegate(object sender, TaskErrorEventArgs e)
				{
					taskFailed = true;
					errorArgs = e;
					_reconfigureFailed = true;
					Logger.Get().WriteWarning("VirtualMachine::Reconfigure-> Error encountered, Reason: {0}", e.Message);
				};

				Logger.Get().WriteDebug("Starting the reconfigure task that was created.");
				reconfigureMonitor.Start();

				// The monitor from the DeviceConfigurator is not disposed here, unlike the
				// monitors in the other operations.
				if (taskFailed)
				{
					throw new TaskFailedException(errorArgs.Message);
				}
            }
		}

		/// <summary>
		/// Undoes the last reconfiguration from the first Reconfigure overload. It only logs a
		/// warning when that overload never ran or a failure flag is set.
		/// </summary>
		public void RollbackReconfiguration()
		{
			// Both conditions return early, so a rollback runs only after a Reconfigure that
			// reported no error.
			if (_deviceConfigurator == null || _reconfigureFailed)
			{
				Logger.Get().WriteWarning("VirtualMachine::RollbackConfiguration-> Unable to rollback.");
				return;
			}

			using (Task task = ProgressableTask == null ? null : new TaskReconfigureVm(ProgressableTask, Name))
			{
				bool taskFailed = false;
				TaskErrorEventArgs errorArgs = null;

				// The rollback monitor is built from the same configurator, which holds the
				// original and target configurations.
				IProgressMonitor reconfigureMonitor = _deviceConfigurator.Rollback();

				if (task != null)
				{
					reconfigureMonitor.OnProgressChanged += delegate(object sender, ProgressEventArgs e)
					{
						task.SetStatus(e.Value);
					};
				}

				reconfigureMonitor.OnError += delegate(object sender, TaskErrorEventArgs e)
				{
					taskFailed = true;
					errorArgs = e;
				};

				Logger.Get().WriteDebug("Starting the rollback of the reconfiguration task that was created.");
				reconfigureMonitor.Start();

				if (taskFailed)
				{
					throw new TaskFailedException(errorArgs.Message);
				}
			}
		}

		/// <summary>
		/// Variant that passes a target datastore name to the Map20 reconfigure call. It does not
		/// set _deviceConfigurator, so its changes cannot be rolled back through
		/// RollbackReconfiguration.
		/// </summary>
		public void Reconfigure(List<NetworkMapping> networkMappings, List<DiskMapping> diskMappings, IVirtualMachineConfig configureToThisConfig, string displayName, string targetDataStoreName)
		{
			var nets = networkMappings.ToDictionary(x => x.Key, y => y.TargetNetworkName);
			var disks = diskMappings.ToDictionary(x => x.Key, y => ParentHost.FindDatastore(y.TargetDatastoreUuid).Name);

			using (Task task = ProgressableTask == null ? null : new TaskReconfigureVm(ProgressableTask, Name))
			{
				bool taskFailed = false;
				TaskErrorEventArgs errorArgs = null;

				// Compares the current VmConfiguration with configureToThisConfig on the facade
				// side; the monitor is disposed by the using.
				using (IProgressMonitor reconfigureMonitor = VirtualizationAccess.VirtualMachineManager(VaoTempConnection).ReconfigureVmWithMap20(MoRefId, nets, disks, VmConfiguration, configureToThisConfig, displayName, targetDataStoreName))
				{
					if (task != null)
					{
						reconfigureMonitor.OnProgressChanged += delegate(object sender, ProgressEventArgs e)
						{
							task.SetStatus(e.Value);
						};
					}

					reconfigureMonitor.OnError += delegate(object sender, TaskErrorEventArgs e)
					{
						taskFailed = true;
						errorArgs = e;
					};

					Logger.Get().WriteDebug("Starting the reconfigure task that was created.");
					reconfigureMonitor.Start();

					if (taskFailed)
					{
						throw new TaskFailedException(errorArgs.Message);
					}
				}
			}
		}

		/// <summary>
		/// Does nothing for machines loaded without a host, such as those from the vCenter Load
		/// overloads.
		/// </summary>
		public void CheckHostForMaintenanceMode()
		{
			if (ParentHost != null)
			{
				ParentHost.CheckForMaintenanceMode();
			}
		}

		/// <summary>
		/// Queries the live state, stores it in PowerState and returns it; shutdown polling relies
		/// on this on every loop.
		/// </summary>
		public PowerStateTypes RefreshPowerState()
		{
			PowerStateTypes powerState = VirtualizationAccess.ReplicationProcessManager(VaoTempConnection).GetVirtualMachinePowerState(MoRefId, Name);
			PowerState = powerState;
			return PowerState;
		}

		/// <summary>
		/// Reloads all inventory state. The lookup is by MoRefId when it is known and by Uuid
		/// otherwise, and the result is copied onto this object.
		/// </summary>
		public void Refresh()
		{
			using  (Task task = ProgressableTask != null ? new TaskRefreshVm(ProgressableTask, Name) : null)
			{
				VirtualMachineNodeDTO vm = null;

				// The by-UUID lookup is taken only before a MoRefId is known; Update then stores
				// the found MoRefId, so later refreshes use it.
				if (string.IsNullOrEmpty(MoRefId))
				{
					vm = VirtualizationAccess.ReplicationProcessManager(VaoTempConnection).GetVirtualMachineToReplicateByUuid(Uuid);
				}
				else
				{
					vm = VirtualizationAccess.ReplicationProcessManager(VaoTempConnection).GetVirtualMachineToReplicate(MoRefId, Name);
				}

				// AutoMapper builds a separate VirtualMachine, and Update copies its fields here
				// so existing references to this object stay valid.
				VirtualMachine virtualMachine = Mapper.Map<VirtualMachineNodeDTO, VirtualMachine>(vm);
				// Also replaces Disks, Adapters, VmConfiguration and RootSnapshot wholesale, so
				// references taken earlier point to the old objects.
				Update(virtualMachine);
			}
		}

		/// <summary>
		/// Hard power-off through the facade; PowerState is not refreshed afterwards.
		/// </summary>
		public void PowerOff()
		{
			Logger.Get().WriteDebug(string.Format("Powering off {0} via {1}.", Name, PreferredConnection.Host));

			using (Task task = ProgressableTask == null ? null : new TaskPowerOffVm(ProgressableTask, Name))
			{
				bool taskFailed = false;
				TaskErrorEventArgs errorArgs = null;

				using (IProgressMonitor powerOffvmMonitor = VirtualizationAccess.VirtualMachineManager(VaoTempConnection).PowerOffByRefID(MoRefId))
				{
					// A null monitor means the facade did not create the task; the name in the
					// exception falls back to a fixed label when there is no child task.
					if (powerOffvmMonitor == null)
					{
						throw new TaskNotCreatedException(task == null ? "Power Off Virtual Machine" : task.TaskName);
					}

					if (task != null)
					{
						powerOffvmMonitor.OnProgressChanged += delegate(object sender, ProgressEventArgs e)
						{
							task.SetStatus(e.Value);
						};
					}

					powerOffvmMonitor.OnError += delegate(object sender, TaskErrorEventArgs e)
					{
						taskFailed = true;
						errorArgs = e;
					};

					Logger.Get().WriteDebug("Starting the reconfigure task that was created.");
					powerOffvmMonitor.Start();

					// Thrown inside both using blocks, so the monitor and task are disposed as the
					// exception leaves.
					if (taskFailed)
					{
						throw new TaskFailedException(errorArgs.Message);
					}
				}
			}
		}

		/// <summary>
		/// Power-on follows the same monitor pattern as PowerOff and also builds a Relay between
		/// the child task and the parent task.
		/// </summary>
		public void PowerOn()
		{
			Logger.Get().WriteDebug(string.Format("Powering on {0} via {1}.", Name, PreferredConnection.Host));

			Relay relay = null;

			using (Task task = ProgressableTask == null ? null : new TaskPowerOnVm(ProgressableTask, Name))
			{
				bool taskFailed = false;
				TaskErrorEventArgs errorArgs = null;

				// The Relay is created only with a parent task, so relay stays null otherwise and
				// the finally skips it.
				if (ProgressableTask != null)
				{
					relay = new Relay(task, ProgressableTask);
				}

				try
				{
					using (IProgressMonitor powerOnvmMonitor = VirtualizationAccess.VirtualMachineManager(VaoTempConnection).PowerOnByRefID(MoRefId))
					{
						if (powerOnvmMonitor == null)
						{
							throw new TaskNotCreatedException(task == null ? "Power On Virtual Machine" : task.TaskName);
						}

						if (task != null)
						{
							powerOnvmMonitor.OnProgressChanged += delegate(object sender, ProgressEventArgs e)
							{
								task.SetStatus(e.Value);
							};
						}

						powerOnvmMonitor.OnError += delegate(object sender, TaskErrorEventArgs e)
						{
							taskFailed = true;
							errorArgs = e;
						};

						Logger.Get().WriteDebug("Starting the reconfigure task that was created.");
						powerOnvmMonitor.Start();

						if (taskFailed)
						{
							throw new TaskFailedException(errorArgs.Message);
						}
					}
				}
				finally
				{
					// Disposed in finally so it is released even when the monitor was not created
					// or the task failed.
					if (relay != null) relay.Dispose();
				}
			}
		}

		/// <summary>
		/// Example: ShutdownTypes.SoftThenHard on a guest that does not stop in time returns
		/// HardSuccessAfterSoftFailover after PowerOff. PowerOff failures surface as exceptions
		/// rather than as a failure value.
		/// </summary>
		public ShutdownSuccessTypes Shutdown(ShutdownTypes typeOfShutdown)
		{
			// A soft request never falls back to power-off; SoftFailure is returned instead.
			if (typeOfShutdown == ShutdownTypes.Soft)
			{
				if(ShutdownGuestOperatingSystem())
				{
					return ShutdownSuccessTypes.SoftSuccess;
				}
				return ShutdownSuccessTypes.SoftFailure;
			}
			// For ShutdownTypes.Hard and ShutdownTypes.SoftFailingOverToHard
			if (typeOfShutdown == ShutdownTypes.Hard)
			{
				// PowerOff throws on failure, so reaching the return means the power-off task
				// succeeded.
				PowerOff();
				return ShutdownSuccessTypes.HardSuccess;
			}
			// Only SoftFailingOverToHard reaches here, since the other two values returned above.
			bool softShutdownResult = ShutdownGuestOperatingSystem();
			if (softShutdownResult)
			{
				return  ShutdownSuccessTypes.SoftSuccess;
			}
			PowerOff();
			return ShutdownSuccessTypes.HardSuccessAfterSoftFailover;
		}

		/// <summary>
		/// Asks the guest to shut down, then polls the power state every 10 seconds until it is off
		/// or the timeout passes. It returns false on timeout or on any exception and never throws.
		/// </summary>
		public bool ShutdownGuestOperatingSystem()
		{
			Logger.Get().WriteDebug(string.Format("Attempting to shutdown guest operatiing system on {0} via {1}.", Name, PreferredConnection.Host));

			// An already powered-off VM counts as success without sending a shutdown request.
			if (RefreshPowerState() == PowerStateTypes.PoweredOff) return true;

			Task task = null;

			// Minutes to wait; defaults to 3 when "GuestOSShutdownTimeoutInMinutes" is not
			// configured.
			var timeoutInMinutes = AppConfigHelper.GetValue("GuestOSShutdownTimeoutInMinutes", 3);
			// Number of 10-second polls. The default 3 minutes gives 3 * 60 / 10 = 18 polls.
			var totalSteps = timeoutInMinutes * 60 / 10; // 10 is the sleep time
			var ticks = 1;

			try
			{
				if (ProgressableTask != null)
				{
					task = new TaskShutdownVm(ProgressableTask, Name);
				}

				// This request addresses the VM by Uuid, while the other operations here use
				// MoRefId.
				VirtualizationAccess.VirtualMachineManager(VaoTempConnection).ShutdownGuestOperatingSystemByUuid(Uuid);
				// The loop also stops on any state other than PoweredOn, so a suspended VM ends
				// the wait early.
				while (RefreshPowerState() == PowerStateTypes.PoweredOn && ticks <= totalSteps)
				{
					Thread.Sleep(10000);
					// Integer arithmetic: with 18 steps, 100 / 18 = 5, so progress goes 5, 10, up
					// to 90 before being set to 100 below.
					if (task != null) task.SetStatus((100 / totalSteps) * ticks++);
				}

				if (task != null)
					task.SetStatus(100);

				// A final live check decides the result; a VM still powered on after the last poll
				// counts as a timeout.
				if (RefreshPowerState() == PowerStateTypes.PoweredOn) // We timed out, it did not shutdown
				{
					return false;
				}
				return true;
			}
			catch (Exception ex)
			{
				// Exceptions from the request or the polling are logged and turned into a false
				// result.
				Logger.Get().WriteWarning("Shutdown of GuestOS failed, Reasion: {0}", ex.Message);
				return false;
			}
			finally
			{
				if (task != null) task.Dispose();
			}
		}

		/// <summary>
		/// Writes the note text to the VM through a facade task, using the same Relay and monitor
		/// pattern as PowerOn.
		/// </summary>
		public void UpdateNotes(string note)
		{
			Logger.Get().WriteDebug(string.Format("Updating Notes on {0} via {1}.", Name, PreferredConnection.Host));

			Relay relay = null;

			using (Task task = ProgressableTask == null ? null : new TaskUpdateVmNotes(ProgressableTask, Name))
			{
				bool taskFailed = false;
				TaskErrorEventArgs errorArgs = null;

				if (ProgressableTask != null)
				{
					relay = new Relay(task, ProgressableTask);
				}

				try
				{
					using (IProgressMonitor updateNotesVmMonitor =
						VirtualizationAccess.VirtualMachineManager(VaoTempConnection).UpdateNotesOnVmByRefID(MoRefId, note))
					{
						if (updateNotesVmMonitor == null)
						{
							throw new TaskNotCreatedException(task == null ? "Updating Notes" : task.TaskName);
						}

						if (task != null)
						{
							updateNotesVmMonitor.OnProgressChanged += delegate(object sender, ProgressEventArgs e)
							{
								task.SetStatus(e.Value);
							};
						}

						updateNotesVmMonitor.OnError += delegate(object sender, TaskErrorEventArgs e)
						{
							taskFailed = true;
							errorArgs = e;
						};

						Logger.Get().WriteDebug("Starting the reconfigure task that was created.");
						updateNotesVmMonitor.Start();

						if (taskFailed)
						{
							throw new TaskFailedException(errorArgs.Message);
						}
					}
				}
				finally
				{
					if (relay != null) relay.Dispose();
				}
			}
		}

		/// <summary>
		/// Fire-and-forget facade call with no task or monitor; any exception propagates to the
		/// caller.
		/// </summary>
		public void SetVMEvent(string eventText)
		{
			Logger.Get().WriteDebug(string.Format("Setting event on {0} via {1}.", Name, PreferredConnection.Host));
			VirtualizationAccess.VirtualMachineManager(VaoTempConnection).SetEventOnVmByRefID(MoRefId, eventText);
		}
		
		/// <summary>
		/// Downloads the .nvram file that shares VmPathName's directory and base name, and stores
		/// it base64-encoded in VmConfiguration.Bios. Returns true only when the download
		/// succeeded.
		/// </summary>
		public bool RetrieveVMBios()
		{
			bool success = false;
			using (Tracer tracer = new Tracer())
			{
				try
				{
				    // Needs Path, which is set only after Refresh has supplied both VmPathName and
				    // Datastores. Only WebException and ArgumentNullException are handled below;
				    // other exceptions propagate.
				    VmConfiguration.Bios = Convert.ToBase64String(VirtualizationAccess.DatastoreManager(VaoTempConnection).GetFile(DatacenterName, Path.Datastore, Path.Directory + Path.FilenameWithoutExtension + ".nvram"));
				    success = true;
				}
                catch (WebException e)
                {
                    tracer.WriteLine("Unable to to retreive BIOS Novram" + e.Message);
                }
                catch (ArgumentNullException)
                {
                    tracer.WriteLine("Unable to to retreive BIOS Novram. It connected but returned null");
                }
			}
			return success;
		}

		/// <summary>
		/// Writes VmConfiguration.Bios back, decoded from base64, to the .nvram file beside the
		/// VM's configuration file.
		/// </summary>
		public void WriteVMBios()
		{
			using (Tracer tracer = new Tracer())
			{
				try
				{
					string dcName = DatacenterName;

					// Convert.FromBase64String throws ArgumentNullException for a null Bios, so
					// the catch below traces that case instead of throwing.
					VirtualizationAccess.DatastoreManager(VaoTempConnection)
						.WriteFile(DatacenterName, Path.Datastore, Path.Directory + Path.FilenameWithoutExtension + ".nvram", Convert.FromBase64String(VmConfiguration.Bios));
                }
                catch (WebException e)
                {
                    tracer.WriteLine("Unable to to retreive BIOS Novram" + e.Message);
                }
                catch (ArgumentNullException)
                {
                    tracer.WriteLine("Unable to to retreive BIOS Novram. It connected but returned null");
                }
			}
		}

		/// <summary>
		/// Reads the disk's descriptor .vmdk from the datastore and converts its extent sector
		/// count to bytes. Returns -1 when the disk is unknown, the descriptor has no matching
		/// line, or reading or parsing fails.
		/// </summary>
		public long GetDiskSizeFromWebDatastoreBrowser(int deviceKey)
		{
			Logger.Get().EnterMethod("VirtualMachine::GetDiskSizeFromWebDatastoreBrowser");

			try
			{
				VirtualMachineDisk disk = Disks.Find(d => d.DeviceKey == deviceKey);

				// Disks comes from the last Refresh; a device key absent there is reported as -1
				// without contacting the datastore.
				if (disk == null)
				{
					Logger.Get().WriteWarning("Unable to retrieve disk size from vm {0} for device key {1}.", Name, deviceKey);
					return -1L;
				}

				try
				{
					// BaseStubFileName is parsed as a datastore path to locate the descriptor on
					// its datastore.
					DatastorePath vmDstorePath = new DatastorePath(disk.BaseStubFileName);
					// The descriptor is requested with the .vmdk extension in the same directory
					// and with the same base name as the stub file.
					byte[] vmDiskBinary = VirtualizationAccess.DatastoreManager(VaoTempConnection).GetFile(DatacenterName, vmDstorePath.Datastore, vmDstorePath.Directory + vmDstorePath.FilenameWithoutExtension + ".vmdk");
					UTF8Encoding utf8 = new UTF8Encoding();
					string vmDisk = utf8.GetString(vmDiskBinary);
					// Matches an extent line such as RW 2048001 VMFS "disk-flat.vmdk" and captures
					// the sector count, here 2048001.
					Regex regex = new Regex("RW\\s(\\d*)\\sVMFS");
					Match match = regex.Match(vmDisk);
					if (match.Success)
					{
						// \d* can match an empty string, in which case Convert.ToInt64 throws and
						// the catch below turns that into -1.
						Int64 sectorCount = Convert.ToInt64(match.Groups[1].Value);
						Int64 size = disk.CalculateSizeInBytesFromSectors(sectorCount);
						return size;
					}
				}
				catch (Exception ex)
				{
					Logger.Get().WriteWarning("Unable to to retreive sector size from vmdk. Reason: " + ex.Message);
				}
				// Reached when the regex found no extent line or an exception was caught.
				return -1L;
			}
			finally
			{
				Logger.Get().LeaveMethod("VirtualMachine::GetDiskSizeFromWebDatastoreBrowser");
			}
		}

		/// <summary>
		/// Asks the facade to disable the VM's networks based on the cached VmConfiguration, so a
		/// stale configuration means the facade works from old data.
		/// </summary>
		public void DisableNetworks()
		{
			Logger.Get().WriteDebug(string.Format("Disabling networks on {0} via {1}.", Name, PreferredConnection.Host));

			Relay relay = null;

			using (Task task = ProgressableTask == null ? null : new TaskDisableVmNetworks(ProgressableTask, Name))
			{
				bool taskFailed = false;
				TaskErrorEventArgs errorArgs = null;

				if (ProgressableTask != null)
					relay = new Relay(task, ProgressableTask);

				try
				{
					using (IProgressMonitor disableNetworksVmMonitor = VirtualizationAccess.VirtualMachineManager(VaoTempConnection).DisableNetworks(MoRefId, VmConfiguration))
					{
						if (disableNetworksVmMonitor == null)
						{
							throw new TaskNotCreatedException(task == null ? "Disable Networks" : task.TaskName);
						}

						if (task != null)
						{
							disableNetworksVmMonitor.OnProgressChanged += delegate(object sender, ProgressEventArgs e)
							{
								task.SetStatus(e.Value);
							};
						}

						disableNetworksVmMonitor.OnError += delegate(object sender, TaskErrorEventArgs e)
						{
							taskFailed = true;
							errorArgs = e;
						};

						Logger.Get().WriteDebug("Starting the reconfigure task that was created.");
						disableNetworksVmMonitor.Start();

						if (taskFailed)
						{
							throw new TaskFailedException(errorArgs.Message);
						}
					}
				}
				finally
				{
					if (relay != null) 
						relay.Dispose();
				}
			}
		}

		/// <summary>
		/// Clears config.flags.diskUuidEnabled through a facade task.
		/// </summary>
		public void DisableDiskUuid()
		{
			Logger.Get().WriteDebug(string.Format("Disabling config.flags.diskUuidEnabled on {0} via {1}.", Name, PreferredConnection.Host));

			Relay relay = null;

			using (Task task = ProgressableTask == null ? null : new TaskDisableDiskUuid(ProgressableTask, Name))
			{
				bool taskFailed = false;
				TaskErrorEventArgs errorArgs = null;

				if (ProgressableTask != null)
					relay = new Relay(task, ProgressableTask);

				try
				{
					using (IProgressMonitor disableDiskUuidVmMonitor = VirtualizationAccess.VirtualMachineManager(VaoTempConnection).SetDiskUUIDFlagState(MoRefId, false))
					{
						if (disableDiskUuidVmMonitor == null)
						{
							throw new TaskNotCreatedException(task == null ? "Disable Disk UUID" : task.TaskName);
						}

						if (task != null)
						{
							disableDiskUuidVmMonitor.OnProgressChanged += delegate(object sender, ProgressEventArgs e)
							{
								task.SetStatus(e.Value);
							};
						}

						disableDiskUuidVmMonitor.OnError += delegate(object sender, TaskErrorEventArgs e)
						{
							taskFailed = true;
							errorArgs = e;
						};

						Logger.Get().WriteDebug("Starting the reconfigure task that was created.");
						disableDiskUuidVmMonitor.Start();

						if (taskFailed)
						{
							throw new TaskFailedException(errorArgs.Message);
						}

						// The cached flag changes only after the task reported no error.
						DiskUuidEnabled = false;
					}
				}
				finally
				{
					if (relay != null)
						relay.Dispose();
				}
			}
		}

		/// <summary>
		/// Sets config.flags.diskUuidEnabled; mirrors DisableDiskUuid with the flag value true.
		/// </summary>
		public void EnableDiskUuid()
		{
			Logger.Get().WriteDebug(string.Format("Enabling config.flags.diskUuidEnabled on {0} via {1}.", Name, PreferredConnection.Host));

			Relay relay = null;

			using (Task task = ProgressableTask == null ? null : new TaskEnableDiskUuid(ProgressableTask, Name))
			{
				bool taskFailed = false;
				TaskErrorEventArgs errorArgs = null;

				if (ProgressableTask != null)
					relay = new Relay(task, ProgressableTask);

				try
				{
					using (IProgressMonitor enableDiskUuidVmMonitor = VirtualizationAccess.VirtualMachineManager(VaoTempConnection).SetDiskUUIDFlagState(MoRefId, true))
					{
						if (enableDiskUuidVmMonitor == null)
						{
							throw new TaskNotCreatedException(task == null ? "Enable Disk UUID" : task.TaskName);
						}

						if (task != null)
						{
							enableDiskUuidVmMonitor.OnProgressChanged += delegate(object sender, ProgressEventArgs e)
							{
								task.SetStatus(e.Value);
							};
						}

						enableDiskUuidVmMonitor.OnError += delegate(object sender, TaskErrorEventArgs e)
						{
							taskFailed = true;
							errorArgs = e;
						};

						Logger.Get().WriteDebug("Starting the reconfigure task that was created.");
						enableDiskUuidVmMonitor.Start();

						if (taskFailed)
						{
							throw new TaskFailedException(errorArgs.Message);
						}

						// Updated only after a successful task, matching the live setting.
						DiskUuidEnabled = true;
					}
				}
				finally
				{
					if (relay != null)
						relay.Dispose();
				}
			}
		}

		/// <summary>
		/// Removes every snapshot in the cached tree whose name matches the consolidated-helper
		/// pattern, each without its children.
		/// </summary>
		public void RemoveConsolidatedHelperSnapshots()
		{
			// Matches run against the tree from the last Refresh; removals do not refresh it.
			List<Snapshot> removableSnaps = GetSnapshotsByNameMatch(ApplicationSnapshot.ConsolidatedHelperDescriptionPattern);

			if (removableSnaps != null)
			{
				foreach (var snap in removableSnaps)
				{
					RemoveSnapshot(snap.MoRefId, false);
				}
			}
		}

		/// <summary>
		/// Depth-first search of the cached tree for a snapshot MoRefId; false when there are no
		/// snapshots.
		/// </summary>
		public bool HasSnapshot(string snapshotMoRefId)
		{
			if (RootSnapshot == null) return false;

			if (RootSnapshot.MoRefId == snapshotMoRefId) return true;

			return RootSnapshot.Children != null && InnerHasSnapshot(RootSnapshot.Children, snapshotMoRefId);
		}

		/// <summary>
		/// Recursive step of HasSnapshot; it returns as soon as any level finds the id.
		/// </summary>
		private bool InnerHasSnapshot(List<Snapshot> snaps, string snapshotMoRefId)
		{
			foreach (var snap in snaps)
			{
				if (snap.MoRefId == snapshotMoRefId)
				{
					return true;
				}

				if (snap.Children != null && InnerHasSnapshot(snap.Children, snapshotMoRefId))
				{
					return true;
				}
			}

			return false;
		}

		public void RemoveAllSnapshots()
		{
			RemoveAllSnapshotsByType(true, Snapshot.SnapshotType.All);
		}

		/// <summary>
		/// Removes snapshots whose type shares a flag with snapshotTypes, visiting children before
		/// their parents so deeper snapshots go first. The cached tree is not refreshed between
		/// removals.
		/// </summary>
		public void RemoveAllSnapshotsByType(bool removeChildren, Snapshot.SnapshotType snapshotTypes)
		{
			if (RootSnapshot == null) return;

			if (RootSnapshot.Children != null)
			{
				RemoveOuterSnapshots(removeChildren, RootSnapshot.Children, snapshotTypes);
			}

			// Bitwise test: a snapshot qualifies when any of its type flags is in snapshotTypes.
			// For example, SnapshotType.All selects every snapshot in RemoveAllSnapshots.
			if ((RootSnapshot.Type & snapshotTypes) > 0)
			{
				RemoveSnapshot(RootSnapshot.MoRefId, removeChildren);
			}
		}

		/// <summary>
		/// Post-order walk: each subtree is processed before its own root, which keeps parents in
		/// place while their children are removed.
		/// </summary>
		public void RemoveOuterSnapshots(bool removeChildren, IEnumerable<Snapshot> snapshots, Snapshot.SnapshotType snapshotTypes)
		{
			foreach (var snapshot in snapshots)
			{
				if (snapshot.Children != null)
				{
					RemoveOuterSnapshots(removeChildren, snapshot.Children, snapshotTypes);
				}
				if ((snapshot.Type & snapshotTypes) > 0)
				{
					RemoveSnapshot(snapshot.MoRefId, removeChildren);
				}
			}
		}

		/// <summary>
		/// Returns the MoRefId of the last non-third-party snapshot in a pre-order walk. For Z1 → T
		/// → Z2 that is Z2; for Z1 → T it is Z1; when every snapshot is third-party it is null.
		/// </summary>
		public string GetOuterZalvitecSnapshotMoRefId()
		{
			if (RootSnapshot == null) return null;

			string snapshotMoRefId = null;

			// The root counts as a candidate unless it is third-party; any later match in the walk
			// overwrites it.
			if (RootSnapshot.Type != Snapshot.SnapshotType.ThirdParty)
			{
				snapshotMoRefId = RootSnapshot.MoRefId;
			}

			if (RootSnapshot.Children != null)
			{
				FindOuterZalvitecSnapshot(RootSnapshot.Children, ref snapshotMoRefId);
			}

			return snapshotMoRefId;
		}

		/// <summary>
		/// Each non-third-party snapshot overwrites the result before its children are visited, so
		/// the last one in pre-order wins.
		/// </summary>
		private static void FindOuterZalvitecSnapshot(IEnumerable<Snapshot> snapshots, ref string snapshotMoRefId)
		{
			foreach (var snapshot in snapshots)
			{
				if (snapshot.Type != Snapshot.SnapshotType.ThirdParty)
				{
					snapshotMoRefId = snapshot.MoRefId;
				}

				if (snapshot.Children != null)
				{
					FindOuterZalvitecSnapshot(snapshot.Children, ref snapshotMoRefId);
				}
			}
		}

		/// <summary>
		/// Throws OpenSnapshotUnsupportedException naming this VM as soon as any snapshot in the
		/// cached tree is third-party.
		/// </summary>
		public void CheckForNonZalvitecSnapshots()
		{
			if (RootSnapshot == null) return;

			if (RootSnapshot.Type == Snapshot.SnapshotType.ThirdParty)
			{
				throw new OpenSnapshotUnsupportedException(Name);
			}
			if (RootSnapshot.Children != null)
			{
				InternalCheckForNonZalvitecSnapshots(RootSnapshot.Children);
			}
		}

		/// <summary>
		/// Checks children before the snapshot itself, so the first third-party snapshot in
		/// post-order triggers the exception.
		/// </summary>
		private void InternalCheckForNonZalvitecSnapshots(IEnumerable<Snapshot> snapshots)
		{
			foreach (var snapshot in snapshots)
			{
				if (snapshot.Children != null)
				{
					InternalCheckForNonZalvitecSnapshots(snapshot.Children);
				}

				if (snapshot.Type == Snapshot.SnapshotType.ThirdParty)
				{
					throw new OpenSnapshotUnsupportedException(Name);
				}
			}
		}

		/// <summary>
		/// Removes one snapshot by MoRefId through the preferred connection; removeChildren decides
		/// whether its subtree is removed too.
		/// </summary>
		public void RemoveSnapshot(string snapshotByRefId, bool removeChildren)
		{
			// The type passed here is always Zalvitec, whatever the type of the snapshot being
			// removed.
			var snapshot = new ZalvitecSnapshot(PreferredConnection, Snapshot.SnapshotType.Zalvitec);

			Relay relay = null;

			try
			{
				if (ProgressableTask != null)
					relay = new Relay(snapshot, ProgressableTask);

				snapshot.RemoveSnapshotByRefId(snapshotByRefId, removeChildren);
			}
			finally
			{
				if (relay != null)
					relay.Dispose();
			}
		}

		/// <summary>
		/// Creates a snapshot of this VM with the given type and optional guest quiescing, and
		/// returns the new snapshot's MoRefId string. RootSnapshot is not refreshed.
		/// </summary>
		public string AddSnapshot(bool quiesce, Snapshot.SnapshotType snapType)
		{
			Logger.Get().WriteDebug("Adding snapshot for preferred connection.");
			var snapshot = new ZalvitecSnapshot(PreferredConnection, snapType);

			Relay relay = null;

			try
			{
				if (ProgressableTask != null)
					relay = new Relay(snapshot, ProgressableTask);
					
				ManagedObjectReference result = snapshot.CreateByVmRefId(MoRefId, quiesce);
				
				// Assumes CreateByVmRefId returned a reference; its Value is the MoRefId that
				// RemoveSnapshot and RevertToSnapshot accept.
				return result.Value;
			}
			finally
			{
				if (relay != null)
					relay.Dispose();
			}
		}

		/// <summary>
		/// Reverts the VM to the given snapshot; the snapshot MoRefId alone identifies the target,
		/// so this VM's MoRefId is not passed.
		/// </summary>
		public void RevertToSnapshot(string snapShotMoRefId)
		{
			using (var task = ProgressableTask == null ? null : new RevertSnapshotTask(ProgressableTask, Name))
			{
				bool taskFailed = false;
				TaskErrorEventArgs errorArgs = null;

				// Unlike the power operations, there is no null check on the returned monitor.
				using (IProgressMonitor pm = VirtualizationAccess.VirtualMachineManager(VaoTempConnection).RevertToSnapshot(snapShotMoRefId))
				{
					pm.OnError += delegate(object sender, TaskErrorEventArgs e)
					{
						taskFailed = true;
						errorArgs = e;
					};

					if (task != null)
					{
						pm.OnProgressChanged += delegate(object sender, ProgressEventArgs e)
												{
													task.SetStatus(e.Value);
												};
					}

					pm.Start();

					if (taskFailed)
					{
						throw new TaskFailedException(errorArgs.Message);
					}
				}
			}
		}

		/// <summary>
		/// Queries the changed-block change id for every disk at the given snapshot, one facade
		/// call per disk, keyed by device key. An empty Disks list gives an empty dictionary.
		/// </summary>
		public Dictionary<int, string> QueryDiskChangeIdsForSnapshot(string snapshotMoRefId)
		{
			Dictionary<int, string> changeIds = new Dictionary<int, string>();

			foreach (var disk in Disks)
			{
				int deviceKey = disk.DeviceKey;
				var changeId = VirtualizationAccess.VirtualMachineManager(VaoTempConnection).QuerySnapshotVirtualMachineDiskChangeId(snapshotMoRefId, deviceKey);
				// Dictionary.Add throws if two disks share a device key.
				changeIds.Add(deviceKey, changeId);
			}

			return changeIds;
		}

		/// <summary>
		/// On vCenter, returns the API credentials. On a host, the user is always "root", and the
		/// password is the SSH password when the SSH user is root, otherwise the separate root
		/// password.
		/// </summary>
		public void GetCredentials(out string user, out string password)
		{
		    if (PreferredConnection is VcConnection)
		    {
		        user = PreferredConnection.ApiUser;
		        password = PreferredConnection.ApiPassword;
		    }
		    else
		    {
                user = "root";
                // HostConnection is used directly here, so a machine without one fails on this
                // line.
                password = HostConnection.SshUser == "root" ? HostConnection.SshPassword : HostConnection.SshRootPassword;
		    }
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Returns the device keys of mapped disks whose original byte size is an odd number of
		/// 512-byte sectors, and changes those disks' capacity in vmConfig to 1024.
		/// </summary>
		private static List<int> OddDiskSectorConfigure(IVirtualMachineConfig vmConfig, IEnumerable<DiskMapping> diskMappings)
		{
			var oddDiskSectorKeys = new List<int>();

			var diskList = vmConfig.GetDisks();
			foreach (var mapping in diskMappings)
			{
				// A size of 0 means no original size was recorded, so the disk is left as
				// configured.
				if (mapping.OriginalDiskSize == 0) continue;

				var disk = diskList.Find(d => d.DeviceKey == mapping.Key);
				if (disk == null)
				{
					Logger.Get().WriteDebug("VirtualMachineVao::CheckSectorSize: Unable to find disk {0} in VirtualMachineDisk.", mapping.Key);
					continue;
				}

				long originalDiskBytes = mapping.OriginalDiskSize;
				// Integer division: 1,048,576,512 bytes gives 2,048,001 sectors, an odd count, so
				// that key is returned. Any remainder below 512 bytes is dropped.
				long sectorCount = originalDiskBytes / 512;
				if (sectorCount % 2 != 0) //ODD SECTOR COUNT 
				{
					oddDiskSectorKeys.Add(mapping.Key);
					// vmConfig is the clone made in CreateNew, so the caller's configuration keeps
					// its original capacity.
					vmConfig.ChangeDiskCapacity(mapping.Key, 1024);
				}
			}

			return oddDiskSectorKeys;
		}

		/// <summary>
		/// Converts host networks to the DTOs the creation calls take, with distributed port groups
		/// carrying their switch UUID, key and name.
		/// </summary>
		private static List<NetworkDTO> ConvertToNetworkDTO(IEnumerable<Network> networks)
		{
			var networkDtos = new List<NetworkDTO>();

			foreach (Network network in networks)
			{
				NetworkDTO networkDto;
				// DVS networks become the distributed subtype so the switch details reach the
				// creation call.
				if (network.IsDvs)
				{
					DistributedVirtualPortgroupNetworkDTO dvsNwDTO = new DistributedVirtualPortgroupNetworkDTO
																		 {
																			 Name = network.Name,
																			 VirtualizationObjectRefID = network.MoRefId,
																			 HostSystemVirtualizationObjectRefIDs = network.HostSystemMoRefIds,
																			 DvsUuid = network.DvsSwitchUuid,
																			 Key = network.DvsSwitchKey,
																			 DvsSwitchName = network.DvsSwitchName,
																			 IsDvsPortGroup = network.IsDvsPortGroup
																		 };
					networkDto = dvsNwDTO;
				}
				else
				{
					NetworkDTO nw = new NetworkDTO
										{
											Name = network.Name,
											VirtualizationObjectRefID = network.MoRefId,
											HostSystemVirtualizationObjectRefIDs = network.HostSystemMoRefIds
										};
					networkDto = nw;
				}

				networkDtos.Add(networkDto);
			}

			return networkDtos;
		}

		/// <summary>
		/// Copies all inventory state from a freshly mapped machine.
		/// </summary>
		private void Update(VirtualMachine from)
		{
			// Copies whenever the values differ or this one is empty, so afterwards MoRefId and
			// ParentMoRefId equal the source's.
			if (string.IsNullOrEmpty(MoRefId) || MoRefId != from.MoRefId)
			{
				MoRefId = from.MoRefId;
			}

			if (string.IsNullOrEmpty(ParentMoRefId) || ParentMoRefId != from.ParentMoRefId)
			{
				ParentMoRefId = from.ParentMoRefId;
			}

			Name = from.Name;
			Uuid = from.Uuid;
			// Goes through the Version setter, so a null source version keeps the current value.
			Version = from.Version;
			ChangeId = from.ChangeId;
			IsTemplate = from.IsTemplate;
			Annotation = from.Annotation;
			IsVssEnabled = from.IsVssEnabled;
			LogDirectory = from.LogDirectory;
			SnapshotDirectory = from.SnapshotDirectory;
			SuspendDirectory = from.SuspendDirectory;
			VmPathName = from.VmPathName;
			GuestFullName = from.GuestFullName;
			GuestId = from.GuestId;
			GuestIpAddress = from.GuestIpAddress;
			CbtState = from.CbtState;
			PowerState = from.PowerState;
			ConnectionState = from.ConnectionState;
			VmConfiguration = from.VmConfiguration;
			Disks = from.Disks;
			Adapters = from.Adapters;
			// VmPathName was set just above, so this setter recomputes Path from the new path and
			// datastores.
			Datastores = from.Datastores;
			// Runs last, so the source's Path replaces whatever the two setters computed.
			Path = from.Path;
			IsCbtSupported = from.IsCbtSupported;
			RootSnapshot = from.RootSnapshot;
		}

		/// <summary>
		/// Builds Path from VmPathName once both it and a non-empty Datastores are set; otherwise
		/// Path is left unchanged.
		/// </summary>
		private void SetPath()
		{
			if (!string.IsNullOrEmpty(VmPathName) && Datastores != null && Datastores.Count > 0)
			{
				string uuidVolume = string.Empty;
				// Looks for a datastore whose bracketed name appears in the path, for example
				// "[ds1]" in "[ds1] vm1/vm1.vmx". If several match, the last one wins; if none
				// match, UUID stays empty.
				foreach (Datastore datastore in Datastores.Values.Where(datastore => VmPathName.Contains(string.Format("[{0}]", datastore.Name))))
				{
					uuidVolume = datastore.Uuid;
				}
				// Path keeps the parsed path and carries the volume UUID found above.
				Path = new DatastorePath(VmPathName) { UUID = uuidVolume };
			}
		}

		/// <summary>
		/// True while the live vMotion lock state differs from the requested one, which is what
		/// keeps LockVmforvMotion retrying.
		/// </summary>
		private bool ValidateVMotionLockOperation(bool vmlock)
		{
			bool vMotoinVMlocked = VirtualizationAccess.VirtualMachineManager(VaoTempConnection).QueryVMotionLocked(MoRefId);
			return (vmlock != vMotoinVMlocked);
		}

		/// <summary>
		/// Returns the snapshots whose names match the regex, using Singleline so a dot also
		/// matches line breaks. Returns an empty list when there are no snapshots.
		/// </summary>
		private List<Snapshot> GetSnapshotsByNameMatch(string matchPattern)
		{
			if (RootSnapshot == null) return new List<Snapshot>();

			// Enumerates RootSnapshot itself, whose enumerator yields the snapshots that are
			// tested.
			return (from x in RootSnapshot where Regex.IsMatch(x.Name, matchPattern, RegexOptions.Singleline) select x).ToList();
		}

		#endregion
	}
}
