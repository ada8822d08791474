/*
 * Turns a saved VMware virtual machine configuration into reconfigure specs for restoring it,
 * either as a new VM or over an existing one. It also answers disk questions from that saved
 * configuration: bus:unit IDs, thin provisioning and the template flag. GetVmConfigSpec does the
 * core work: it turns devices into add operations and remaps disks, maps network cards to target
 * host networks in mapping order, and moves ISO and floppy images to new datastores or to
 * disconnected remote backings. The overwrite path builds one spec from the existing VM and one
 * from the savepoint, then merges them into one device change list of removes, edits and adds for
 * ExistingVmBE.Reconfigure. Snapshots are restored one per AddSnapshots call, with _snapshotIndex
 * counting up to the number of snapshot layouts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.VirtualizationService.Vmware;
using Zalvitec.Vmware.Vim50;
using Logger = Zalvitec.Logging.Logger;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using FloppyImageFileQuery = Zalvitec.Vmware.Vim20.FloppyImageFileQuery;
using IsoImageFileQuery = Zalvitec.Vmware.Vim20.IsoImageFileQuery;

namespace Zalvitec.ixleVan.Domain.Engine
{
	/// <summary>
	/// Every member casts _virtualMachineConfig to VMwareConfig50, so the configuration given to
	/// the constructor must be of that type or the casts throw.
	/// </summary>
	class RestoreVmConfig50 : RestoreVmConfigBase
	{
		public RestoreVmConfig50(IVirtualMachineConfig savepointVmConfig50, NativeRestoreEngineBase nativeRestoreEngineBase)
            : base(nativeRestoreEngineBase)
        {
            _virtualMachineConfig = savepointVmConfig50;

            // Records each virtual disk of the saved configuration in _disks, keeping its key,
            // controller key, unit number, label, file name and datastore id; other device types
            // are ignored.
            IEnumerable<VirtualDevice> disks =
                ((VMwareConfig50)_virtualMachineConfig).VMConfig.hardware.device.Where(d => d is VirtualDisk);

            foreach (VirtualDevice d in disks)
            {
                DiskDTO disk = new DiskDTO { Key = d.key, ControllerKey = d.controllerKey, UnitNumber = d.unitNumber, Label = d.deviceInfo.label };
                // The cast assumes every disk in the saved configuration has a file-based backing.
                VirtualDeviceFileBackingInfo fileBacking = (VirtualDeviceFileBackingInfo)d.backing;
                disk.FileBackingInfo = new FileBackingInfoDTO() { FileName = fileBacking.fileName, DatastoreVirtualizationId = fileBacking.datastore.Value };
                _disks.Add(disk);
            }
		}

		/// <summary>
		/// Builds a spec that re-adds the devices of vmConfigInfo and copies its settings. Disks
		/// with no matching restore disk are left out of deviceChange and returned through
		/// extraDisksInConfig. renameDisks reduces each kept disk's file name to its parent
		/// datastore in brackets, and isNew puts the VM files under the primary datastore.
		/// </summary>
		public VirtualMachineConfigSpec GetVmConfigSpec(VirtualMachineConfigInfo vmConfigInfo, out List<VirtualDeviceConfigSpec> extraDisksInConfig, bool renameDisks, bool isNew)
		{
			VirtualMachineConfigSpec vmConfigSpec = new VirtualMachineConfigSpec();

			extraDisksInConfig = new List<VirtualDeviceConfigSpec>();

			string userSpecifiedVmName = _targetVmSavePoint.MachineName;

			List<VirtualMachineCpuIdInfoSpec> vmMaskList = new List<VirtualMachineCpuIdInfoSpec>();

			// A null cpuFeatureMask gives an empty mask array, not null.
			if (vmConfigInfo.cpuFeatureMask != null)
				foreach (HostCpuIdInfo hcidItem in vmConfigInfo.cpuFeatureMask)
				{
					VirtualMachineCpuIdInfoSpec vmidSpec = new VirtualMachineCpuIdInfoSpec();
					vmidSpec.info = hcidItem;
					vmMaskList.Add(vmidSpec);
				}
			vmConfigSpec.cpuFeatureMask = vmMaskList.ToArray();

			vmConfigSpec.extraConfig = new OptionValue[vmConfigInfo.extraConfig.Length];
			// Array.Copy copies the element references, so both specs share the same OptionValue
			// objects.
			Array.Copy(vmConfigInfo.extraConfig, vmConfigSpec.extraConfig, vmConfigInfo.extraConfig.Length);

			List<VirtualDeviceConfigSpec> deviceChangeList = new List<VirtualDeviceConfigSpec>();

			// Counts the network cards that have received a mapping, so the n-th card takes the
			// n-th entry of NetworkMapping.
			int ethernetAdaptersFound = 0;

			foreach (VirtualDevice device in vmConfigInfo.hardware.device)
			{
				bool validDevice = true;

				VirtualDeviceConfigSpec deviceSpec = new VirtualDeviceConfigSpec();
				// Every device starts as an add; the overwrite path changes some of these to
				// remove or edit afterwards.
				deviceSpec.operation = VirtualDeviceConfigSpecOperation.add;
				deviceSpec.operationSpecified = true;

				// Create new disks only
				deviceSpec.fileOperation = VirtualDeviceConfigSpecFileOperation.create;
				// The create file operation is only sent for disks, where the flag is switched on
				// below; other devices carry no file operation.
				deviceSpec.fileOperationSpecified = false;

				// The spec holds the device object from vmConfigInfo itself, so the backing
				// changes below are made on the passed configuration's own devices.
				deviceSpec.device = device;

				if (device is VirtualDisk)
				{
					deviceSpec.fileOperationSpecified = true;
					string parentDiskDatastore;
					// GetRestoreDisk also returns the datastore used for the file name when
					// renameDisks is set.
					RestoreDisk restoreDisk = GetRestoreDisk(vmConfigInfo, device as VirtualDisk, out parentDiskDatastore);
					if (restoreDisk != null)
					{
						// we must convert RDM to regular disks, otherwise vm reconfigure would fail
						if (deviceSpec.device.backing is VirtualDiskRawDiskMappingVer1BackingInfo)
						{
							VirtualDiskFlatVer2BackingInfo flatDisk = new VirtualDiskFlatVer2BackingInfo();
							flatDisk.diskMode = "persistent";
							deviceSpec.device.backing = flatDisk;
						}

						VirtualDeviceFileBackingInfo devFileBacking = deviceSpec.device.backing as VirtualDeviceFileBackingInfo;
						if (devFileBacking != null && renameDisks)
						{
							string convertedParentDiskDatastore = string.Format("[{0}]", parentDiskDatastore);
							devFileBacking.fileName = string.Copy(convertedParentDiskDatastore);
						}
					} else
					{
						// The unmatched disk is kept out of deviceChange; the overwrite path later
						// marks these specs for removal.
						extraDisksInConfig.Add(deviceSpec);
						continue;
					}
				}
				else if (device is VirtualEthernetCard)
				{
					// Cards beyond the number of mappings keep their saved backing and are still
					// added unchanged.
					if (_targetVmSavePoint.NetworkMapping.Count > ethernetAdaptersFound)
					{
						RestoreAdapter mapping = _targetVmSavePoint.NetworkMapping[ethernetAdaptersFound++];

                        NetworkDTO network = _nativeRestoreEngineBase.TargetHostBE.Networks.Where(x => x.Name == mapping.AdapterNetwork.Name).FirstOrDefault();

						// A card whose mapped network is missing on the target host is dropped
						// from the spec, but it still uses up its mapping entry.
						if (network == null)
						{
							Logger.Get().WriteMessage(string.Format("Could not find network '{0}' on Host '{1}'.", mapping.AdapterNetwork.Name, _nativeRestoreEngineBase.TargetHostBE.Name));
							validDevice = false;
						}
						else if (network is DistributedVirtualPortgroupNetworkDTO)
						{
							DistributedVirtualPortgroupNetworkDTO dvsPortGroup = network as DistributedVirtualPortgroupNetworkDTO;
							// A distributed network that is not a port group is dropped; a port
							// group gets a backing with its key and switch UUID.
							if (!dvsPortGroup.IsDvsPortGroup)
							{
								Logger.Get().WriteMessage(string.Format("Selected DVS network is not a port group: {0}", dvsPortGroup.Name));
								validDevice = false;
							}
							else
							{
								VirtualEthernetCardDistributedVirtualPortBackingInfo dvsAdapter = new VirtualEthernetCardDistributedVirtualPortBackingInfo();
								dvsAdapter.port = new DistributedVirtualSwitchPortConnection();
								dvsAdapter.port.portgroupKey = dvsPortGroup.Key;
								dvsAdapter.port.switchUuid = dvsPortGroup.DvsUuid;
								deviceSpec.device.backing = dvsAdapter;
							}

						}
						else
						{
							// A standard network is referenced by its object id with the type
							// "Network" and by its name as the device name.
							ManagedObjectReference moNetwork = new ManagedObjectReference();
							moNetwork.type = "Network";
							moNetwork.Value = network.VirtualizationObjectRefID;
							VirtualEthernetCardNetworkBackingInfo adapter = new VirtualEthernetCardNetworkBackingInfo();
							adapter.network = moNetwork;
							adapter.deviceName = network.Name;
							VirtualEthernetCardNetworkBackingInfo info = adapter;
							deviceSpec.device.backing = info;
						}
					}
				}
				else if (device is VirtualCdrom)
				{
					VirtualCdrom cd = (VirtualCdrom)device;
					if (cd.backing is VirtualCdromIsoBackingInfo)
					{
						VirtualCdromIsoBackingInfo isoBacking = (VirtualCdromIsoBackingInfo)(cd.backing);
						IsoImageFileQuery isoQuery = new IsoImageFileQuery();
						string newDsFilePath;
						// If the ISO is found on the new datastore, the backing is pointed at the
						// path returned there.
						bool newDS = NewDatastoreContainDeviceBacking(isoQuery, isoBacking.fileName, out newDsFilePath);

                        if (newDS)
                        {
							isoBacking.fileName = newDsFilePath;
                        }
                        else
                        {
                            // Otherwise the drive gets a remote passthrough backing and is left
                            // disconnected, both now and at power on, so the VM does not depend on
                            // the missing image.
                            VirtualCdromRemotePassthroughBackingInfo passThrough = new VirtualCdromRemotePassthroughBackingInfo();
							/* When we broke out the memory qa reserves, we needed to change the deviceName for Windows 7 because it was throwing incompatibility errors.
							 * However, that same change could not be made to Linux because the CDROM would come up as NEW instead of EXISTING.
							 */
							passThrough.deviceName = string.Empty;
							passThrough.exclusive = false;
							cd.backing = passThrough;
							cd.connectable.startConnected = false;
							cd.connectable.allowGuestControl = true;
							cd.connectable.connected = false;
						}
					}
				}
				else if (device is VirtualFloppy)
				{
					VirtualFloppy fd = (VirtualFloppy)device;
					if (fd.backing is VirtualFloppyImageBackingInfo)
					{
						VirtualFloppyImageBackingInfo imgBacking = (VirtualFloppyImageBackingInfo)(fd.backing);
						FloppyImageFileQuery flpQuery = new FloppyImageFileQuery();
						string newDsFilePath;
						// Floppy images follow the same rule as ISO images: repoint to the new
						// datastore path, or fall back to a disconnected remote device.
						bool newDS = NewDatastoreContainDeviceBacking(flpQuery, imgBacking.fileName, out newDsFilePath);

                        if (newDS)
                        {
                            imgBacking.fileName = newDsFilePath;
                        }
                        else
                        {
							/* When we broke out the memory qa reserves, we needed to change the deviceName for Windows 7 because it was throwing incompatibility errors.
							 * However, that same change could not be made to Linux because the FLOPPY will come up as NEW instead of EXISTING.
							 */
							VirtualFloppyRemoteDeviceBackingInfo remoteFloppy = new VirtualFloppyRemoteDeviceBackingInfo();
							remoteFloppy.deviceName = string.Empty;
							fd.backing = remoteFloppy;
							fd.connectable.startConnected = false;
							fd.connectable.allowGuestControl = true;
							fd.connectable.connected = false;
						}
					}
				}

				// Devices marked invalid, only network cards with no usable network, are the only
				// ones left out here.
				if (validDevice)
					deviceChangeList.Add(deviceSpec);
			}

			vmConfigSpec.deviceChange = deviceChangeList.ToArray();
			vmConfigSpec.annotation = vmConfigInfo.annotation;
			vmConfigSpec.changeVersion = vmConfigInfo.changeVersion;
			vmConfigSpec.consolePreferences = vmConfigInfo.consolePreferences;
			vmConfigSpec.cpuAffinity = vmConfigInfo.cpuAffinity;
			vmConfigSpec.cpuAllocation = vmConfigInfo.cpuAllocation;
			vmConfigSpec.files = vmConfigInfo.files;
			vmConfigSpec.flags = vmConfigInfo.flags;
			vmConfigSpec.guestId = vmConfigInfo.guestId;
			vmConfigSpec.memoryAffinity = vmConfigInfo.memoryAffinity;
			vmConfigSpec.memoryAllocation = vmConfigInfo.memoryAllocation;
			vmConfigSpec.memoryMB = vmConfigInfo.hardware.memoryMB;
			vmConfigSpec.memoryMBSpecified = true;
			// The name comes from the savepoint's MachineName, not from vmConfigInfo.
			vmConfigSpec.name = userSpecifiedVmName;
			vmConfigSpec.networkShaper = vmConfigInfo.networkShaper;
			vmConfigSpec.numCPUs = vmConfigInfo.hardware.numCPU;
			vmConfigSpec.numCPUsSpecified = true;
			vmConfigSpec.powerOpInfo = vmConfigInfo.defaultPowerOps;
			vmConfigSpec.tools = vmConfigInfo.tools;
			vmConfigSpec.version = vmConfigInfo.version;

			//Target Datastore
			if (isNew)
			{
				// For a new VM, with datastore "ds1" and name "web", vmPathName becomes "[ds1]
				// web/web.vmx" and the snapshot, suspend and log directories become "[ds1] web".
				string hostDatastoreName = GetHostDatastoreName(_targetVmSavePoint.PrimaryDatastore.VirtualizationObjectRefID);
				string datastoreName = string.Format("[{0}]", hostDatastoreName);
				string datastoreVmName = string.Format("{0} {1}", datastoreName, userSpecifiedVmName);
				vmConfigSpec.files.vmPathName = String.Format("{0}/{1}{2}", datastoreVmName, userSpecifiedVmName, ".vmx");
				vmConfigSpec.files.snapshotDirectory = datastoreVmName;
				vmConfigSpec.files.suspendDirectory = datastoreVmName;
				vmConfigSpec.files.logDirectory = datastoreVmName;
			}

			return vmConfigSpec;
		}

		/// <summary>
		/// Each call restores one snapshot, the one at _snapshotIndex, through RunTask with
		/// OnSnapshot_Complete. It then moves the index on. A call made when no configuration is
		/// set or when the index has reached the number of snapshot layouts marks the configuration
		/// complete instead.
		/// </summary>
		protected override void AddSnapshots(IProgressable task)
		{
			if (_virtualMachineConfig != null && _snapshotIndex < _virtualMachineConfig.SnapshotLayouts.Count)
			{
				Snapshot50DTO snapShotToAdd = GetSnapshotBySnapshotIndex(((VMwareConfig50)_virtualMachineConfig).RootSnapshot, _snapshotIndex);
				_snapshotIndex++;
				RunTask(task, new RestoreSnapshotTask(task, snapShotToAdd.Name, _restoredVmBE.Name), _restoredVmBE.RestoreSnapshot(snapShotToAdd.Name, snapShotToAdd.Description), OnSnapshot_Complete);
			} else
				_isConfigComplete = true;
		}

		public override bool IsTemplate
		{
			// Reads the template flag from the saved configuration.
			get { return ((VMwareConfig50)_virtualMachineConfig).VMConfig.template; }
		}

		/// <summary>
		/// Returns "bus:unit" for a disk, taking the bus from its controller in the saved
		/// configuration; for a controller with bus 1 and unit 3 this gives "1:3". An IDE
		/// controller is handled by GetVirtualDiskScsiIdFromIde, and a missing controller gives an
		/// empty string.
		/// </summary>
		public override string GetVirtualDiskScsiID(int vdiskKey, int vdiskControllerKey, int vdiskUnitNumber)
		{
			var controller = (((VMwareConfig50)_virtualMachineConfig).VMConfig.hardware.device.FirstOrDefault(d => d.key == vdiskControllerKey) as Zalvitec.Vmware.Vim50.VirtualController);
			if (controller is Zalvitec.Vmware.Vim50.VirtualIDEController)
				return GetVirtualDiskScsiIdFromIde(vdiskKey, vdiskControllerKey);
			return controller == null ? "" : string.Format("{0}:{1}", controller.busNumber, vdiskUnitNumber);
		}

		public override string GetVirtualDiskScsiIdFromIde(int vdiskKey, int vdiskControllerKey)
		{
			// Returns an empty string unless the controller key belongs to an IDE controller in
			// the saved configuration.
			if (!(((VMwareConfig50)_virtualMachineConfig).VMConfig.hardware.device.Any(d => d is Zalvitec.Vmware.Vim50.VirtualIDEController && d.key == vdiskControllerKey)))
				return "";
			int unitNumber = (vdiskKey - 2000);
			// The key offset is split into bus and unit by 16; for vdiskKey 2017 the offset is 17,
			// giving "1:1".
			return string.Format("{0}:{1}", unitNumber / 16, unitNumber % 16);
		}

		/// <summary>
		/// Finds the flat version 2 disk whose file name equals stubFileName exactly and returns
		/// its thin flag; the first match wins. The result is false when nothing matches, including
		/// disks with other backing types.
		/// </summary>
		public override bool IsThinDisk(String stubFileName)
		{
			foreach (VirtualDevice vdisk in ((VMwareConfig50)_virtualMachineConfig).VMConfig.hardware.device)
				if (vdisk.backing is VirtualDiskFlatVer2BackingInfo &&
					((VirtualDiskFlatVer2BackingInfo)vdisk.backing).fileName == stubFileName)
					return ((VirtualDiskFlatVer2BackingInfo)vdisk.backing).thinProvisioned;

			return false;
		}

		protected override void RestoreVmNoSnapshotsOverwrite(IProgressable task)
		{
			// Overwrites the existing VM in one reconfigure call, using the merged spec built from
			// its current configuration and the savepoint.
			VirtualMachineConfigSpec vmConfigSpec50 = GetOverwriteVmConfigSpec50From50Backup(ExistingVmBE);
			RunTask(task, new ReconfigureVMTask(task, ExistingVmBE.Name, _targetVmSavePoint.RestoreTargetHost.Name), ExistingVmBE.Reconfigure(vmConfigSpec50), OnReconfigureVm_Complete);
		}

		protected override void OnRemoveAllSnaps_Complete(object result, IProgressable task)
		{
			// Refreshes ExistingVmBE before the spec is built, so the merge reads its current
			// configuration.
			ExistingVmBE.RetrieveFullProperties(task);
			VirtualMachineConfigSpec vmConfigSpec50 = GetOverwriteVmConfigSpec50From50Backup(ExistingVmBE);

			RunTask(task, new ReconfigureVMTask(task, ExistingVmBE.Name, _targetVmSavePoint.RestoreTargetHost.Name), ExistingVmBE.Reconfigure(vmConfigSpec50), OnReconfigureVm_Complete);
		}

		/// <summary>
		/// Merges two specs into one reconfigure spec. restoreSpec comes from the existing VM with
		/// disk names kept. newSpec comes from the savepoint, with disks renamed and base disks
		/// applied when there are snapshots. The device list is built in order: removal of
		/// unmatched disks, then replaced disks, then savepoint disks or controllers missing on the
		/// VM, then edits and removals of other devices, then new non-disk devices.
		/// </summary>
		private VirtualMachineConfigSpec GetOverwriteVmConfigSpec50From50Backup(IVirtualMachineNodeBE vmBE)
		{
			VirtualMachineConfigInfo ExitingVmConfigInfo50 = ((VMwareConfig50)vmBE.VMConfiguration).VMConfig;
			
			List<VirtualDeviceConfigSpec> extraDisksInExistingConfig;
			//Don't Update the Disks yet as we need to update the vdisks in place - not remove & add
			VirtualMachineConfigSpec restoreSpec = GetVmConfigSpec(ExitingVmConfigInfo50, out extraDisksInExistingConfig, false, false);

			//Don't Rename the Disks yet as we need to update the vdisks in place - not remove & add
			VirtualMachineConfigSpec newSpec = GetNewVmConfigSpec(true, false);

			List<VirtualDeviceConfigSpec> deviceChangeList = new List<VirtualDeviceConfigSpec>();

			//Set the extra disks to remove
			foreach (VirtualDeviceConfigSpec virtualDeviceConfigSpec in extraDisksInExistingConfig)
			{
				virtualDeviceConfigSpec.operationSpecified = true;
				virtualDeviceConfigSpec.operation = VirtualDeviceConfigSpecOperation.remove;
				virtualDeviceConfigSpec.fileOperationSpecified = false;
				deviceChangeList.Add(virtualDeviceConfigSpec);
			}

			foreach (RestoreDisk restoreDisk in _targetVmSavePoint.RestoreDisks)
			{
				// Only restore disks whose entry contains a "(bus:unit)" part take part; "(0:1)"
				// is matched against the same text in each existing disk's SCSIID.
				Match m = Regex.Match(restoreDisk.DiskEntry, @"\(\d*:\d*\)");
				if (m.Success)
				{
					string splitDiskInfo = m.Groups[0].Value;
					foreach (VirtualMachineDisk vdisk in ExistingVmBE.Disks)
					{
						Match tm = Regex.Match(vdisk.SCSIID, @"\(\d*:\d*\)");
						if (tm.Success)
						{
							string diskInfo = tm.Groups[0].Value;
							if (diskInfo == splitDiskInfo)
							{
								// "(0:1)" splits into bus "0" and unit "1"; the controller is
								// looked up by bus number in restoreSpec, and a SCSI controller is
								// preferred over an IDE one.
								string[] diskDeviceNodeParts = diskInfo.TrimStart('(').TrimEnd(')').Split(':');
								
								VirtualDeviceConfigSpec scsiDevice = restoreSpec.deviceChange.Where(d => d.device is VirtualSCSIController && ((VirtualController)d.device).busNumber == int.Parse(diskDeviceNodeParts[0])).FirstOrDefault();
								VirtualDeviceConfigSpec ideDevice = restoreSpec.deviceChange.Where(d => d.device is VirtualIDEController && ((VirtualController)d.device).busNumber == int.Parse(diskDeviceNodeParts[0])).FirstOrDefault();
																
								VirtualDeviceConfigSpec restoreSpecDevice = null;
								VirtualDeviceConfigSpec newSpecDevice = null;

								if (scsiDevice != null)
								{
									// Both specs are searched with the controller key found in
									// restoreSpec, so the savepoint disk must sit under a
									// controller with the same key.
									restoreSpecDevice = restoreSpec.deviceChange.Where(d => d.device is VirtualDisk && d.device.controllerKey == scsiDevice.device.key && d.device.unitNumber == int.Parse(diskDeviceNodeParts[1])).FirstOrDefault();
									newSpecDevice = newSpec.deviceChange.Where(d => d.device is VirtualDisk && d.device.controllerKey == scsiDevice.device.key && d.device.unitNumber == int.Parse(diskDeviceNodeParts[1])).FirstOrDefault();
									
								}
								else if (ideDevice != null)
								{
									restoreSpecDevice = restoreSpec.deviceChange.Where(d => d.device is VirtualDisk && d.device.controllerKey == ideDevice.device.key && d.device.unitNumber == int.Parse(diskDeviceNodeParts[1])).FirstOrDefault();
									newSpecDevice = newSpec.deviceChange.Where(d => d.device is VirtualDisk && d.device.controllerKey == ideDevice.device.key && d.device.unitNumber == int.Parse(diskDeviceNodeParts[1])).FirstOrDefault();
								}

                                if (restoreSpecDevice != null && newSpecDevice != null)
                                {
                                    // Disks matched in both specs default to having zero blocks
                                    // written; the flag becomes true only when the disk is
                                    // replaced.
                                    _dontWriteZeroBlocks[vdisk.SCSIID] = false;

									VirtualDisk diskInExsistingRestoreSpec = (VirtualDisk)restoreSpecDevice.device;
									VirtualDisk diskInSavePointSpec = (VirtualDisk)newSpecDevice.device;

									VirtualDeviceFileBackingInfo vdisk50VirtualDeviceFileBackingInfo =
										(VirtualDeviceFileBackingInfo)diskInExsistingRestoreSpec.backing;
									// The disk is replaced when the existing disk is thin, its
									// capacity differs from the savepoint's, or it lives on a
									// datastore other than the one chosen for the restore.
									// Otherwise it stays in place and gets no entry here.
									if (vdisk.ThinProvisioned || diskInExsistingRestoreSpec.capacityInKB != diskInSavePointSpec.capacityInKB ||
										vdisk50VirtualDeviceFileBackingInfo.datastore.Value != restoreDisk.DiskDatastore.VirtualizationObjectRefID)
									{
										//Set the REPLACEMENTS to remove and recreate the VDisk
										restoreSpecDevice.operationSpecified = true;
										restoreSpecDevice.operation = VirtualDeviceConfigSpecOperation.remove;
										restoreSpecDevice.fileOperationSpecified = true;
										// Destroy deletes the existing disk's files along with the
										// device.
										restoreSpecDevice.fileOperation = VirtualDeviceConfigSpecFileOperation.destroy;

										_dontWriteZeroBlocks[vdisk.SCSIID] = true;
										Logger.Get().WriteMessage("RestoreVmConfig50 Dont write zero blocks Disk: " + vdisk.ToString());

										if (vdisk.ThinProvisioned)
										{
											VirtualDiskFlatVer2BackingInfo flatVer2Backing = newSpecDevice.device.backing as VirtualDiskFlatVer2BackingInfo;
											if (flatVer2Backing != null)
											{
												// A thin existing disk is recreated as thin when the
												// savepoint disk has a flat version 2 backing.
												flatVer2Backing.thinProvisionedSpecified = true; 
												flatVer2Backing.thinProvisioned = true;
											}
										}


										//Add the newly created vdisk to the new spec
										deviceChangeList.Add(restoreSpecDevice);
										// The removal is listed before the savepoint disk's add,
										// so the slot is freed before the new disk takes it.
										deviceChangeList.Add(newSpecDevice);

									}
								}

							}

						}
					}
				}
			}

			// Adds savepoint disks that have no counterpart on the existing VM, together with
			// their controller when the VM lacks it.
			IEnumerable<VirtualDeviceConfigSpec> savepointDevices = newSpec.deviceChange.Where(d => d.device is VirtualDisk);

			foreach (VirtualDeviceConfigSpec savepointDevice in savepointDevices)
			{
				VirtualDeviceConfigSpec existingDeviceSpec = null;
				VirtualDisk savepointDisk = (VirtualDisk)savepointDevice.device;
				bool isDeviceController = true;
				VirtualDeviceConfigSpec savePointDevice;

				savePointDevice = newSpec.deviceChange.Where(d => d.device is VirtualSCSIController && d.device.key == savepointDisk.controllerKey).FirstOrDefault();
				if (savePointDevice == null)
				{
					// If the disk's controller is not a SCSI controller in the savepoint spec, an
					// IDE controller with that key is tried and the IDE branch is used below.
					savePointDevice = newSpec.deviceChange.Where(d => d.device is VirtualIDEController && d.device.key == savepointDisk.controllerKey).FirstOrDefault();
					isDeviceController = false;
				}

				if (isDeviceController)
				{
					existingDeviceSpec = restoreSpec.deviceChange.Where(d => d.device is VirtualSCSIController && d.device.key == savepointDisk.controllerKey).FirstOrDefault();
				}
				else
				{
					existingDeviceSpec = restoreSpec.deviceChange.Where(d => d.device is VirtualIDEController && d.device.key == savepointDisk.controllerKey).FirstOrDefault();
				}

				if (existingDeviceSpec != null)
				{
					// The query finishes inside FirstOrDefault before the assignment, so the
					// lambda still reads the controller spec; an existing disk at the same
					// controller key and unit means the disk was already handled above or is kept.
					existingDeviceSpec = restoreSpec.deviceChange.Where(d => d.device is VirtualDisk && d.device.controllerKey == existingDeviceSpec.device.key && d.device.unitNumber == savepointDisk.unitNumber).FirstOrDefault();
					if (existingDeviceSpec == null)
					{
						deviceChangeList.Add(savepointDevice);
					}
				}
				else
				{
					// A controller missing on the VM is added once, even when several savepoint
					// disks sit under it.
					if (!deviceChangeList.Contains(savePointDevice))
						deviceChangeList.Add(savePointDevice);
					deviceChangeList.Add(savepointDevice);
				}
			}

			//If the device key doesn't exist in the savepoint spec then remove it
			IEnumerable<VirtualDevice> existingDevices = ExitingVmConfigInfo50.hardware.device.Where(d =>
				!(d is VirtualDisk) &&
				!(d is VirtualController) &&
				!(d is VirtualMachineVMCIDevice));

			// Existing devices other than disks, controllers and VMCI devices are edited when the
			// savepoint has a device with the same key, but only network cards and CD drives.
			// Matching devices of other types are left as they are, and devices with no match are
			// removed.
			foreach (VirtualDevice localExistingDevice in existingDevices)
			{
				VirtualDeviceConfigSpec savePointDevice = newSpec.deviceChange.Where(d => !(d.device is VirtualDisk) && !(d.device is VirtualController) && d.device.key == localExistingDevice.key).FirstOrDefault();

				if (savePointDevice != null)
				{
					if (savePointDevice.device is VirtualEthernetCard || savePointDevice.device is VirtualCdrom)
					{
						savePointDevice.operationSpecified = true;
						savePointDevice.operation = VirtualDeviceConfigSpecOperation.edit;
						savePointDevice.fileOperationSpecified = false;
						deviceChangeList.Add(savePointDevice);
					}

				}
				else
				{
					//Remove the device
					VirtualDeviceConfigSpec removeDevice = new VirtualDeviceConfigSpec();
					removeDevice.operation = VirtualDeviceConfigSpecOperation.remove;
					removeDevice.device = localExistingDevice;
					removeDevice.operationSpecified = true;
					deviceChangeList.Add(removeDevice);
				}
			}

			// Savepoint devices of the same kinds whose key is absent from the existing VM keep
			// their add operation; existingDevices is re-evaluated for each candidate.
			IEnumerable<VirtualDeviceConfigSpec> newDevices =
				newSpec.deviceChange.Where(savePtSpec =>
					!(savePtSpec.device is VirtualDisk) &&
					!(savePtSpec.device is VirtualController) &&
					!(savePtSpec.device is VirtualMachineVMCIDevice) &&
					existingDevices.Where(d => d.key == savePtSpec.device.key).Count() == 0);
			foreach (VirtualDeviceConfigSpec newDevice in newDevices)
			{
				deviceChangeList.Add(newDevice);
			}

			//Not sure if these are necessary and need to pass the unchangeable properties
			restoreSpec.cpuAffinity = newSpec.cpuAffinity;
			restoreSpec.cpuAllocation = newSpec.cpuAllocation;
			restoreSpec.cpuFeatureMask = newSpec.cpuFeatureMask;
			restoreSpec.numCPUs = newSpec.numCPUs;
			restoreSpec.numCPUsSpecified = newSpec.numCPUsSpecified;
			restoreSpec.memoryAffinity = newSpec.memoryAffinity;
			restoreSpec.memoryAllocation = newSpec.memoryAllocation;
			restoreSpec.memoryMB = newSpec.memoryMB;
			restoreSpec.memoryMBSpecified = newSpec.memoryMBSpecified;
			restoreSpec.guestId = newSpec.guestId;

			// The overhead limits are cleared and marked unspecified, so they are not sent with
			// the reconfigure.
			restoreSpec.memoryAllocation.overheadLimit = 0;
			restoreSpec.memoryAllocation.overheadLimitSpecified = false;
			restoreSpec.cpuAllocation.overheadLimit = 0;
			restoreSpec.cpuAllocation.overheadLimitSpecified = false;

			restoreSpec.deviceChange = deviceChangeList.ToArray();



				return restoreSpec;
		}

        /// <summary>
        /// Builds a spec from the saved configuration with disks renamed. When replaceWithBaseDisks
        /// is set and there are snapshots, it also applies the first snapshot layout to the first
        /// disk.
        /// </summary>
        private VirtualMachineConfigSpec GetNewVmConfigSpec(bool replaceWithBaseDisks, bool isNew)
		{
			List<VirtualDeviceConfigSpec> extraDisksInConfig;
			VirtualMachineConfigSpec vmConfigSpecRestoreConfiguration = GetVmConfigSpec(((VMwareConfig50)_virtualMachineConfig).VMConfig, out extraDisksInConfig, true, isNew);
			
			if (replaceWithBaseDisks && HasSnapshots)
				AddSnapshotDisksToVmSpec(vmConfigSpecRestoreConfiguration, 0);

			return vmConfigSpecRestoreConfiguration;
		}

		private void AddSnapshotDisksToVmSpec(VirtualMachineConfigSpec spec, int snapShotIndex)
		{
			// Only the first disk in the spec is changed; a spec without disks is left as it is.
			VirtualDeviceConfigSpec primaryDisk = spec.deviceChange.Where(devspec => devspec.device is VirtualDisk).FirstOrDefault();
			if (primaryDisk != null)
			{
				string[] snapShotLayoutFiles = _virtualMachineConfig.SnapshotLayouts[snapShotIndex].SnapshotFiles;
				// Each ".vmdk" file in the layout sets the first disk's file name to the primary
				// datastore name in brackets, such as "[ds1]". A layout with no such files leaves
				// the name unchanged.
				List<string> vDisks = snapShotLayoutFiles.Where(file => file.EndsWith("vmdk")).ToList();
				for (int i = 0; i < vDisks.Count(); i++)
				{
					VirtualDeviceFileBackingInfo fileBacking = primaryDisk.device.backing as VirtualDeviceFileBackingInfo;
					if (fileBacking != null)
					{
						fileBacking.fileName = string.Format("[{0}]", _targetVmSavePoint.PrimaryDatastore.Name);
					}
				}
			}
		}
	}
}
