/*
 * Builds vSphere 4.0 (Vim40) VirtualMachineConfigSpec objects for restoring a VM from a savepoint,
 * either to create a new VM or to reconfigure an existing one in place. The constructor lists the
 * savepoint's disks in _disks. GetVmConfigSpec turns a VirtualMachineConfigInfo into an all-add
 * spec, remapping disk, NIC, CD-ROM and floppy backings to the target host.
 * GetOverwriteVmConfigSpec40From40Backup compares the existing VM's spec with the savepoint's spec
 * to build a list of removes, edits and adds. AddSnapshots restores one snapshot per call through
 * _snapshotIndex and sets _isConfigComplete once the snapshot layouts are used up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zalvitec.Logging;
using Zalvitec.TaskFramework;
using Zalvitec.Vmware.Vim40;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.VirtualizationService.Vmware;

namespace Zalvitec.ixleVan.Domain.Engine
{
	/// <summary>
	/// Every member casts _virtualMachineConfig to VMwareConfig40, so any other
	/// IVirtualMachineConfig fails with InvalidCastException on first use, starting in the
	/// constructor.
	/// </summary>
	class RestoreVmConfig40 : RestoreVmConfigBase
	{
		
		/// <summary>
		/// Records each VirtualDisk in the savepoint config as a DiskDTO in _disks. Each disk's
		/// backing must be a VirtualDeviceFileBackingInfo with a datastore reference, or the cast
		/// or the .Value read throws.
		/// </summary>
		public RestoreVmConfig40(IVirtualMachineConfig savepointVmConfig40,
															NativeRestoreEngineBase nativeRestoreEngineBase)
			: base(nativeRestoreEngineBase)
		{
			this._virtualMachineConfig = savepointVmConfig40;

            //INITIALIZE DISK lIST
            VirtualDevice[] virtualDevices = ((VMwareConfig40)_virtualMachineConfig).VMConfig.hardware.device;												  
			var vdisks = virtualDevices.Where(d => d is VirtualDisk);
			foreach(VirtualDevice vdisk in vdisks)
			{
				DiskDTO disk = new DiskDTO { Key = vdisk.key, ControllerKey = vdisk.controllerKey, UnitNumber = vdisk.unitNumber, Label = vdisk.deviceInfo.label };
				VirtualDeviceFileBackingInfo backing = (VirtualDeviceFileBackingInfo)vdisk.backing;
				disk.FileBackingInfo = new FileBackingInfoDTO { FileName = backing.fileName, DatastoreVirtualizationId = backing.datastore.Value };
				this._disks.Add(disk);
			}
	
		
        }

		/// <summary>
		/// Returns a spec in which each device of vmConfigInfo is an add. Disks with no matching
		/// RestoreDisk go to extraDisksInConfig instead of deviceChange, and NICs whose mapped
		/// network is missing are dropped. The spec holds the same device, files and allocation
		/// objects as vmConfigInfo, so backing and path changes made here also change vmConfigInfo.
		/// </summary>
		public VirtualMachineConfigSpec GetVmConfigSpec(VirtualMachineConfigInfo vmConfigInfo, out List<VirtualDeviceConfigSpec> extraDisksInConfig,
            bool renameDisks, bool isNew)
		{ 
			VirtualMachineConfigSpec newVMConfigSpec = new VirtualMachineConfigSpec();
			extraDisksInConfig = new List<VirtualDeviceConfigSpec>();
			// The savepoint's machine name becomes the spec name and, when isNew, part of every
			// file path.
			string vmName = _targetVmSavePoint.MachineName;

			var vmCpuIdInfoSpecList = new List<VirtualMachineCpuIdInfoSpec>();
			// A null mask yields an empty array rather than a null cpuFeatureMask.
			if (vmConfigInfo.cpuFeatureMask != null)
			{
				foreach (var info in vmConfigInfo.cpuFeatureMask)
				{
					var vmIdInfo = new VirtualMachineCpuIdInfoSpec { info = info };
					vmCpuIdInfoSpecList.Add(vmIdInfo);
				}
			}

			newVMConfigSpec.cpuFeatureMask = vmCpuIdInfoSpecList.ToArray();

			//create a deep clone for extra config
			newVMConfigSpec.extraConfig = new OptionValue[vmConfigInfo.extraConfig.Length];
			// extraConfig must be non-null here. The new array holds the same OptionValue
			// references as the source array.
			Array.Copy(vmConfigInfo.extraConfig, newVMConfigSpec.extraConfig, vmConfigInfo.extraConfig.Length);

			bool deviceOkay;

			VirtualDeviceConfigSpec newDevSpec;
			List<VirtualDeviceConfigSpec> devConfigList = new List<VirtualDeviceConfigSpec>();
			// NICs take NetworkMapping entries in device order: the first ethernet card gets entry
			// 0, the second gets entry 1, and so on. The index advances only when an entry exists.
			int networkIdx = 0;
			for (int devIdx = 0; devIdx < vmConfigInfo.hardware.device.Length; ++devIdx)
			{
				VirtualDevice device = vmConfigInfo.hardware.device[devIdx];
				deviceOkay = true;
				// fileOperationSpecified is left false except for disks, so the create file
				// operation is sent only for disks.
				newDevSpec = new VirtualDeviceConfigSpec
								{
									operation = VirtualDeviceConfigSpecOperation.add,
									operationSpecified = true,
									fileOperation = VirtualDeviceConfigSpecFileOperation.create,
									device = device
								};

				if (device is VirtualDisk)
				{
					newDevSpec.fileOperationSpecified = true;
					string datastoreName;
					// Null means this disk is not part of the restore. Otherwise datastoreName
					// names the datastore chosen for it.
					RestoreDisk restoreDisk = GetRestoreDisk(vmConfigInfo, (device as VirtualDisk), out datastoreName);
					if (restoreDisk == null)
					{
						// The continue skips the deviceOkay add, so extra disks never reach
						// deviceChange. The overwrite path turns them into removes.
						extraDisksInConfig.Add(newDevSpec);
						continue;
					}
					else
					{
						// An RDM backing becomes a new persistent flat backing that has no file
						// name of its own. The rename branch sets one only when renameDisks is
						// true.
						if (newDevSpec.device.backing is VirtualDiskRawDiskMappingVer1BackingInfo)
						{
							var rdmToFlatFileBakcing = new VirtualDiskFlatVer2BackingInfo { diskMode = "persistent" };
							newDevSpec.device.backing = rdmToFlatFileBakcing;
						}

						var newDevBaking = newDevSpec.device.backing as VirtualDeviceFileBackingInfo;
						if (newDevBaking != null && renameDisks)
						{
							// For datastore "ds1" the file name becomes "[ds1]", a path that names
							// only the datastore.
							string datastorePath = string.Format("[{0}]", datastoreName);
							newDevBaking.fileName = String.Copy(datastorePath);
						}
					}
					
				}
				else if (device is VirtualEthernetCard)
				{
					// Cards beyond the mapping count keep their original backing.
					if (_targetVmSavePoint.NetworkMapping.Count > networkIdx)
					{
						var mappedInterface = _targetVmSavePoint.NetworkMapping[networkIdx++];
						// The network is matched by name on the target host. With duplicate names,
						// the first one wins.
						var network = _nativeRestoreEngineBase.TargetHostBE.Networks.Where(x => (x.Name == mappedInterface.AdapterNetwork.Name)).FirstOrDefault();
						if (network == null)
						{
							Logger.Get().WriteMessage(string.Format("Could not find network '{0}' on Host '{1}'.", mappedInterface.AdapterNetwork.Name, _nativeRestoreEngineBase.TargetHostBE.Name));
							// The card is left out of deviceChange entirely rather than added
							// unconnected.
							deviceOkay = false;
						}
						else if (network is DistributedVirtualPortgroupNetworkDTO)
						{
							var dvsNetwork = network as DistributedVirtualPortgroupNetworkDTO;
							if (!dvsNetwork.IsDvsPortGroup)
							{
								Logger.Get().WriteMessage(String.Format("Selected DVS network is not a port group: {0}", dvsNetwork.Name));
								deviceOkay = false;
							}
							else
							{
								// Distributed port group cards are bound by port group key and
								// switch UUID, not by network reference.
								var vCardBackingInfo = new VirtualEthernetCardDistributedVirtualPortBackingInfo
								{
									port = new DistributedVirtualSwitchPortConnection
										{
											portgroupKey = dvsNetwork.Key,
											switchUuid = dvsNetwork.DvsUuid
										}
								};
								newDevSpec.device.backing = vCardBackingInfo;
							}
						} 
						else
						{
                            // Standard networks are bound through a managed object reference of
                            // type "Network" plus the network name.
                            ManagedObjectReference netRef = new ManagedObjectReference { type = "Network", Value = network.VirtualizationObjectRefID };
							var devBakInfo = new VirtualEthernetCardNetworkBackingInfo
							{
								network = netRef,
								deviceName = network.Name
							};
							newDevSpec.device.backing = devBakInfo;
						}
					}
				}
				else if (device is VirtualCdrom)
				{
					VirtualCdrom cdrom = (VirtualCdrom)device;
					VirtualCdromIsoBackingInfo newCDROMBacking = cdrom.backing as VirtualCdromIsoBackingInfo;

					if (newCDROMBacking != null)
					{
						Zalvitec.Vmware.Vim20.IsoImageFileQuery cdImageQuery = new Zalvitec.Vmware.Vim20.IsoImageFileQuery();
						string newDatastoreName;
						// When the ISO is found on a target datastore, its path is replaced with
						// the name returned for it.
						bool newDatastoreContainCDROM = NewDatastoreContainDeviceBacking(cdImageQuery, newCDROMBacking.fileName, out newDatastoreName);
						if (newDatastoreContainCDROM)
						{
							newCDROMBacking.fileName = newDatastoreName;
						}
						else
						{
							// Otherwise the drive becomes a client passthrough device that is
							// disconnected at power-on but can be connected by the guest. The
							// connectable object must be non-null.
							VirtualCdromRemotePassthroughBackingInfo clientDeviceBacking = new VirtualCdromRemotePassthroughBackingInfo { deviceName = String.Empty, exclusive = false };
							cdrom.backing = clientDeviceBacking;
							cdrom.connectable.startConnected = false;
							cdrom.connectable.allowGuestControl = true;
							cdrom.connectable.connected = false;
						}
					}
				}
				else if (device is VirtualFloppy)
				{
					VirtualFloppy IsoFloppy = (VirtualFloppy)device;
					VirtualFloppyImageBackingInfo newFloppyIMageBacking = IsoFloppy.backing as VirtualFloppyImageBackingInfo;
					if (newFloppyIMageBacking != null)
					{
						Zalvitec.Vmware.Vim20.FloppyImageFileQuery floppyImageQuery = new Zalvitec.Vmware.Vim20.FloppyImageFileQuery();
						string newDatastoreFloppyName;
						// Same handling as the CD-ROM: use the found image path, or fall back to a
						// disconnected remote device.
						bool newDatastoreContainFloppy = NewDatastoreContainDeviceBacking(floppyImageQuery, newFloppyIMageBacking.fileName, out newDatastoreFloppyName);
						if (newDatastoreContainFloppy)
						{
							newFloppyIMageBacking.fileName = newDatastoreFloppyName;
						}
						else
						{
							VirtualFloppyRemoteDeviceBackingInfo clientDeviceBacking = new VirtualFloppyRemoteDeviceBackingInfo { deviceName = String.Empty };
							IsoFloppy.backing = clientDeviceBacking;
							IsoFloppy.connectable.startConnected = false;
							IsoFloppy.connectable.allowGuestControl = true;
							IsoFloppy.connectable.connected = false;
						}
					}
				}

				if (deviceOkay)
				{
					devConfigList.Add(newDevSpec);
				}
			}


			// Only devices still marked deviceOkay are in the list. The fields below are taken
			// from the source config as they are, mostly as shared references.
			newVMConfigSpec.deviceChange = devConfigList.ToArray();
			newVMConfigSpec.annotation = vmConfigInfo.annotation;
			newVMConfigSpec.changeVersion = vmConfigInfo.changeVersion;
			newVMConfigSpec.consolePreferences = vmConfigInfo.consolePreferences;
			newVMConfigSpec.cpuAffinity = vmConfigInfo.cpuAffinity;
			newVMConfigSpec.cpuAllocation = vmConfigInfo.cpuAllocation;
			// files is the source config's object, so the isNew block below also rewrites
			// vmConfigInfo.files.
			newVMConfigSpec.files = vmConfigInfo.files;
			newVMConfigSpec.flags = vmConfigInfo.flags;
			newVMConfigSpec.guestId = vmConfigInfo.guestId;
			newVMConfigSpec.memoryAffinity = vmConfigInfo.memoryAffinity;
			newVMConfigSpec.memoryAllocation = vmConfigInfo.memoryAllocation;
			newVMConfigSpec.memoryMB = vmConfigInfo.hardware.memoryMB;
			newVMConfigSpec.memoryMBSpecified = true;
			newVMConfigSpec.name = vmName;
			newVMConfigSpec.networkShaper = vmConfigInfo.networkShaper;
			newVMConfigSpec.numCPUs = vmConfigInfo.hardware.numCPU;
			newVMConfigSpec.numCPUsSpecified = true;
			newVMConfigSpec.powerOpInfo = vmConfigInfo.defaultPowerOps;
			newVMConfigSpec.tools = vmConfigInfo.tools;
			newVMConfigSpec.version = vmConfigInfo.version;

            // For datastore "ds1" and VM "web", vmPathName becomes "[ds1] web/web.vmx", and the
            // snapshot, suspend and log directories become "[ds1] web".
            if (isNew)
            {
                string datastoreName = GetHostDatastoreName(_targetVmSavePoint.PrimaryDatastore.VirtualizationObjectRefID);
                string datastorePath = string.Format("[{0}]", datastoreName);
                var fullDatastorePath = string.Format("{0} {1}", datastorePath, vmName);
                newVMConfigSpec.files.vmPathName = string.Format("{0}/{1}{2}", fullDatastorePath, vmName, ".vmx");
                newVMConfigSpec.files.snapshotDirectory = fullDatastorePath;
                newVMConfigSpec.files.suspendDirectory = fullDatastorePath;
                newVMConfigSpec.files.logDirectory = fullDatastorePath;
            }

            return newVMConfigSpec;
        }

		#region Backup Object held to rebuild Vms
		public override bool IsTemplate { get { return (((VMwareConfig40)_virtualMachineConfig).VMConfig.template); } }

		/// <summary>
		/// Looks up the controller by key, sends IDE controllers to the IDE variant, and otherwise
		/// formats "bus:unit". For example, bus 0 unit 3 gives "0:3". Returns "" when no device
		/// with that key is a VirtualController.
		/// </summary>
		public override string GetVirtualDiskScsiID(int vdiskKey, int vdiskControllerKey, int vdiskUnitNumber)
		{
			var controller = (((VMwareConfig40)_virtualMachineConfig).VMConfig.hardware.device.FirstOrDefault(d => d.key == vdiskControllerKey) as Zalvitec.Vmware.Vim40.VirtualController);
			if (controller is Zalvitec.Vmware.Vim40.VirtualIDEController)
				return GetVirtualDiskScsiIdFromIde(vdiskKey, vdiskControllerKey);
			return controller == null ? "" : string.Format("{0}:{1}", controller.busNumber, vdiskUnitNumber);
		}

		/// <summary>
		/// Returns "" unless an IDE controller with this key exists. Both numbers come from the
		/// disk key minus 2000, not from the controller's bus. For example, key 2001 gives "0:1"
		/// and key 2017 gives "1:1".
		/// </summary>
		public override string GetVirtualDiskScsiIdFromIde(int vdiskKey, int vdiskControllerKey)
		{
			if (!(((VMwareConfig40)_virtualMachineConfig).VMConfig.hardware.device.Any(d => d is Zalvitec.Vmware.Vim40.VirtualIDEController && d.key == vdiskControllerKey)))
				return "";
			int unitNumber = (vdiskKey - 2000);
			return string.Format("{0}:{1}", unitNumber / 16, unitNumber % 16);
		}

		/// <summary>
		/// Matches only flat version 2 backings by exact file name and returns the first match's
		/// thin flag. Returns false when nothing matches.
		/// </summary>
		public override bool IsThinDisk(string stubFileName)
		{
			VirtualDevice[] virtualDevices = ((VMwareConfig40)_virtualMachineConfig).VMConfig.hardware.device;
			foreach (VirtualDevice vdisk in virtualDevices)
			{
				if (vdisk.backing is VirtualDiskFlatVer2BackingInfo && ((VirtualDeviceFileBackingInfo)(VirtualDiskFlatVer2BackingInfo)vdisk.backing).fileName == stubFileName)
					return ((VirtualDiskFlatVer2BackingInfo)vdisk.backing).thinProvisioned;
			}
			//This means something went really wrong
			return false;
		}
		#endregion

		#region "Native Restore"
		
		/// <summary>
		/// Each call restores the snapshot at _snapshotIndex and moves the index on. Snapshots are
		/// located by walking from RootSnapshot. Once the index reaches the layout count, or the
		/// config is null, the call only sets _isConfigComplete.
		/// </summary>
		protected override void AddSnapshots(IProgressable task)
		{
			if(null != _virtualMachineConfig	//Should always have a snapshot but this is for checking
                && _snapshotIndex < _virtualMachineConfig.SnapshotLayouts.Count)
            {
                var snapshot40 =GetSnapshotBySnapshotIndex(((VMwareConfig40)_virtualMachineConfig).RootSnapshot, _snapshotIndex++);
				RunTask(task,
						new RestoreSnapshotTask(task, snapshot40.Name, _restoredVmBE.Name),
						_restoredVmBE.RestoreSnapshot(snapshot40.Name, snapshot40.Description),
						OnSnapshot_Complete);
            }
            else
            {
                _isConfigComplete = true;
            }
		}

		/// <summary>
		/// Reconfigures the existing VM in place with the comparison spec rather than creating a
		/// new VM.
		/// </summary>
		protected override void RestoreVmNoSnapshotsOverwrite(IProgressable task)
		{
			var spec = GetOverwriteVmConfigSpec40From40Backup(ExistingVmBE);
			RunTask(task,
					   new ReconfigureVMTask(task, ExistingVmBE.Name, _targetVmSavePoint.RestoreTargetHost.Name),
					   ExistingVmBE.Reconfigure(spec),
					   OnReconfigureVm_Complete);
		}

		protected override void OnRemoveAllSnaps_Complete(object result, IProgressable task)
		{
			// Properties are fetched again first so the spec is built from the VM's configuration
			// after its snapshots were removed.
			ExistingVmBE.RetrieveFullProperties(task);
			var spec = GetOverwriteVmConfigSpec40From40Backup(ExistingVmBE);
			RunTask(task,
					new ReconfigureVMTask(task, ExistingVmBE.Name, _targetVmSavePoint.RestoreTargetHost.Name),
					ExistingVmBE.Reconfigure(spec),
					OnReconfigureVm_Complete);
		}

		/// <summary>
		/// origVmConfigSpec comes from the existing VM without disk renaming, and newVmConfigSpec40
		/// comes from the savepoint with renaming. deviceChange is rebuilt from their differences,
		/// and the existing VM's spec is returned with the savepoint's CPU, memory and guest
		/// settings.
		/// </summary>
		private VirtualMachineConfigSpec GetOverwriteVmConfigSpec40From40Backup(IVirtualMachineNodeBE vmBE)
		{
			//GET NEW IVIM TYPE
			VirtualMachineConfigInfo fileVmConfigInfo = ((VMwareConfig40)vmBE.VMConfiguration).VMConfig;
			List<VirtualDeviceConfigSpec> extraDisksInConfig;
			VirtualMachineConfigSpec origVmConfigSpec = GetVmConfigSpec(fileVmConfigInfo, out extraDisksInConfig, false, false);
			VirtualMachineConfigSpec newVmConfigSpec40 = GetNewVmConfigSpec(true, false);
			var deviceChange = new List<VirtualDeviceConfigSpec>();

			foreach (var extraDisk in extraDisksInConfig)
			{
				// Disks on the VM that the restore does not cover are detached; with no file
				// operation, their files are not destroyed.
				extraDisk.operationSpecified = true;
				extraDisk.operation = VirtualDeviceConfigSpecOperation.remove;
				extraDisk.fileOperationSpecified = false;
				deviceChange.Add(extraDisk);
			}

			//Find existing virtual disks on the vm that need to be deleted
			foreach (RestoreDisk savepointDisk in _targetVmSavePoint.RestoreDisks)
			{
				// Pulls the "(bus:unit)" part from the disk entry. For example, "Hard disk 1
				// (0:1)" gives "(0:1)", which is compared as text with each existing disk's
				// SCSIID.
				Match disksMatch = Regex.Match(savepointDisk.DiskEntry, @"\(\d*:\d*\)");
				if (disksMatch.Success)
				{
					string searchText = disksMatch.Groups[0].Value;

					foreach (VirtualMachineDisk existingDisk in ExistingVmBE.Disks)
					{
						Match existingDisksMatch = Regex.Match(existingDisk.SCSIID, @"\(\d*:\d*\)");
						if (existingDisksMatch.Success)
						{
							string resultsText = existingDisksMatch.Groups[0].Value;
							if (resultsText == searchText)
							{
								// "(0:1)" gives ["0", "1"]. Only the unit part is used; the
								// controller comes from the savepoint disk's ControllerKey.
								var diskDeviceNodeParts = resultsText.TrimStart(new char[] { '(' }).TrimEnd(new char[] { ')' }).Split(new char[] { ':' });
								// SCSI is checked before IDE. A controller key found on neither
								// leaves both specs null, so the disk is skipped.
								var scsiDevice = origVmConfigSpec.deviceChange.Where(d => d.device is VirtualSCSIController && d.device.key == savepointDisk.ControllerKey).FirstOrDefault();
								var ideDevice = origVmConfigSpec.deviceChange.Where(d => d.device is VirtualIDEController && d.device.key == savepointDisk.ControllerKey).FirstOrDefault();
								VirtualDeviceConfigSpec vdisk = null;
								VirtualDeviceConfigSpec newDevice = null;
								
								if (scsiDevice != null)
								{
									vdisk = origVmConfigSpec.deviceChange.Where(d => d.device is VirtualDisk && d.device.controllerKey == scsiDevice.device.key && d.device.unitNumber == int.Parse(diskDeviceNodeParts[1])).FirstOrDefault();
									newDevice = newVmConfigSpec40.deviceChange.Where(d => d.device is VirtualDisk && d.device.controllerKey == scsiDevice.device.key && d.device.unitNumber == int.Parse(diskDeviceNodeParts[1])).FirstOrDefault();
								}
								else if (ideDevice != null)
								{
									vdisk = origVmConfigSpec.deviceChange.Where(d => d.device is VirtualDisk && d.device.controllerKey == ideDevice.device.key && d.device.unitNumber == int.Parse(diskDeviceNodeParts[1])).FirstOrDefault();
									newDevice = newVmConfigSpec40.deviceChange.Where(d => d.device is VirtualDisk && d.device.controllerKey == ideDevice.device.key && d.device.unitNumber == int.Parse(diskDeviceNodeParts[1])).FirstOrDefault();
								}

								if (vdisk != null && newDevice != null)
								{
									// Starts false for each matched disk and becomes true only
									// when the disk is replaced below.
									_dontWriteZeroBlocks[existingDisk.SCSIID] = false;
									var vdiskDevice = (VirtualDisk)vdisk.device;
									var newDeviceCast = (VirtualDisk)newDevice.device;
									var backing = (VirtualDeviceFileBackingInfo)vdiskDevice.backing;
									//Check if we need to change the disks configuration
									if (existingDisk.ThinProvisioned || vdiskDevice.capacityInKB != newDeviceCast.capacityInKB || 
										(backing.datastore.Value != savepointDisk.DiskDatastore.VirtualizationObjectRefID))
									{
										//The existing disk is destroyed and replaced by the savepoint disk
										vdisk.operationSpecified = true;
										// A remove with destroy deletes the existing file, and the
										// savepoint's add for the same slot goes in the same
										// reconfigure. _dontWriteZeroBlocks marks the disk as
										// newly created.
										vdisk.operation = VirtualDeviceConfigSpecOperation.remove;
										vdisk.fileOperationSpecified = true;
										vdisk.fileOperation = VirtualDeviceConfigSpecFileOperation.destroy;
										_dontWriteZeroBlocks[existingDisk.SCSIID] = true;
										Logger.Get().WriteMessage("RestoreVmConfig40 Dont write zero blocks Disk: " + existingDisk);
										if (existingDisk.ThinProvisioned)
										{
											//Restore the vdisk to thin provisioned type
											var newDevVirtualDiskBacking = newDevice.device.backing as VirtualDiskFlatVer2BackingInfo;
											if (newDevVirtualDiskBacking != null)
											{
												// Sets thin on the replacement's backing so it is
												// created thin, like the disk it replaces.
												newDevVirtualDiskBacking.thinProvisionedSpecified = true;
												newDevVirtualDiskBacking.thinProvisioned = true;
											}
										}

										deviceChange.Add(vdisk);
										deviceChange.Add(newDevice);
									}
								}
							}
						}
					}
				}
			}

			//Add savepoint disks that are not present on the existing vm
			var savepointDiskSpecs = newVmConfigSpec40.deviceChange.Where(d => d.device is VirtualDisk);
			// Finds each savepoint disk's controller, SCSI first then IDE, and the controller with
			// the same key on the existing VM. If that controller exists but has no disk at the
			// unit, only the disk is added. If the controller is absent, the controller is added
			// once and then the disk.
			foreach (var savepointDiskSpec in savepointDiskSpecs)
			{
				var savepointVirtualDisk = (VirtualDisk)savepointDiskSpec.device;
				bool isScsi = true;
				var savePointDevice = newVmConfigSpec40.deviceChange.Where(d => d.device is VirtualSCSIController && d.device.key == savepointVirtualDisk.controllerKey).FirstOrDefault();
				if (savePointDevice == null)
				{
					savePointDevice = newVmConfigSpec40.deviceChange.Where(d => d.device is VirtualIDEController && d.device.key == savepointVirtualDisk.controllerKey).FirstOrDefault();
					isScsi = false;
				}

				VirtualDeviceConfigSpec existingDeviceSpec;
				if (isScsi)
				{
					existingDeviceSpec = origVmConfigSpec.deviceChange.Where(d => d.device is VirtualSCSIController && d.device.key == savepointVirtualDisk.controllerKey).FirstOrDefault();
				}
				else
				{
					existingDeviceSpec = origVmConfigSpec.deviceChange.Where(d => d.device is VirtualIDEController && d.device.key == savepointVirtualDisk.controllerKey).FirstOrDefault();
				}

				if (existingDeviceSpec != null)
				{
					var existingDiskSpec = origVmConfigSpec.deviceChange.Where(d => d.device is VirtualDisk && d.device.controllerKey == existingDeviceSpec.device.key && d.device.unitNumber == savepointVirtualDisk.unitNumber).FirstOrDefault();
					if (existingDiskSpec == null)
					{
						deviceChange.Add(savepointDiskSpec);
					}
				}
				else
				{
					if (savePointDevice != null && !deviceChange.Contains(savePointDevice))
						deviceChange.Add(savePointDevice);
					deviceChange.Add(savepointDiskSpec);
				}
			}

			//Remove existing hardware if no longer used
			var existingDevices = fileVmConfigInfo.hardware.device
									.Where(d => !(d is VirtualDisk) && !(d is VirtualController) && !(d is VirtualMachineVMCIDevice));

			// Covers devices other than disks, controllers and VMCI devices, matched by key. NICs
			// and CD-ROMs that are on both sides become edits carrying the savepoint backing.
			// Other kinds that are on both sides are left alone. Devices missing from the
			// savepoint are removed.
			foreach (VirtualDevice existingDevice in existingDevices)
			{
				var newExistingDevice = newVmConfigSpec40.deviceChange.Where(d => !(d.device is VirtualDisk) && !(d.device is VirtualController) && d.device.key == existingDevice.key).FirstOrDefault();
				if (newExistingDevice != null)
				{
					//Device is still present, update network cards and cdroms
					if ((newExistingDevice.device is VirtualEthernetCard || newExistingDevice.device is VirtualCdrom))
					{
						newExistingDevice.operationSpecified = true;
						newExistingDevice.operation = VirtualDeviceConfigSpecOperation.edit;
						newExistingDevice.fileOperationSpecified = false;
						deviceChange.Add(newExistingDevice);
					}
				}
				else
				{
					//This device is no longer present on the vm drop it when creating restore config spec
					var vDevToRemove = new VirtualDeviceConfigSpec
										{
											operation = VirtualDeviceConfigSpecOperation.remove,
											device = existingDevice,
											operationSpecified = true
										};
					deviceChange.Add(vDevToRemove);
				}

			}

			// Adds the savepoint's non-disk, non-controller devices whose key does not exist on
			// the VM.
			var otherDevices = newVmConfigSpec40.deviceChange.Where(deviceConfigSpec => !(deviceConfigSpec.device is VirtualDisk) && !(deviceConfigSpec.device is VirtualController) && !(deviceConfigSpec.device is VirtualMachineVMCIDevice) && existingDevices.Where(d => d.key == deviceConfigSpec.device.key).Count() == 0);
			foreach (var otherDevSpec in otherDevices)
			{
				deviceChange.Add(otherDevSpec);
			}

			//Copy the config properties that need to be changed
			origVmConfigSpec.cpuAffinity = newVmConfigSpec40.cpuAffinity;
			origVmConfigSpec.cpuAllocation = newVmConfigSpec40.cpuAllocation;
			origVmConfigSpec.cpuFeatureMask = newVmConfigSpec40.cpuFeatureMask;
			origVmConfigSpec.numCPUs = newVmConfigSpec40.numCPUs;
			origVmConfigSpec.numCPUsSpecified = newVmConfigSpec40.numCPUsSpecified;

			origVmConfigSpec.memoryAffinity = newVmConfigSpec40.memoryAffinity;
			origVmConfigSpec.memoryAllocation = newVmConfigSpec40.memoryAllocation;
			origVmConfigSpec.memoryMB = newVmConfigSpec40.memoryMB;
			origVmConfigSpec.memoryMBSpecified = newVmConfigSpec40.memoryMBSpecified;

            origVmConfigSpec.guestId = newVmConfigSpec40.guestId;

			// These allocation objects are shared with the savepoint config through
			// GetVmConfigSpec, so clearing overheadLimit also changes them there. A null
			// allocation throws here.
			origVmConfigSpec.memoryAllocation.overheadLimit = 0;
			origVmConfigSpec.memoryAllocation.overheadLimitSpecified = false;

			origVmConfigSpec.cpuAllocation.overheadLimit = 0;
			origVmConfigSpec.cpuAllocation.overheadLimitSpecified = false;

			origVmConfigSpec.deviceChange = deviceChange.ToArray();

			return origVmConfigSpec;
		}

		/// <summary>
		/// Builds the savepoint spec with disk renaming. When replaceWithBaseDisks is set and the
		/// savepoint has snapshots, the disk path is reset using snapshot layout 0.
		/// </summary>
		private VirtualMachineConfigSpec GetNewVmConfigSpec(bool replaceWithBaseDisks, bool isNew)
		{
			List<VirtualDeviceConfigSpec> extraDisksInConfig;
			VirtualMachineConfigSpec newVmConfigSpec40 = GetVmConfigSpec(((VMwareConfig40)_virtualMachineConfig).VMConfig, out extraDisksInConfig,true, isNew);
			if (replaceWithBaseDisks && HasSnapshots)
			{
				AddSnapshotDisksToVmSpec(newVmConfigSpec40, 0);
			}

			return newVmConfigSpec40;
		}
		#endregion

        #region "Snapshot Restore Experiment"

			/// <summary>
			/// Changes only the first disk spec. Its file name is set to "[primary datastore name]"
			/// once for each .vmdk file in the layout, always to the same value, so any layout with
			/// at least one .vmdk gives the same result. A layout with no .vmdk changes nothing.
			/// </summary>
			private void AddSnapshotDisksToVmSpec(VirtualMachineConfigSpec spec, int snapShotIndex)
			{
				var vdisk = spec.deviceChange.Where(devspec => devspec.device is VirtualDisk).FirstOrDefault();
					if (vdisk != null)
					{
						string[] disksFiles = this._virtualMachineConfig.SnapshotLayouts[snapShotIndex].SnapshotFiles;
						List<string> disks = disksFiles.Where(file => file.EndsWith("vmdk")).ToList();
						for (int i = 0; i < disks.Count(); i++)
						{
							var fileBacking = vdisk.device.backing as VirtualDeviceFileBackingInfo;
							if (fileBacking != null)
							{
								fileBacking.fileName = String.Format("[{0}]", _targetVmSavePoint.PrimaryDatastore.Name);
							}
						}
					}
			}
        #endregion

    }
}
