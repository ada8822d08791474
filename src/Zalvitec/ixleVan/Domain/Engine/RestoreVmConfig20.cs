/*
 * Restores a virtual machine from a save point whose configuration uses the Vim20 object model,
 * either by creating a new VM or by overwriting an existing one. The constructor records the save
 * point's disks. The overwrite entry points choose a spec builder from the restore host's version,
 * and each builder merges two specs: one built from the existing VM (through RestoreVmConfig40,
 * RestoreVmConfig50 or this class's GetVmConfigSpec) and one built from the save point by
 * GetNewVmConfigSpec. The merged spec keeps the existing VM's identity fields, takes CPU, memory
 * and guest settings from the save point, and carries a list of removes, swaps, adds and edits
 * that RunTask applies through ExistingVmBE.Reconfigure. GetVmConfigSpec also rewrites disk,
 * network, CD-ROM and floppy backings for the restore target, and it edits the device objects of
 * the config it reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using System.Text.RegularExpressions;
using Zalvitec.ixleVan.VirtualizationService.Vmware;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Domain.Engine
{
    /// <summary>
    /// Vim20 flavour of the restore configuration. It reads _virtualMachineConfig as a VMwareConfig
    /// throughout, so the save-point config passed in must be that type, or the casts below throw
    /// InvalidCastException.
    /// </summary>
    internal class RestoreVmConfig20 : RestoreVmConfigBase
    {
        /// <summary>
        /// Host version thresholds. A restore host at 5.0 or above gets a Vim50 overwrite spec, 4.0
        /// up to below 5.0 gets a Vim40 one, and anything older gets the native Vim20 spec. "4.0"
        /// has no build part, so "4.0.0" and "4.1" both compare as at least 4.0.
        /// </summary>
        private Version _version4 = new Version("4.0");
        private Version _version5 = new Version("5.0");
        
        /// <summary>
        /// Stores the save-point config and fills _disks with one DiskDTO per VirtualDisk in its
        /// hardware list, in device order, copying key, controller key, unit number, label, backing
        /// file name and datastore reference.
        /// </summary>
        public RestoreVmConfig20(Facade.Interfaces.IVirtualMachineConfig savepointVmConfig, NativeRestoreEngineBase nativeRestoreEngineBase)
            : base(nativeRestoreEngineBase)
        {
            _virtualMachineConfig = savepointVmConfig;
            foreach (var device in ((VMwareConfig)_virtualMachineConfig).VMConfig.hardware.device.Where(d => d is Vmware.Vim20.VirtualDisk))
            {
                Facade.DTO.DiskDTO disk = new Facade.DTO.DiskDTO
                {
                    Key = device.key,
                    ControllerKey = device.controllerKey,
                    UnitNumber = device.unitNumber,
                    Label = device.deviceInfo.label,
                };

                // Each disk must have file-based backing with a datastore reference. Any other
                // backing type makes this cast throw InvalidCastException.
                var vi20 = (Vmware.Vim20.VirtualDeviceFileBackingInfo)device.backing;
                disk.FileBackingInfo = new Facade.DTO.FileBackingInfoDTO
                {
                    FileName = vi20.fileName,
                    DatastoreVirtualizationId = vi20.datastore.Value
                };

                _disks.Add(disk);
            }

        }
        
        /// <summary>
        /// Reports the template flag stored in the save-point config, not the flag of any existing
        /// target VM.
        /// </summary>
        public override bool IsTemplate
        {
            get
            {
                return ((VMwareConfig)_virtualMachineConfig).VMConfig.template;
            }
        }

        /// <summary>
        /// Builds an "a:b" identifier for a disk on an IDE controller from the disk key alone. The
        /// controller lookup only confirms that vdiskControllerKey belongs to an IDE controller in
        /// the save-point hardware; otherwise the empty string is returned.
        /// </summary>
        public override string GetVirtualDiskScsiIdFromIde(int vdiskKey, int vdiskControllerKey)
        {
            string vdiskScsiId = "";
            var vdiskScsiController = ((VMwareConfig)_virtualMachineConfig).VMConfig.hardware.device.Where(d => d is Vmware.Vim20.VirtualIDEController
                                                                                                                && d.key == vdiskControllerKey).FirstOrDefault();
            if (vdiskScsiController != null)
            {
                // Worked example: vdiskKey 2017 gives i = 17 and the result "1:1", and key 2000
                // gives "0:0". The controller's own numbers play no part in the result.
                int i = vdiskKey - 2000;
                vdiskScsiId = string.Format("{0}:{1}", i / 16, i % 16);
            }

            return vdiskScsiId;
        }

        /// <summary>
        /// Resolves a disk's bus:unit identifier against the save-point hardware. The controller is
        /// found by key; an unknown key, or a key belonging to a non-controller device, makes the
        /// 'as' cast yield null and the result empty. IDE controllers use the key-based formula;
        /// any other controller gives busNumber:unit, so bus 1 with unit 3 gives "1:3".
        /// </summary>
        public override string GetVirtualDiskScsiID(int vdiskKey, int vdiskControllerKey, int vdiskUnitNumber)
        {
            var controller = (((VMwareConfig)_virtualMachineConfig).VMConfig.hardware.device.FirstOrDefault(d => d.key == vdiskControllerKey) as Zalvitec.Vmware.Vim20.VirtualController);
            if (controller is Zalvitec.Vmware.Vim20.VirtualIDEController)
                return GetVirtualDiskScsiIdFromIde(vdiskKey, vdiskControllerKey);
            return controller == null ? "" : string.Format("{0}:{1}", controller.busNumber, vdiskUnitNumber);
        }

        /// <summary>
        /// Returns the thinProvisioned flag of the first device with flat ver2 disk backing whose
        /// file name equals stubFileName exactly (ordinal, case-sensitive string equality). A stub
        /// matching no such disk, including disks with other backing types, yields false.
        /// </summary>
        public override bool IsThinDisk(string stubFileName)
        {
            foreach (var device in ((VMwareConfig)_virtualMachineConfig).VMConfig.hardware.device)
            {
                if (device.backing is Zalvitec.Vmware.Vim20.VirtualDiskFlatVer2BackingInfo)
                {
                    if (((Zalvitec.Vmware.Vim20.VirtualDiskFlatVer2BackingInfo)device.backing).fileName == stubFileName)
                        return ((Zalvitec.Vmware.Vim20.VirtualDiskFlatVer2BackingInfo)(device.backing)).thinProvisioned;
                }
            }

            return false;
        }

        /// <summary>
        /// Overwrite path for an existing VM without snapshots. It builds the spec that matches the
        /// restore host's API level and reconfigures ExistingVmBE, with RunTask calling
        /// OnReconfigureVm_Complete afterwards. new Version throws if the host version string
        /// cannot be parsed.
        /// </summary>
        protected override void RestoreVmNoSnapshotsOverwrite(Zalvitec.TaskFramework.IProgressable task)
        {
            // Example: host version "5.1" takes the Vim50 branch, "4.1" the Vim40 branch and
            // "3.5.0" the Vim20 branch.
            if (new Version(_targetVmSavePoint.RestoreTargetHost.Version) >= _version5)
            {
                var configSpec = GetOverwriteVmConfigSpec50From20Backup(ExistingVmBE);
                // The spec is built before RunTask is called, so any exception while building it
                // surfaces here, before a reconfigure task exists.
                RunTask(task,
                    new ReconfigureVMTask(task, ExistingVmBE.Name, _targetVmSavePoint.RestoreTargetHost.Name),
                    ExistingVmBE.Reconfigure(configSpec),
                    OnReconfigureVm_Complete);
            }
            else if (new Version(_targetVmSavePoint.RestoreTargetHost.Version) >= _version4)
            {
                var configSpec = GetOverwriteVmConfigSpec40From20Backup(ExistingVmBE);
                RunTask(task,
                    new ReconfigureVMTask(task, ExistingVmBE.Name, _targetVmSavePoint.RestoreTargetHost.Name),
                    ExistingVmBE.Reconfigure(configSpec),
                    OnReconfigureVm_Complete);
            }
            else
            {
                var configSpec = GetOverwriteVmConfigSpec(ExistingVmBE);
                RunTask(task,
                    new ReconfigureVMTask(task, ExistingVmBE.Name, _targetVmSavePoint.RestoreTargetHost.Name),
                    ExistingVmBE.Reconfigure(configSpec),
                    OnReconfigureVm_Complete);
            }
        }

        /// <summary>
        /// Continuation after the existing VM's snapshots were removed. It uses the same three-way
        /// version split as RestoreVmNoSnapshotsOverwrite.
        /// </summary>
        protected override void OnRemoveAllSnaps_Complete(object result, Zalvitec.TaskFramework.IProgressable task)
        {
            // Runs before any spec is built, so the builders, which read ExistingVmBE's
            // VMConfiguration and Disks, see whatever this call loads.
            ExistingVmBE.RetrieveFullProperties(task);
            if (new Version(_targetVmSavePoint.RestoreTargetHost.Version) >= _version5)
            {
                var configSpec = GetOverwriteVmConfigSpec50From20Backup(ExistingVmBE);
                RunTask(task,
                    new ReconfigureVMTask(task, ExistingVmBE.Name, _targetVmSavePoint.RestoreTargetHost.Name),
                    ExistingVmBE.Reconfigure(configSpec),
                    OnReconfigureVm_Complete);
            }
            else if (new Version(_targetVmSavePoint.RestoreTargetHost.Version) >= _version4)
            {
                var configSpec = GetOverwriteVmConfigSpec40From20Backup(ExistingVmBE);
                RunTask(task,
                    new ReconfigureVMTask(task, ExistingVmBE.Name, _targetVmSavePoint.RestoreTargetHost.Name),
                    ExistingVmBE.Reconfigure(configSpec),
                    OnReconfigureVm_Complete);
            }
            else
            {
                var configSpec = GetOverwriteVmConfigSpec(ExistingVmBE);
                RunTask(task,
                    new ReconfigureVMTask(task, ExistingVmBE.Name, _targetVmSavePoint.RestoreTargetHost.Name),
                    ExistingVmBE.Reconfigure(configSpec),
                    OnReconfigureVm_Complete);
            }
        }

        /// <summary>
        /// Only hosts below 3.5.0 use this Vim20-specific creation; newer hosts go through the base
        /// implementation.
        /// </summary>
        protected override void CreateNewVm(Zalvitec.TaskFramework.IProgressable task)
        {
            // Version treats missing components as lower. A host reporting "3.5" therefore
            // compares below "3.5.0" and takes this branch, while "3.5.0" itself does not.
            if (new Version(_targetHostBE.Version) < new Version("3.5.0"))
            {
                // The spec comes from the save-point config and is then changed in place. CD-ROM
                // backings are checked against the new datastores, then display name, base files,
                // disks and networks are mapped to the chosen target.
                var newSpecs = Zalvitec.ixleVan.VirtualizationService.Vmware.VMwareVirtualMachineDeviceManager.RetrieveNewVirtualMachineSpecs20(_virtualMachineConfig);
                CheckDeviceBackingInfo(newSpecs);
                
                // Maps each restore disk key to the name of its target datastore. Duplicate keys
                // make ToDictionary throw ArgumentException.
                var targetDisks = _targetVmSavePoint.RestoreDisks.ToDictionary(x=> x.Key, y => y.DiskDatastore.Name);
                
                // Ethernet cards in the new spec are keyed by lower-cased label, so two cards
                // whose labels differ only by case make ToDictionary throw.
                var networkAdaptersToKey = newSpecs.deviceChange.Where(x => x.device is Zalvitec.Vmware.Vim20.VirtualEthernetCard).ToDictionary(x => x.device.deviceInfo.label.ToLower(), y => y.device.key);
                // Turns each network mapping into device key -> network name by looking up the
                // adapter label case-insensitively. A mapping whose label matches no card in the
                // spec throws KeyNotFoundException.
                var targetNetAdapters = _targetVmSavePoint.NetworkMapping.ToDictionary(x=> networkAdaptersToKey[x.VMAdapter.Label.ToLower()], y=> y.AdapterNetwork.Name);
                
                Zalvitec.ixleVan.VirtualizationService.Vmware.VMwareVirtualMachineDeviceManager.MapDisplayName(newSpecs, _targetVmSavePoint.MachineName);
                Zalvitec.ixleVan.VirtualizationService.Vmware.VMwareVirtualMachineDeviceManager.MapBaseFiles(newSpecs, _targetVmSavePoint.PrimaryDatastore.Name);
                Zalvitec.ixleVan.VirtualizationService.Vmware.VMwareVirtualMachineDeviceManager.MapDisks(newSpecs, targetDisks);
                Zalvitec.ixleVan.VirtualizationService.Vmware.VMwareVirtualMachineDeviceManager.MapNetworks(newSpecs, targetNetAdapters, _targetHostBE.Networks);

                // Creation runs as a task against _targetHostBE with the mapped spec, and
                // OnCreateVm_Complete continues the restore when it finishes.
                RunTask(task,
                    new CreateVMTask(task, _targetVmSavePoint.MachineName, _targetVmSavePoint.RestoreTargetHost.Name),
                    Zalvitec.ixleVan.Domain.Inventory.VirtualMachineNodeBE.Create(_targetHostBE, newSpecs),
                    OnCreateVm_Complete);
            }
            else
            {
                base.CreateNewVm(task);
            }
        }

        /// <summary>
        /// Builds the save-point side of an overwrite: a spec from the save-point config with disk
        /// backings renamed to their restore disk names. When replaceWithBaseDisks is true and the
        /// save point has snapshots, the first disk's backing is then pointed at the primary
        /// datastore using snapshot layout 0.
        /// </summary>
        private Vmware.Vim20.VirtualMachineConfigSpec GetNewVmConfigSpec(bool replaceWithBaseDisks, bool isNew)
        {
            List<Vmware.Vim20.VirtualDeviceConfigSpec> extraDisks;
            Vmware.Vim20.VirtualMachineConfigSpec spec = GetVmConfigSpec(((VMwareConfig)_virtualMachineConfig).VMConfig, out extraDisks, true, isNew);
            if (replaceWithBaseDisks && HasSnapshots)
            {
                AddSnapshotDisksToVmSpec(spec, 0);
            }
            return spec;
        }

        /// <summary>
        /// Builds a Vim40 reconfigure spec that makes an existing VM on a 4.x host match a Vim20
        /// save point. configSpec, built from the existing VM through RestoreVmConfig40, serves as
        /// the lookup for the VM's current controllers and disks and as the carrier of its
        /// non-device fields. configSpec20, built from the save point, supplies the devices to
        /// restore and the CPU, memory and guest settings.
        /// </summary>
        private Vmware.Vim40.VirtualMachineConfigSpec GetOverwriteVmConfigSpec40From20Backup(Zalvitec.ixleVan.Facade.Interfaces.Inventory.IVirtualMachineNodeBE vmBE)
        {
            List<Vmware.Vim40.VirtualDeviceConfigSpec> extraDisks;
            // The existing VM's configuration must be a VMwareConfig40 here; any other type throws
            // InvalidCastException.
            var vmConfig20 = ((VMwareConfig40)vmBE.VMConfiguration);
            var vmConfigInfo = vmConfig20.VMConfig;
            var configInfo30 = new RestoreVmConfig40(vmConfig20, _nativeRestoreEngineBase);
            // renameDisks and isNew are false, so the existing VM's disk paths and file locations
            // stay as they are. extraDisks receives the existing disks for which no restore disk
            // was resolved.
            Vmware.Vim40.VirtualMachineConfigSpec configSpec = configInfo30.GetVmConfigSpec(vmConfigInfo, out extraDisks, false, false);
            var configSpec20 = GetNewVmConfigSpec(true, false);

            List<Vmware.Vim40.VirtualDeviceConfigSpec> saveDevices = new List<Vmware.Vim40.VirtualDeviceConfigSpec>();
            // Existing disks without a resolved restore disk are detached. fileOperationSpecified
            // is false, so no file operation travels with the remove and their files are not
            // deleted by this change.
            foreach (var exDev in extraDisks)
            {
                exDev.operationSpecified = true;
                exDev.operation = Vmware.Vim40.VirtualDeviceConfigSpecOperation.remove;
                exDev.fileOperationSpecified = false;
                saveDevices.Add(exDev);
            }

            // Pairs each restore disk with the existing VM's disk at the same bus:unit. Both
            // strings carry the pair in parentheses, such as "(0:1)", and the first match in each
            // is compared as text; entries without such a pair are skipped.
            foreach (var inputDisk in _targetVmSavePoint.RestoreDisks)
            {

                var diskMatch = Regex.Match(inputDisk.DiskEntry, @"\(\d*:\d*\)");
                if (diskMatch.Success)
                {
                    var inputScsi = diskMatch.Groups[0].Value;
                    foreach (var destDisk in ExistingVmBE.Disks)
                    {
                        var destScsiMatch = Regex.Match(destDisk.SCSIID, @"\(\d*:\d*\)");
                        if (destScsiMatch.Success)
                        {

                            var destScsi = destScsiMatch.Groups[0].Value;
                            if (destScsi == inputScsi)
                            {
                                // Example: "(0:1)" splits into bus "0" and unit "1". The bus
                                // selects a controller in the existing VM's spec whose label
                                // starts with "SCSI controller", and the unit selects the disk on
                                // it.
                                string[] scsiParts = destScsi.TrimStart('(').TrimEnd(')').Split(':');
                                var scsiDevice = configSpec.deviceChange.Where(d => d.device is Vmware.Vim40.VirtualController && d.device.deviceInfo.label.StartsWith("SCSI controller") && ((Vmware.Vim40.VirtualController)d.device).busNumber == int.Parse(scsiParts[0])).FirstOrDefault();
                                if (scsiDevice != null)
                                {
                                    var saveDeviceOps = configSpec.deviceChange.Where(d => d.device is Vmware.Vim40.VirtualDisk && d.device.controllerKey == scsiDevice.device.key && d.device.unitNumber == int.Parse(scsiParts[1])).FirstOrDefault();
                                    // The save-point disk is looked up with the existing
                                    // controller's key and the same unit, so it is found only when
                                    // the save point uses the same controller key for that slot.
                                    var saveDeviceConfigOps = configSpec20.deviceChange.Where(d => d.device is Vmware.Vim20.VirtualDisk && d.device.controllerKey == scsiDevice.device.key && d.device.unitNumber == int.Parse(scsiParts[1])).FirstOrDefault();
                                    if (saveDeviceOps != null && saveDeviceConfigOps != null)
                                    {
                                        var saveDeviceDiskOps = (Vmware.Vim40.VirtualDisk)saveDeviceOps.device;
                                        var saveDeviceDiskConfig = (Vmware.Vim20.VirtualDisk)saveDeviceConfigOps.device;
                                        var saveDeviceBacking = (Vmware.Vim40.VirtualDeviceFileBackingInfo)saveDeviceDiskOps.backing;
                                        //swap the disk when source and destination capacity or datastore is different
                                        if (saveDeviceDiskOps.capacityInKB != saveDeviceDiskConfig.capacityInKB || saveDeviceBacking.datastore.Value != inputDisk.DiskDatastore.VirtualizationObjectRefID)
                                        {
                                            // The existing disk is detached without a file
                                            // operation, and the save-point disk is added in its
                                            // place; its spec from GetVmConfigSpec is an add with
                                            // file operation create. The existing VM still has a
                                            // disk at that slot in configSpec, so the later loop
                                            // over save-point disks does not add it a second time.
                                            saveDeviceOps.operationSpecified = true;
                                            saveDeviceOps.operation = Vmware.Vim40.VirtualDeviceConfigSpecOperation.remove;
                                            saveDeviceOps.fileOperationSpecified = false;
                                            saveDevices.Add(saveDeviceOps);
                                            saveDevices.Add(Vmware.Vim.Vim40Helper.ConvertTo40(saveDeviceConfigOps));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Adds save-point disks at slots the existing VM lacks. If the existing VM has a
            // controller with the disk's controller key, the disk is added only when that
            // controller has no disk at the same unit. Otherwise the save point's SCSI controller
            // is added first, then the disk.
            var currentExistingDiskSpecs = configSpec20.deviceChange.Where(d => d.device is Vmware.Vim20.VirtualDisk);

            foreach (Vmware.Vim20.VirtualDeviceConfigSpec savePtSpec in currentExistingDiskSpecs)
            {
                var existingScsiDevice = configSpec.deviceChange.Where(d => d.device is Vmware.Vim40.VirtualController && d.device.key == ((Vmware.Vim20.VirtualDisk)savePtSpec.device).controllerKey).FirstOrDefault();
                if (existingScsiDevice != null)
                {
                    var existingDevice20 =
                        configSpec.deviceChange.Where(d => d.device is Vmware.Vim40.VirtualDisk && d.device.controllerKey == existingScsiDevice.device.key && d.device.unitNumber == ((Vmware.Vim20.VirtualDisk)savePtSpec.device).unitNumber).FirstOrDefault();

                    if (existingDevice20 == null)
                    {
                        saveDevices.Add(Vmware.Vim.Vim40Helper.ConvertTo40(savePtSpec));
                    }
                }
                else
                {
                    var savePointScsiDevice = configSpec20.deviceChange.Where(d => d.device is Vmware.Vim20.VirtualSCSIController && d.device.key == ((Vmware.Vim20.VirtualDisk)savePtSpec.device).controllerKey).FirstOrDefault();
                    // The key check keeps a controller shared by several save-point disks from
                    // being added more than once.
                    if (!saveDevices.Any(d => d.device.key == savePointScsiDevice.device.key))
                        saveDevices.Add(Vmware.Vim.Vim40Helper.ConvertTo40(savePointScsiDevice));
                    saveDevices.Add(Vmware.Vim.Vim40Helper.ConvertTo40(savePtSpec));
                }
            }


            // Existing non-disk devices are reconciled by key against the save point, leaving out
            // controllers, VMCI devices and LSI Logic SAS controllers. The query is lazy and is
            // enumerated again both in the loop and in each Count call further down.
            var existingDevices = vmConfigInfo.hardware.device.Where(d => !(d is Vmware.Vim40.VirtualDisk || d is Vmware.Vim40.VirtualController || d is Vmware.Vim40.VirtualMachineVMCIDevice || d is Vmware.Vim40.VirtualLsiLogicSASController));

            foreach (var localExistingDevice in existingDevices)
            {
                var existingDevice20 = configSpec20.deviceChange.Where(d => !(d.device is Vmware.Vim20.VirtualDisk || d.device is Vmware.Vim20.VirtualController) && d.device.key == localExistingDevice.key).FirstOrDefault();
                if (existingDevice20 != null)
                {
                    // A matching Ethernet card is re-sent as an edit carrying the save-point
                    // settings, unless the existing card uses a distributed virtual port backing,
                    // in which case it is left alone. Other matching devices get no change entry.
                    if (existingDevice20.device is Vmware.Vim20.VirtualEthernetCard && !(localExistingDevice.backing is Vmware.Vim40.VirtualEthernetCardDistributedVirtualPortBackingInfo))
                    {
                        existingDevice20.operationSpecified = true;
                        existingDevice20.operation = Vmware.Vim20.VirtualDeviceConfigSpecOperation.edit;
                        existingDevice20.fileOperationSpecified = false;
                        saveDevices.Add(Vmware.Vim.Vim40Helper.ConvertTo40(existingDevice20));
                    }
                }
                else
                {
                    // An existing device with no save-point counterpart of the same key is
                    // removed.
                    Vmware.Vim40.VirtualDeviceConfigSpec newdevice = new Vmware.Vim40.VirtualDeviceConfigSpec() { operation = Vmware.Vim40.VirtualDeviceConfigSpecOperation.remove, device = localExistingDevice, operationSpecified = true };
                    saveDevices.Add(newdevice);
                }
            }

            // Save-point devices other than disks and controllers whose key matches no existing
            // device are added, keeping the add operation set by GetVmConfigSpec. Count rescans
            // existingDevices for every candidate.
            var otherDevices = configSpec20.deviceChange.Where(d => !(d.device is Vmware.Vim20.VirtualDisk || d.device is Vmware.Vim20.VirtualController) && System.Linq.Enumerable.Count(existingDevices, d2 => d.device.key == d2.key) == 0);
            foreach (var addDevice in otherDevices)
            {
                saveDevices.Add(Vmware.Vim.Vim40Helper.ConvertTo40(addDevice));
            }

            // Only the VM-level CPU, memory and guest settings come from the save point; name,
            // files, version and the rest stay as built from the existing VM. Affinity sets are
            // wrapped in new Vim40 objects, and null stays null.
            configSpec.cpuAffinity = configSpec20.cpuAffinity != null ? new Vmware.Vim40.VirtualMachineAffinityInfo { affinitySet = configSpec20.cpuAffinity.affinitySet } : null;
            configSpec.cpuAllocation = Vmware.Vim.Vim40Helper.ConvertTo40(configSpec20.cpuAllocation);
            var cpuFeaturesMask40 = new List<Vmware.Vim40.VirtualMachineCpuIdInfoSpec>();
            // GetVmConfigSpec always assigns cpuFeatureMask an array, possibly empty, so this loop
            // never sees null. Each entry's register, level and vendor fields are copied into a
            // new Vim40 entry.
            foreach (Vmware.Vim20.VirtualMachineCpuIdInfoSpec cpuId in configSpec20.cpuFeatureMask)
            {
                var cpuIdInfoSpec = new Vmware.Vim40.VirtualMachineCpuIdInfoSpec()
                {
                    info = new Vmware.Vim40.HostCpuIdInfo
                    {
                        eax = cpuId.info.eax,
                        ebx = cpuId.info.ebx,
                        ecx = cpuId.info.ecx,
                        edx = cpuId.info.edx,
                        level = cpuId.info.level,
                        vendor = cpuId.info.vendor
                    }
                };
                cpuFeaturesMask40.Add(cpuIdInfoSpec);
            }
            configSpec.cpuFeatureMask = cpuFeaturesMask40.ToArray();
            configSpec.numCPUs = configSpec20.numCPUs;
            configSpec.numCPUsSpecified = configSpec20.numCPUsSpecified;
            configSpec.memoryAffinity = configSpec20.memoryAffinity != null ? new Vmware.Vim40.VirtualMachineAffinityInfo { affinitySet = configSpec20.memoryAffinity.affinitySet } : null;
            configSpec.memoryAllocation = Vmware.Vim.Vim40Helper.ConvertTo40(configSpec20.memoryAllocation);
            configSpec.memoryMB = configSpec20.memoryMB;
            configSpec.memoryMBSpecified = configSpec20.memoryMBSpecified;
            configSpec.guestId = configSpec20.guestId;
            // The device list built above replaces configSpec's own add entries entirely.
            configSpec.deviceChange = saveDevices.ToArray();

            return configSpec;
        }

        /// <summary>
        /// Vim50 counterpart of the Vim40 builder for hosts at 5.0 or above. It runs the same steps
        /// in the same order, with RestoreVmConfig50 building the existing VM's spec and
        /// Vim50Helper converting save-point entries to Vim50.
        /// </summary>
        private Vmware.Vim50.VirtualMachineConfigSpec GetOverwriteVmConfigSpec50From20Backup(Zalvitec.ixleVan.Facade.Interfaces.Inventory.IVirtualMachineNodeBE vmBE)
        {
            List<Vmware.Vim50.VirtualDeviceConfigSpec> extraDisks;
            // The existing VM's configuration must be a VMwareConfig50 here; any other type throws
            // InvalidCastException.
            var vmConfig20 = ((VMwareConfig50)vmBE.VMConfiguration);
            var vmConfigInfo = vmConfig20.VMConfig;
            
            var configInfo30 = new RestoreVmConfig50(vmConfig20, _nativeRestoreEngineBase);
            Vmware.Vim50.VirtualMachineConfigSpec configSpec = configInfo30.GetVmConfigSpec(vmConfigInfo, out extraDisks, false, false);
            var configSpec20 = GetNewVmConfigSpec(true, false);

            List<Vmware.Vim50.VirtualDeviceConfigSpec> saveDevices = new List<Vmware.Vim50.VirtualDeviceConfigSpec>();
            // Unresolved existing disks are detached without a file operation, so their files
            // stay.
            foreach (var exDev in extraDisks)
            {
                exDev.operationSpecified = true;
                exDev.operation = Vmware.Vim50.VirtualDeviceConfigSpecOperation.remove;
                exDev.fileOperationSpecified = false;
                saveDevices.Add(exDev);
            }

            // Same bus:unit pairing by the first parenthesised match on each side as in the Vim40
            // builder.
            foreach (var inputDisk in _targetVmSavePoint.RestoreDisks)
            {

                var diskMatch = Regex.Match(inputDisk.DiskEntry, @"\(\d*:\d*\)");
                if (diskMatch.Success)
                {
                    var inputScsi = diskMatch.Groups[0].Value;
                    foreach (var destDisk in ExistingVmBE.Disks)
                    {
                        var destScsiMatch = Regex.Match(destDisk.SCSIID, @"\(\d*:\d*\)");
                        if (destScsiMatch.Success)
                        {
                            var destScsi = destScsiMatch.Groups[0].Value;
                            if (destScsi == inputScsi)
                            {
                                string[] scsiParts = destScsi.TrimStart('(').TrimEnd(')').Split(':');
                                var scsiDevice = configSpec.deviceChange.Where(d => d.device is Vmware.Vim50.VirtualController && d.device.deviceInfo.label.StartsWith("SCSI controller") && ((Vmware.Vim50.VirtualController)d.device).busNumber == int.Parse(scsiParts[0])).FirstOrDefault();
                                if (scsiDevice != null)
                                {
                                    var saveDeviceOps = configSpec.deviceChange.Where(d => d.device is Vmware.Vim50.VirtualDisk && d.device.controllerKey == scsiDevice.device.key && d.device.unitNumber == int.Parse(scsiParts[1])).FirstOrDefault();
                                    var saveDeviceConfigOps = configSpec20.deviceChange.Where(d => d.device is Vmware.Vim20.VirtualDisk && d.device.controllerKey == scsiDevice.device.key && d.device.unitNumber == int.Parse(scsiParts[1])).FirstOrDefault();
                                    if (saveDeviceOps != null && saveDeviceConfigOps != null)
                                    {
                                        var saveDeviceDiskOps = (Vmware.Vim50.VirtualDisk)saveDeviceOps.device;
                                        var saveDeviceDiskConfig = (Vmware.Vim20.VirtualDisk)saveDeviceConfigOps.device;
                                        var saveDeviceBacking = (Vmware.Vim50.VirtualDeviceFileBackingInfo)saveDeviceDiskOps.backing;
                                        //swap the disk when source and destination capacity or datastore is different
                                        if (saveDeviceDiskOps.capacityInKB != saveDeviceDiskConfig.capacityInKB || saveDeviceBacking.datastore.Value != inputDisk.DiskDatastore.VirtualizationObjectRefID)
                                        {
                                            // The existing disk is removed without a file
                                            // operation, and the converted save-point
                                            // add-and-create spec takes its slot.
                                            saveDeviceOps.operationSpecified = true;
                                            saveDeviceOps.operation = Vmware.Vim50.VirtualDeviceConfigSpecOperation.remove;
                                            saveDeviceOps.fileOperationSpecified = false;
                                            saveDevices.Add(saveDeviceOps);
                                            saveDevices.Add(Vmware.Vim.Vim50Helper.ConvertTo50(saveDeviceConfigOps));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            var currentExistingDiskSpecs = configSpec20.deviceChange.Where(d => d.device is Vmware.Vim20.VirtualDisk);

            // Missing save-point disks are added. Their SCSI controller is added once per key when
            // the existing VM has no controller with that key.
            foreach (Vmware.Vim20.VirtualDeviceConfigSpec savePtSpec in currentExistingDiskSpecs)
            {
                var existingScsiDevice = configSpec.deviceChange.Where(d => d.device is Vmware.Vim50.VirtualController && d.device.key == ((Vmware.Vim20.VirtualDisk)savePtSpec.device).controllerKey).FirstOrDefault();
                if (existingScsiDevice != null)
                {
                    var existingDevice20 =
                        configSpec.deviceChange.Where(d => d.device is Vmware.Vim50.VirtualDisk && d.device.controllerKey == existingScsiDevice.device.key && d.device.unitNumber == ((Vmware.Vim20.VirtualDisk)savePtSpec.device).unitNumber).FirstOrDefault();

                    if (existingDevice20 == null)
                    {
                        saveDevices.Add(Vmware.Vim.Vim50Helper.ConvertTo50(savePtSpec));
                    }
                }
                else
                {
                    var savePointScsiDevice = configSpec20.deviceChange.Where(d => d.device is Vmware.Vim20.VirtualSCSIController && d.device.key == ((Vmware.Vim20.VirtualDisk)savePtSpec.device).controllerKey).FirstOrDefault();
                    if (!saveDevices.Any(d => d.device.key == savePointScsiDevice.device.key))
                        saveDevices.Add(Vmware.Vim.Vim50Helper.ConvertTo50(savePointScsiDevice));
                    saveDevices.Add(Vmware.Vim.Vim50Helper.ConvertTo50(savePtSpec));
                }
            }


            // Same reconciliation of other devices as in the Vim40 builder, with VMCI devices and
            // LSI Logic SAS controllers left out of it.
            var existingDevices = vmConfigInfo.hardware.device.Where(d => !(d is Vmware.Vim50.VirtualDisk || d is Vmware.Vim50.VirtualController || d is Vmware.Vim50.VirtualMachineVMCIDevice || d is Vmware.Vim50.VirtualLsiLogicSASController));

            foreach (var localExistingDevice in existingDevices)
            {
                var existingDevice20 = configSpec20.deviceChange.Where(d => !(d.device is Vmware.Vim20.VirtualDisk || d.device is Vmware.Vim20.VirtualController) && d.device.key == localExistingDevice.key).FirstOrDefault();
                if (existingDevice20 != null)
                {
                    // Ethernet cards on a distributed virtual port backing are left untouched;
                    // other matching cards are re-sent as edits.
                    if (existingDevice20.device is Vmware.Vim20.VirtualEthernetCard && !(localExistingDevice.backing is Vmware.Vim50.VirtualEthernetCardDistributedVirtualPortBackingInfo))
                    {
                        existingDevice20.operationSpecified = true;
                        existingDevice20.operation = Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpecOperation.edit;
                        existingDevice20.fileOperationSpecified = false;
                        saveDevices.Add(Vmware.Vim.Vim50Helper.ConvertTo50(existingDevice20));
                    }
                }
                else
                {
                    Vmware.Vim50.VirtualDeviceConfigSpec newdevice = new Vmware.Vim50.VirtualDeviceConfigSpec() { operation = Vmware.Vim50.VirtualDeviceConfigSpecOperation.remove, device = localExistingDevice, operationSpecified = true };
                    saveDevices.Add(newdevice);
                }
            }

            // Devices only the save point has, other than disks and controllers, are added after
            // conversion.
            var otherDevices = configSpec20.deviceChange.Where(d => !(d.device is Vmware.Vim20.VirtualDisk || d.device is Vmware.Vim20.VirtualController) && System.Linq.Enumerable.Count(existingDevices, d2 => d.device.key == d2.key) == 0);
            foreach (var addDevice in otherDevices)
            {
                saveDevices.Add(Vmware.Vim.Vim50Helper.ConvertTo50(addDevice));
            }

            // CPU, memory and guest settings come from the save point; affinity sets are rebuilt
            // as Vim50 objects, and null stays null.
            configSpec.cpuAffinity = configSpec20.cpuAffinity != null ? new Vmware.Vim50.VirtualMachineAffinityInfo { affinitySet = configSpec20.cpuAffinity.affinitySet } : null;
            configSpec.cpuAllocation = Vmware.Vim.Vim50Helper.ConvertTo50(configSpec20.cpuAllocation);
            var cpuFeaturesMask50 = new List<Vmware.Vim50.VirtualMachineCpuIdInfoSpec>();
            // cpuFeatureMask on configSpec20 is never null because GetVmConfigSpec always assigns
            // an array.
            foreach (Vmware.Vim20.VirtualMachineCpuIdInfoSpec cpuId in configSpec20.cpuFeatureMask)
            {
                var cpuIdInfoSpec = new Vmware.Vim50.VirtualMachineCpuIdInfoSpec()
                {
                    info = new Vmware.Vim50.HostCpuIdInfo
                    {
                        eax = cpuId.info.eax,
                        ebx = cpuId.info.ebx,
                        ecx = cpuId.info.ecx,
                        edx = cpuId.info.edx,
                        level = cpuId.info.level,
                        vendor = cpuId.info.vendor
                    }
                };
                cpuFeaturesMask50.Add(cpuIdInfoSpec);
            }
            configSpec.cpuFeatureMask = cpuFeaturesMask50.ToArray();
            configSpec.numCPUs = configSpec20.numCPUs;
            configSpec.numCPUsSpecified = configSpec20.numCPUsSpecified;
            configSpec.memoryAffinity = configSpec20.memoryAffinity != null ? new Vmware.Vim50.VirtualMachineAffinityInfo { affinitySet = configSpec20.memoryAffinity.affinitySet } : null;
            configSpec.memoryAllocation = Vmware.Vim.Vim50Helper.ConvertTo50(configSpec20.memoryAllocation);
            configSpec.memoryMB = configSpec20.memoryMB;
            configSpec.memoryMBSpecified = configSpec20.memoryMBSpecified;
            configSpec.guestId = configSpec20.guestId;
            // saveDevices replaces configSpec's own device entries entirely.
            configSpec.deviceChange = saveDevices.ToArray();

            return configSpec;
        }

        /// <summary>
        /// Native Vim20 overwrite spec for hosts below 4.0. It follows the Vim40 builder's steps
        /// without conversion, but records a per-disk flag in _dontWriteZeroBlocks, destroys the
        /// files of replaced disks, and treats CD-ROMs like Ethernet cards when reconciling other
        /// devices.
        /// </summary>
        private Vmware.Vim20.VirtualMachineConfigSpec GetOverwriteVmConfigSpec(Zalvitec.ixleVan.Facade.Interfaces.Inventory.IVirtualMachineNodeBE vmBE)
        {
            List<Vmware.Vim20.VirtualDeviceConfigSpec> extraDisks;
            var vmConfigInfo = ((VMwareConfig)vmBE.VMConfiguration).VMConfig;
            // Built with this class's own GetVmConfigSpec from the existing VM's VMwareConfig.
            // renameDisks and isNew are false, so existing paths are kept.
            Vmware.Vim20.VirtualMachineConfigSpec configSpec = GetVmConfigSpec(vmConfigInfo, out extraDisks, false, false);
            var configSpec20 = GetNewVmConfigSpec(true, false);

            List<Vmware.Vim20.VirtualDeviceConfigSpec> saveDevices = new List<Vmware.Vim20.VirtualDeviceConfigSpec>(); 
            // Unresolved existing disks are detached without a file operation.
            foreach (var exDev in extraDisks)
            {
                exDev.operationSpecified = true;
                exDev.operation = Vmware.Vim20.VirtualDeviceConfigSpecOperation.remove;
                exDev.fileOperationSpecified = false;
                saveDevices.Add(exDev);
            }

            foreach (var inputDisk in _targetVmSavePoint.RestoreDisks)
            {

                var diskMatch = Regex.Match(inputDisk.DiskEntry, @"\(\d*:\d*\)");
                if (diskMatch.Success)
                {
                    var inputScsi = diskMatch.Groups[0].Value;
                    foreach (var destDisk in ExistingVmBE.Disks)
                    {
                        var destScsiMatch = Regex.Match(destDisk.SCSIID, @"\(\d*:\d*\)");
                        if (destScsiMatch.Success)
                        {
                            var destScsi = destScsiMatch.Groups[0].Value;
                            if (destScsi == inputScsi)
                            {
                                string[] scsiParts = destScsi.TrimStart('(').TrimEnd(')').Split(':');
                                var scsiDevice = configSpec.deviceChange.Where(d => d.device is Vmware.Vim20.VirtualController && d.device.deviceInfo.label.StartsWith("SCSI controller") && ((Vmware.Vim20.VirtualController)d.device).busNumber == int.Parse(scsiParts[0])).FirstOrDefault();
                                if (scsiDevice != null)
                                {
                                    var saveDeviceOps = configSpec.deviceChange.Where(d => d.device is Vmware.Vim20.VirtualDisk && d.device.controllerKey == scsiDevice.device.key && d.device.unitNumber == int.Parse(scsiParts[1])).FirstOrDefault();
                                    var saveDeviceConfigOps = configSpec20.deviceChange.Where(d => d.device is Vmware.Vim20.VirtualDisk && d.device.controllerKey == scsiDevice.device.key && d.device.unitNumber == int.Parse(scsiParts[1])).FirstOrDefault();
                                    if (saveDeviceOps != null && saveDeviceConfigOps != null)
                                    {
                                        // Every paired disk is first marked false under its
                                        // existing SCSIID. The flag becomes true below only when
                                        // the disk is swapped, so a restore disk paired with an
                                        // unchanged disk keeps false.
                                        _dontWriteZeroBlocks[destDisk.SCSIID] = false;

                                        var saveDeviceDiskOps = (Vmware.Vim20.VirtualDisk)saveDeviceOps.device;
                                        var saveDeviceDiskConfig = (Vmware.Vim20.VirtualDisk)saveDeviceConfigOps.device;
                                        var saveDeviceBacking = (Vmware.Vim20.VirtualDeviceFileBackingInfo)saveDeviceDiskOps.backing;
                                        //swap the disk when source and destination capacity or datastore is different
                                        if (saveDeviceDiskOps.capacityInKB != saveDeviceDiskConfig.capacityInKB || saveDeviceBacking.datastore.Value != inputDisk.DiskDatastore.VirtualizationObjectRefID)
                                        {
                                            // The removal here carries file operation destroy, so
                                            // the existing disk's files are deleted along with the
                                            // device. The save-point spec, an add with file
                                            // operation create, is then sent as is.
                                            saveDeviceOps.operationSpecified = true;
                                            saveDeviceOps.operation = Vmware.Vim20.VirtualDeviceConfigSpecOperation.remove;
                                            saveDeviceOps.fileOperationSpecified = true;
                                            saveDeviceOps.fileOperation = Vmware.Vim20.VirtualDeviceConfigSpecFileOperation.destroy;
                                            // Swapped disks are flagged true and logged under the
                                            // same SCSIID key set just above.
                                            _dontWriteZeroBlocks[destDisk.SCSIID] = true;
                                            Logger.Get().WriteMessage("RestoreVmConfig20 Dont write zero blocks Disk: " + destDisk.ToString() );

                                            saveDevices.Add(saveDeviceOps);
                                            saveDevices.Add(saveDeviceConfigOps);
                                           
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            var currentExistingDiskSpecs = configSpec20.deviceChange.Where(d => d.device is Vmware.Vim20.VirtualDisk);

            // Same rule as the Vim40 builder: add save-point disks at empty slots, together with
            // their controller when the existing VM has none with that key.
            foreach (Vmware.Vim20.VirtualDeviceConfigSpec savePtSpec in currentExistingDiskSpecs)
            {
                var existingScsiDevice = configSpec.deviceChange.Where(d => d.device is Vmware.Vim20.VirtualController && d.device.key == ((Vmware.Vim20.VirtualDisk)savePtSpec.device).controllerKey).FirstOrDefault();
                if (existingScsiDevice != null)
                {
                    var existingDevice20 =
                        configSpec.deviceChange.Where(d => d.device is Vmware.Vim20.VirtualDisk && d.device.controllerKey == existingScsiDevice.device.key && d.device.unitNumber == ((Vmware.Vim20.VirtualDisk)savePtSpec.device).unitNumber).FirstOrDefault();

                    if (existingDevice20 == null)
                    {
                        saveDevices.Add(savePtSpec);
                    }
                }
                else
                {
                    var savePointScsiDevice = configSpec20.deviceChange.Where(d => d.device is Vmware.Vim20.VirtualSCSIController && d.device.key == ((Vmware.Vim20.VirtualDisk)savePtSpec.device).controllerKey).FirstOrDefault();
                    // Contains compares references. FirstOrDefault returns the same configSpec20
                    // element for a given key each time, so a controller shared by several disks
                    // is added once.
                    if (!saveDevices.Contains(savePointScsiDevice))
                        saveDevices.Add(savePointScsiDevice);
                    saveDevices.Add(savePtSpec);
                }
            }


            // Only disks and controllers are excluded from the existing devices reconciled here.
            var existingDevices = vmConfigInfo.hardware.device.Where(d => !(d is Vmware.Vim20.VirtualDisk || d is Vmware.Vim20.VirtualController));

            foreach (var localExistingDevice in existingDevices)
            {
                var existingDevice20 = configSpec20.deviceChange.Where(d => !(d.device is Vmware.Vim20.VirtualDisk || d.device is Vmware.Vim20.VirtualController) && d.device.key == localExistingDevice.key).FirstOrDefault();
                if (existingDevice20 != null)
                {
                    // Matching Ethernet cards and CD-ROMs are re-sent as edits carrying the
                    // save-point settings; other matching devices get no entry.
                    if (existingDevice20.device is Vmware.Vim20.VirtualEthernetCard || existingDevice20.device is Vmware.Vim20.VirtualCdrom)
                    {
                        existingDevice20.operationSpecified = true;
                        existingDevice20.operation = Vmware.Vim20.VirtualDeviceConfigSpecOperation.edit;
                        existingDevice20.fileOperationSpecified = false;
                        saveDevices.Add(existingDevice20);
                    }
                }
                else
                {
                    // An existing device whose key does not appear in the save point is removed.
                    Vmware.Vim20.VirtualDeviceConfigSpec newdevice = new Vmware.Vim20.VirtualDeviceConfigSpec() { operation = Vmware.Vim20.VirtualDeviceConfigSpecOperation.remove, device = localExistingDevice, operationSpecified = true };
                    saveDevices.Add(newdevice);
                }
            }

            // Save-point devices other than disks and controllers that the existing VM lacks are
            // added with their add operation.
            var otherDevices = configSpec20.deviceChange.Where(d => !(d.device is Vmware.Vim20.VirtualDisk || d.device is Vmware.Vim20.VirtualController) && System.Linq.Enumerable.Count(existingDevices, d2 => d.device.key == d2.key) == 0);
            foreach (var addDevice in otherDevices)
            {
                saveDevices.Add(addDevice);
            }

            // Both specs are Vim20, so the save point's CPU and memory objects are assigned by
            // reference instead of being rebuilt.
            configSpec.cpuAffinity = configSpec20.cpuAffinity;
            configSpec.cpuAllocation = configSpec20.cpuAllocation;
            configSpec.cpuFeatureMask = configSpec20.cpuFeatureMask;
            configSpec.numCPUs = configSpec20.numCPUs;
            configSpec.numCPUsSpecified = configSpec20.numCPUsSpecified;
            configSpec.memoryAffinity = configSpec20.memoryAffinity;
            configSpec.memoryAllocation = configSpec20.memoryAllocation;
            configSpec.memoryMB = configSpec20.memoryMB;
            configSpec.memoryMBSpecified = configSpec20.memoryMBSpecified;
            configSpec.guestId = configSpec20.guestId;
            configSpec.deviceChange = saveDevices.ToArray();

            return configSpec;
        }

        /// <summary>
        /// Turns a Vim20 config info into a create-style spec. Each kept device gets an add entry
        /// that points at the same device object as vmConfigInfo, so backing and label edits made
        /// here also change that config's devices. Disks with no restore disk go to
        /// extraDisksInConfig instead of the spec, surplus Ethernet cards are dropped, and CD-ROM
        /// and floppy image backings are redirected or replaced. renameDisks rewrites disk backing
        /// names, and isNew places the VM's files on the primary datastore.
        /// </summary>
        private Vmware.Vim20.VirtualMachineConfigSpec GetVmConfigSpec(Vmware.Vim20.VirtualMachineConfigInfo vmConfigInfo, out List<Vmware.Vim20.VirtualDeviceConfigSpec> extraDisksInConfig, bool renameDisks, bool isNew)
        {
            Vmware.Vim20.VirtualMachineConfigSpec spec = new Vmware.Vim20.VirtualMachineConfigSpec();
            extraDisksInConfig = new List<Vmware.Vim20.VirtualDeviceConfigSpec>();
            string machineName = _targetVmSavePoint.MachineName;

            List<Vmware.Vim20.VirtualMachineCpuIdInfoSpec> cpuFeaturesMask = new List<Vmware.Vim20.VirtualMachineCpuIdInfoSpec>();
            // A null cpuFeatureMask yields an empty array rather than null.
            if (vmConfigInfo.cpuFeatureMask != null)
            {
                foreach (Vmware.Vim20.HostCpuIdInfo cpuId in vmConfigInfo.cpuFeatureMask)
                {
                    Vmware.Vim20.VirtualMachineCpuIdInfoSpec cpuIdInfoSpec = new Vmware.Vim20.VirtualMachineCpuIdInfoSpec() { info = cpuId };
                    cpuFeaturesMask.Add(cpuIdInfoSpec);
                }
            }
            spec.cpuFeatureMask = cpuFeaturesMask.ToArray();

            // Array.Copy copies element references, so the spec shares its OptionValue objects
            // with vmConfigInfo.
            spec.extraConfig = new Vmware.Vim20.OptionValue[vmConfigInfo.extraConfig.Length];
            Array.Copy((Array)vmConfigInfo.extraConfig, (Array)spec.extraConfig, vmConfigInfo.extraConfig.Length);

            List<Vmware.Vim20.VirtualDeviceConfigSpec> newDisks = new List<Vmware.Vim20.VirtualDeviceConfigSpec>();
                {
                    // Counts the Ethernet cards already mapped: the n-th card in hardware order
                    // takes the n-th entry of NetworkMapping.
                    int networkAdatptIndex = 0;
                    foreach (var vdevice in vmConfigInfo.hardware.device)
                    {
                        bool saveDevice = true;

                        // Create new device spec
                        Vmware.Vim20.VirtualDeviceConfigSpec dcs = new Vmware.Vim20.VirtualDeviceConfigSpec { operation = Vmware.Vim20.VirtualDeviceConfigSpecOperation.add, operationSpecified = true, fileOperation = Vmware.Vim20.VirtualDeviceConfigSpecFileOperation.create, device = vdevice, fileOperationSpecified = false };

                        // Check virtual device
                        #region Virtual Device Check
                        if (vdevice is Vmware.Vim20.VirtualDisk) // Disk from config
                        {
                            // Set file operation
                            dcs.fileOperationSpecified = true;

                            // Attempt to query the disk on the restore host
                            string restoreDiskName = null;
                            // GetRestoreDisk also returns restoreDiskName, which becomes the
                            // disk's backing file name when renameDisks is set.
                            var restoreDisk = GetRestoreDisk(vmConfigInfo, vdevice as Vmware.Vim20.VirtualDisk, out restoreDiskName);

                            // Verify we have one
                            if (restoreDisk != null) // Disk on the restore host
                            {
                                // Change to persistent
                                if (dcs.device.backing is Vmware.Vim20.VirtualDiskRawDiskMappingVer1BackingInfo)
                                {
                                    // A raw disk mapping backing is replaced by a fresh flat ver2
                                    // backing in persistent mode. Only diskMode is set, so the
                                    // file name stays unset unless renameDisks fills it below.
                                    var vdiskVer2 = new Vmware.Vim20.VirtualDiskFlatVer2BackingInfo
                                    {
                                        diskMode = "persistent"
                                    };

                                    dcs.device.backing = vdiskVer2;
                                }
                                var backing = dcs.device.backing as Vmware.Vim20.VirtualDeviceFileBackingInfo;
                                if (backing != null && renameDisks)
                                {
                                    // The restore disk name is wrapped in square brackets and
                                    // written whole as the file name, so a name X becomes "[X]".
                                    string datastoreName = string.Format("[{0}]", restoreDiskName);
                                    backing.fileName = string.Copy(datastoreName);
                                }
                            }
                            else // Disk isn't on the restore host
                            {
                                // Save the disk for later use
                                extraDisksInConfig.Add(dcs);
                                // Only the add spec is diverted; the overwrite builders turn these
                                // entries into removes.
                                continue; // Bypass adding
                            }
                        }
                        else if (vdevice is Vmware.Vim20.VirtualEthernetCard)
                        {
                            // Cards beyond the number of mappings are left out of the spec.
                            if (_targetVmSavePoint.NetworkMapping.Count > networkAdatptIndex)
                            {
                                var restoreAdapter = _targetVmSavePoint.NetworkMapping[networkAdatptIndex];
                                networkAdatptIndex++;

                                // The cast requires standard network backing; a card with any
                                // other backing throws InvalidCastException here.
                                var backing = (Vmware.Vim20.VirtualEthernetCardNetworkBackingInfo)vdevice.backing;
                                backing.deviceName = restoreAdapter.AdapterNetwork.Name;
                                // The card's label is replaced by the mapped adapter's label as
                                // well as its network name.
                                vdevice.deviceInfo.label = restoreAdapter.VMAdapter.Label;
                            }
                            else
                            {
                                saveDevice = false;
                            }
                        }
                        else if (vdevice is Vmware.Vim20.VirtualCdrom)
                        {
                                // Only ISO-backed drives are changed; drives with other backings
                                // keep them.
                                var cd = (Vmware.Vim20.VirtualCdrom)vdevice;
                                var isoBacking = cd.backing as Vmware.Vim20.VirtualCdromIsoBackingInfo;
                                if (isoBacking != null)
                                {
                                    var query = new Vmware.Vim20.IsoImageFileQuery();
                                    string filename;
                                    // NewDatastoreContainDeviceBacking runs the ISO image query
                                    // for the current file name and, when it finds the image,
                                    // returns the path to use instead.
                                    var found = NewDatastoreContainDeviceBacking(query, isoBacking.fileName, out filename);

                                    if (found)
                                    {
                                        isoBacking.fileName = filename;
                                    }
                                    else
                                    {
                                        // When the image is not found, the drive gets an empty
                                        // remote passthrough backing and is set disconnected and
                                        // not to connect at power on, with guest control allowed.
                                        var remoteBacking = new Vmware.Vim20.VirtualCdromRemotePassthroughBackingInfo
                                        {
                                            deviceName = string.Empty,
                                            exclusive = false
                                        };

                                        cd.backing = remoteBacking;
                                        cd.connectable.startConnected = false;
                                        cd.connectable.allowGuestControl = true;
                                        cd.connectable.connected = false;

                                    }
                                }
                        }
                        else if (vdevice is Vmware.Vim20.VirtualFloppy)
                        {
                            // Floppies follow the same rule as CD-ROMs, using a floppy image query
                            // and an empty remote device backing when the image is not found.
                            var floppy = (Vmware.Vim20.VirtualFloppy)vdevice;
                            var imageBacking = floppy.backing as Vmware.Vim20.VirtualFloppyImageBackingInfo;
                            if (imageBacking != null)
                            {
                                var query = new Vmware.Vim20.FloppyImageFileQuery();
                                string filename;
                                var found = NewDatastoreContainDeviceBacking(query, imageBacking.fileName, out filename);
                                if (found)
                                {
                                    imageBacking.fileName = filename;
                                }
                                else
                                {
                                    var remoteBacking = new Vmware.Vim20.VirtualFloppyRemoteDeviceBackingInfo
                                    {
                                        deviceName = string.Empty
                                    };

                                    floppy.backing = remoteBacking;
                                    floppy.connectable.startConnected = false;
                                    floppy.connectable.allowGuestControl = true;
                                    floppy.connectable.connected = false;

                                }
                            }
                        }
                        #endregion

                        // Save new device spec
                        if (saveDevice)
                            newDisks.Add(dcs);
                    }
                }
            

            // Only devices kept above end up in deviceChange; disks diverted to extraDisksInConfig
            // do not.
            spec.deviceChange = newDisks.ToArray();

            // VM-level settings are copied from vmConfigInfo by reference. Memory and CPU count
            // come from its hardware section and are flagged as specified, and the name always
            // becomes the target machine name.
            spec.annotation = vmConfigInfo.annotation;
            spec.changeVersion = vmConfigInfo.changeVersion;
            spec.consolePreferences = vmConfigInfo.consolePreferences;
            spec.cpuAffinity = vmConfigInfo.cpuAffinity;
            spec.cpuAllocation = vmConfigInfo.cpuAllocation;
            // spec.files is the same object as vmConfigInfo.files, so the isNew edits below also
            // change the config info's files.
            spec.files = vmConfigInfo.files;
            spec.flags = vmConfigInfo.flags;
            spec.guestId = vmConfigInfo.guestId;
            spec.memoryAffinity = vmConfigInfo.memoryAffinity;
            spec.memoryAllocation = vmConfigInfo.memoryAllocation;
            spec.memoryMB = vmConfigInfo.hardware.memoryMB;
            spec.memoryMBSpecified = true;
            spec.name = machineName;
            spec.networkShaper = vmConfigInfo.networkShaper;
            spec.numCPUs = vmConfigInfo.hardware.numCPU;
            spec.numCPUsSpecified = true;
            spec.powerOpInfo = vmConfigInfo.defaultPowerOps;
            spec.tools = vmConfigInfo.tools;
            spec.version = vmConfigInfo.version;
            if (isNew)
            {
                // For a new VM the datastore name is looked up on the host by the primary
                // datastore's reference ID.
                var datastore = GetHostDatastoreName(_targetVmSavePoint.PrimaryDatastore.VirtualizationObjectRefID);
                var datastorename = string.Format("[{0}]", datastore);
                // Example: datastore ds1 and machine vm01 give vmPathName "[ds1] vm01/vm01.vmx"
                // and "[ds1] vm01" for the snapshot, suspend and log directories.
                spec.files.vmPathName = string.Format("{0} {1}/{1}{2}", datastorename, machineName, ".vmx");
                spec.files.snapshotDirectory = string.Format("{0} {1}", datastorename, machineName);
                spec.files.suspendDirectory = string.Format("{0} {1}", datastorename, machineName);
                spec.files.logDirectory = string.Format("{0} {1}", datastorename, machineName);

            }
            return spec;
        }

        /// <summary>
        /// Takes the first disk entry in spec.deviceChange. If snapshot layout snapShotIndex lists
        /// any file ending in "vmdk", it sets that disk's file-backed name to the bracketed primary
        /// datastore name. Other disks are untouched, and the loop writes the same value once per
        /// matching file.
        /// </summary>
        private void AddSnapshotDisksToVmSpec(Vmware.Vim20.VirtualMachineConfigSpec spec, int snapShotIndex)
        {
            Vmware.Vim20.VirtualDeviceConfigSpec entry = spec.deviceChange
                 .Where(devspec => devspec.device is Vmware.Vim20.VirtualDisk)
                 .FirstOrDefault();

            if (entry != null)
            {
                string[] files = _virtualMachineConfig.SnapshotLayouts[snapShotIndex].SnapshotFiles;

                List<string> disks = files.Where(file => file.EndsWith("vmdk")).ToList();

                for (int i = 0; i < disks.Count(); i++)
                {
                    Vmware.Vim20.VirtualDeviceFileBackingInfo backingInfo = entry.device.backing as Vmware.Vim20.VirtualDeviceFileBackingInfo;
                    if (backingInfo != null)
                    {
                        backingInfo.fileName = string.Format("[{0}]", _targetVmSavePoint.PrimaryDatastore.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Re-points each ISO-backed CD-ROM in a create spec to an image found on the new
        /// datastore. When no image is found, it switches the drive to a disconnected, empty
        /// passthrough backing. Other devices, floppies included, are left as they are.
        /// </summary>
        protected void CheckDeviceBackingInfo(Vmware.Vim20.VirtualMachineConfigSpec newSpecs)
        {
            foreach (Vmware.Vim20.VirtualDeviceConfigSpec dcs in newSpecs.deviceChange)
            {
                if (dcs.device is Vmware.Vim20.VirtualCdrom)
                {
                    var cd = (Vmware.Vim20.VirtualCdrom)dcs.device;
                    var isoBacking = cd.backing as Vmware.Vim20.VirtualCdromIsoBackingInfo;
                    if (isoBacking != null)
                    {
                        var query = new Vmware.Vim20.IsoImageFileQuery();
                        string filename;
                        var found = NewDatastoreContainDeviceBacking(query, isoBacking.fileName, out filename);
                        if (found)
                        {
                            isoBacking.fileName = filename;
                        }
                        else
                        {
                            var remoteBacking = new Vmware.Vim20.VirtualCdromRemotePassthroughBackingInfo
                            {
                                deviceName = string.Empty,
                                exclusive = false
                            };

                            cd.backing = remoteBacking;
                            cd.connectable.startConnected = false;
                            cd.connectable.allowGuestControl = true;
                            cd.connectable.connected = false;

                        }
                    }
                }
            }
        }
    }
}
