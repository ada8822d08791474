/*
 * Turns a saved VMware virtual machine configuration into specs for restoring it, either as a new
 * machine or by overwriting an existing one. The constructor records each virtual disk of the
 * saved configuration as a DiskDTO in _disks. GetVmConfigSpec converts a configuration into a spec
 * that adds every device, and it remaps disks, network cards and CD-ROM or floppy images to the
 * restore target. For an overwrite, GetOverwriteVmConfigSpec25From25Backup builds specs for both
 * the existing machine and the saved one and compares them into remove, add and edit changes. It
 * also fills _dontWriteZeroBlocks for each disk it replaces, and the two protected overrides then
 * run a reconfigure task with the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Locks;
using Zalvitec.ixleVan.Localization;
using Zalvitec.ixleVan.VirtualizationService.Vmware;
using Zalvitec.Vmware.Vim;
using Zalvitec.Vmware.Vim25;
using Zalvitec.ixleVan.Exceptions;
using Zalvitec.Cryptography;
using Zalvitec.Common.ErrorHandler;
using FloppyImageFileQuery = Zalvitec.Vmware.Vim20.FloppyImageFileQuery;
using IsoImageFileQuery = Zalvitec.Vmware.Vim20.IsoImageFileQuery;


namespace Zalvitec.ixleVan.Domain.Engine
{
  internal class RestoreVmConfig25 : RestoreVmConfigBase
  {
    #region Constructor
    /// <summary>
    /// Casts the configuration to VMwareConfig25, so any other implementation throws
    /// InvalidCastException. Each VirtualDisk device then becomes a DiskDTO appended to _disks in
    /// device order, keeping its key, controller key, unit number, label, file name and datastore
    /// id.
    /// </summary>
    public RestoreVmConfig25(IVirtualMachineConfig savepointVmConfig25, NativeRestoreEngineBase nativeRestoreEngineBase)
      : base(nativeRestoreEngineBase)
    {
      _virtualMachineConfig = savepointVmConfig25;
      IEnumerable<VirtualDevice> disks = ((VMwareConfig25)_virtualMachineConfig).VMConfig.hardware.device.Where(d => d is VirtualDisk);

      foreach (VirtualDevice disk in disks)
      {
        DiskDTO diskDTO = new DiskDTO();
        diskDTO.Key = disk.key;
        diskDTO.ControllerKey = disk.controllerKey;
        diskDTO.UnitNumber = disk.unitNumber;
        diskDTO.Label = disk.deviceInfo.label;

        // Every disk backing must derive from VirtualDeviceFileBackingInfo, or this cast throws
        // InvalidCastException and construction fails.
        VirtualDeviceFileBackingInfo backing = (VirtualDeviceFileBackingInfo)disk.backing;
        diskDTO.FileBackingInfo = new FileBackingInfoDTO();
        diskDTO.FileBackingInfo.FileName = backing.fileName;
        diskDTO.FileBackingInfo.DatastoreVirtualizationId = backing.datastore.Value;

        _disks.Add(diskDTO);
      }
    }
    #endregion

    #region public members
    /// <summary>
    /// Every device becomes an add change with fileOperation create, but only disk changes mark the
    /// file operation as specified. Disk changes that have no matching RestoreDisk go to
    /// extraDisksInConfig and stay out of deviceChange. renameDisks reduces disk file names to a
    /// bare datastore reference, and isNew places all machine files under one folder.
    /// </summary>
    public VirtualMachineConfigSpec GetVmConfigSpec(VirtualMachineConfigInfo vmConfigInfo, out List<VirtualDeviceConfigSpec> extraDisksInConfig, bool renameDisks, bool isNew)
    {
      VirtualMachineConfigSpec spec = new VirtualMachineConfigSpec();
      extraDisksInConfig = new List<VirtualDeviceConfigSpec>();

      // Requires _targetVmSavePoint to be a RestoreSavePointBaseDTO. Its MachineName becomes both
      // the spec name and, for new machines, the folder and .vmx name.
      string vmName = ((RestoreSavePointBaseDTO)_targetVmSavePoint).MachineName;

      // File flag --This is Setting the flags we save in VMConfigInfo into the VM Spec.  Since VMConfigFlagInfo isn't a fully qualified class we can't just assign the value.  We do this to make sure the new VMs come back as they previously were.
      List<VirtualMachineCpuIdInfoSpec> vmspec = new List<VirtualMachineCpuIdInfoSpec>();
      // When the source has no CPU feature mask, the spec gets an empty array rather than null.
      if (vmConfigInfo.cpuFeatureMask != null)
      {
        foreach (HostCpuIdInfo cpufeaturestoadd in vmConfigInfo.cpuFeatureMask)
        {
          VirtualMachineCpuIdInfoSpec cpuidspec = new VirtualMachineCpuIdInfoSpec();
          cpuidspec.info = cpufeaturestoadd;
          vmspec.Add(cpuidspec);
        }
      }
      spec.cpuFeatureMask = vmspec.ToArray();

      // Array.Copy copies references only, so the spec's array is new but it shares the same
      // OptionValue objects as the source.
      spec.extraConfig = new OptionValue[vmConfigInfo.extraConfig.Length];
      Array.Copy(vmConfigInfo.extraConfig, spec.extraConfig, vmConfigInfo.extraConfig.Length);

      // Building device change.
      List<VirtualDeviceConfigSpec> newDeviceChanges = new List<VirtualDeviceConfigSpec>();
      // Network cards are paired with NetworkMapping entries by position. For example, three cards
      // and two mappings give the first card mapping 0 and the second mapping 1, and the third
      // card is dropped from the spec.
      int networkIndex = 0;
      foreach (VirtualDevice d in vmConfigInfo.hardware.device)
      {
        bool useDevice = true;
        // The change holds the source device object itself, so every backing or label edit below
        // also changes vmConfigInfo's device.
        VirtualDeviceConfigSpec newChange = new VirtualDeviceConfigSpec()
                                            {
                                              operation = VirtualDeviceConfigSpecOperation.add,
                                              operationSpecified = true,
                                              fileOperation = VirtualDeviceConfigSpecFileOperation.create,
                                              device = d,
                                              fileOperationSpecified = false
                                            };

        if (d is VirtualDisk)
        {
          newChange.fileOperationSpecified = true;

          string datastoreName;
          // A null RestoreDisk means this disk is not part of the restore. Its add change goes
          // only to extraDisksInConfig, and the continue skips the normal add below.
          RestoreDisk restoreDisk = GetRestoreDisk(vmConfigInfo, d as VirtualDisk, out datastoreName);
          if (restoreDisk == null)
          {
            extraDisksInConfig.Add(newChange);
            continue;
          }

          // A raw disk mapping is replaced by a persistent flat backing, which starts without a
          // file name. When renameDisks is true, the next step gives it one.
          if (newChange.device.backing is VirtualDiskRawDiskMappingVer1BackingInfo)
          {
            VirtualDiskFlatVer2BackingInfo flatBacking = new VirtualDiskFlatVer2BackingInfo();
            flatBacking.diskMode = "persistent";
            newChange.device.backing = flatBacking;
          }

          VirtualDeviceFileBackingInfo fileBacking = newChange.device.backing as VirtualDeviceFileBackingInfo;
          if (fileBacking != null && renameDisks)
          {
            // Only the datastore in brackets is kept, with no folder or file. For example,
            // datastore "ds1" gives "[ds1]".
            string diskFileName = string.Format("[{0}]", datastoreName);
            fileBacking.fileName = string.Copy(diskFileName);
          }
        }
        else if (d is VirtualEthernetCard)
        {
          if (_targetVmSavePoint.NetworkMapping.Count > networkIndex)
          {
            RestoreAdapter adapter = _targetVmSavePoint.NetworkMapping[networkIndex++];
            // Assumes every Ethernet card in the source uses a network backing. The card takes the
            // mapped network's name and the mapped adapter's label.
            VirtualEthernetCardNetworkBackingInfo networkBacking = (VirtualEthernetCardNetworkBackingInfo)d.backing;
            networkBacking.deviceName = adapter.AdapterNetwork.Name;
            d.deviceInfo.label = adapter.VMAdapter.Label;
          }
          else
          {
            useDevice = false;
          }
        }
        else if (d is VirtualCdrom)
        {
          VirtualCdrom cdrom = (VirtualCdrom)d;
          VirtualCdromIsoBackingInfo isoBacking = cdrom.backing as VirtualCdromIsoBackingInfo;
          // Only ISO-backed drives are remapped. Drives with other backings are added unchanged.
          if (isoBacking != null)
          {
            IsoImageFileQuery isoQuery = new IsoImageFileQuery();
            string newIsoFileName;
            // When the image is found, the file name it reports replaces the old path.
            bool isoFound = NewDatastoreContainDeviceBacking(isoQuery, isoBacking.fileName, out newIsoFileName);
            if (isoFound)
            {
              isoBacking.fileName = newIsoFileName;
            }
            else
            {
              // Image is not reachable from the new datastore, leave the drive disconnected.
              VirtualCdromRemotePassthroughBackingInfo passthroughBacking = new VirtualCdromRemotePassthroughBackingInfo();
              // An empty device name with all connection flags cleared adds the drive without
              // media. The guest may still connect it later.
              passthroughBacking.deviceName = string.Empty;
              passthroughBacking.exclusive = false;
              cdrom.backing = passthroughBacking;
              cdrom.connectable.startConnected = false;
              cdrom.connectable.allowGuestControl = true;
              cdrom.connectable.connected = false;
            }
          }
        }
        else if (d is VirtualFloppy)
        {
          VirtualFloppy floppy = (VirtualFloppy)d;
          VirtualFloppyImageBackingInfo imageBacking = floppy.backing as VirtualFloppyImageBackingInfo;
          // Only image-backed floppy drives are remapped, and they follow the same rule as the
          // CD-ROM case above.
          if (imageBacking != null)
          {
            FloppyImageFileQuery floppyQuery = new FloppyImageFileQuery();
            string newImageFileName;
            bool imageFound = NewDatastoreContainDeviceBacking(floppyQuery, imageBacking.fileName, out newImageFileName);
            if (imageFound)
            {
              imageBacking.fileName = newImageFileName;
            }
            else
            {
              // Image is not reachable from the new datastore, leave the drive disconnected.
              VirtualFloppyRemoteDeviceBackingInfo remoteBacking = new VirtualFloppyRemoteDeviceBackingInfo();
              // A remote device backing with an empty name, together with the cleared connection
              // flags, leaves the floppy drive present but disconnected.
              remoteBacking.deviceName = string.Empty;
              floppy.backing = remoteBacking;
              floppy.connectable.startConnected = false;
              floppy.connectable.allowGuestControl = true;
              floppy.connectable.connected = false;
            }
          }
        }

        // Only network cards beyond the mapped count have useDevice set to false. Every other
        // device that reaches this point is added.
        if (useDevice)
        {
          newDeviceChanges.Add(newChange);
        }
      }

      spec.deviceChange = newDeviceChanges.ToArray();

      // Annotation
      spec.annotation = vmConfigInfo.annotation;
      // The remaining settings are copied by reference. In particular, spec.files is the same
      // object as vmConfigInfo.files, so the isNew path rewrite below also changes the source
      // configuration.
      spec.changeVersion = vmConfigInfo.changeVersion;
      spec.consolePreferences = vmConfigInfo.consolePreferences;
      spec.cpuAffinity = vmConfigInfo.cpuAffinity;
      spec.cpuAllocation = vmConfigInfo.cpuAllocation;
      spec.files = vmConfigInfo.files;
      spec.flags = vmConfigInfo.flags;
      spec.guestId = vmConfigInfo.guestId;
      spec.memoryAffinity = vmConfigInfo.memoryAffinity;
      spec.memoryAllocation = vmConfigInfo.memoryAllocation;
      spec.memoryMB = vmConfigInfo.hardware.memoryMB;
      spec.memoryMBSpecified = true;
      spec.name = vmName;
      spec.networkShaper = vmConfigInfo.networkShaper;
      spec.numCPUs = vmConfigInfo.hardware.numCPU;
      spec.numCPUsSpecified = true;
      spec.powerOpInfo = vmConfigInfo.defaultPowerOps;
      spec.tools = vmConfigInfo.tools;
      spec.version = vmConfigInfo.version;


      // For example, host datastore "ds1" and machine "web" give vmPathName "[ds1] web/web.vmx"
      // and "[ds1] web" for the snapshot, suspend and log directories.
      if(isNew)
      {
        // Set path for all files under the same datastore for creating a new virtual machine.
        string hostDatastoreName = GetHostDatastoreName(_targetVmSavePoint.PrimaryDatastore.VirtualizationObjectRefID);
        string datastoreName = string.Format("[{0}]", hostDatastoreName);
        string dstDir = string.Format("{0} {1}", datastoreName, vmName);
        spec.files.vmPathName = string.Format("{0}/{1}{2}", dstDir, vmName, ".vmx");
        spec.files.snapshotDirectory = dstDir;
        spec.files.suspendDirectory = dstDir;
        spec.files.logDirectory = dstDir;
      }

      return spec;
    }

    public override bool IsTemplate
    {
      // Reads the template flag of the saved configuration.
      get { return ((VMwareConfig25)_virtualMachineConfig).VMConfig.template; }
    }

    /// <summary>
    /// Returns "" unless vdiskControllerKey names an IDE controller. Otherwise it subtracts 2000
    /// from the disk key and splits the result into a bus and a unit in base 16. For example, key
    /// 2001 gives "0:1" and key 2017 gives "1:1".
    /// </summary>
    public override string GetVirtualDiskScsiIdFromIde(int vdiskKey, int vdiskControllerKey)
    {
      string scsiId = "";

      var vdiskController = ((VMwareConfig25)_virtualMachineConfig).VMConfig.hardware.device.Where(d => d is VirtualIDEController && d.key == vdiskControllerKey).FirstOrDefault();
      if (vdiskController != null)
      {
        int unitNumber = (vdiskKey - 2000);
        scsiId = string.Format("{0}:{1}", unitNumber / 16, unitNumber % 16);
      }

      return scsiId;
    }

    public override string GetVirtualDiskScsiID(int vdiskKey, int vdiskControllerKey, int vdiskUnitNumber)
    {
      // The as cast yields null when no device has that key or when the device is not a
      // controller. Either case returns "".
      var controller = (((VMwareConfig25)_virtualMachineConfig).VMConfig.hardware.device.FirstOrDefault(d => d.key == vdiskControllerKey) as Zalvitec.Vmware.Vim25.VirtualController);
      if (controller is Zalvitec.Vmware.Vim25.VirtualIDEController)
        return GetVirtualDiskScsiIdFromIde(vdiskKey, vdiskControllerKey);
      // A non-IDE controller gives its bus number followed by the disk's unit number. For example,
      // bus 1 and unit 3 give "1:3".
      return controller == null ? "" : string.Format("{0}:{1}", controller.busNumber, vdiskUnitNumber);
    }

    /// <summary>
    /// Returns the thin-provisioning flag of the first flat version-2 disk whose file name exactly
    /// equals stubFileName. If no disk matches, it returns false.
    /// </summary>
    public override bool IsThinDisk(string stubFileName)
    {
      foreach (VirtualDevice vdevice in ((VMwareConfig25)_virtualMachineConfig).VMConfig.hardware.device)
      {
        if (vdevice.backing is VirtualDiskFlatVer2BackingInfo && ((VirtualDiskFlatVer2BackingInfo)vdevice.backing).fileName == stubFileName)
        {
          return ((VirtualDiskFlatVer2BackingInfo)vdevice.backing).thinProvisioned;
        }
      }

      return false;
    }
    #endregion

    #region protected members
    /// <summary>
    /// Without snapshots, the existing machine is reconfigured in place with the overwrite spec,
    /// and OnReconfigureVm_Complete runs when the task completes.
    /// </summary>
    protected override void RestoreVmNoSnapshotsOverwrite(Zalvitec.TaskFramework.IProgressable task)
    {
      VirtualMachineConfigSpec reconfigSpec = GetOverwriteVmConfigSpec25From25Backup(ExistingVmBE);
      RunTask(task, new ReconfigureVMTask(task, ExistingVmBE.Name, _targetVmSavePoint.RestoreTargetHost.Name),
              ExistingVmBE.Reconfigure(reconfigSpec),
              OnReconfigureVm_Complete);
    }

    protected override void OnRemoveAllSnaps_Complete(object result, Zalvitec.TaskFramework.IProgressable task)
    {
      // Properties are reloaded first so that the overwrite spec compares the saved disks with the
      // machine's state after its snapshots were removed.
      ExistingVmBE.RetrieveFullProperties(task);
      VirtualMachineConfigSpec reconfigSpec = GetOverwriteVmConfigSpec25From25Backup(ExistingVmBE);
      RunTask(task, new ReconfigureVMTask(task, ExistingVmBE.Name, _targetVmSavePoint.RestoreTargetHost.Name),
              ExistingVmBE.Reconfigure(reconfigSpec),
              OnReconfigureVm_Complete);
    }
    #endregion

    #region private members
    /// <summary>
    /// Compares the existing machine's spec with the saved one and collects the needed changes into
    /// restoreSpec in this order: unrestored disks, replaced disks, new disks and controllers,
    /// other devices, then added devices. The resulting spec keeps the existing machine's name and
    /// files but takes CPU, memory and guest id from the saved configuration.
    /// </summary>
    private VirtualMachineConfigSpec GetOverwriteVmConfigSpec25From25Backup(IVirtualMachineNodeBE vmBE)
    {
      VirtualMachineConfigInfo existingVmConfigInfo = ((VMwareConfig25)vmBE.VMConfiguration).VMConfig;

      List<VirtualDeviceConfigSpec> extraDisksInConfig;
      // renameDisks and isNew are both false here, so the existing machine keeps its disk file
      // names and file locations.
      VirtualMachineConfigSpec existingSpec = GetVmConfigSpec(existingVmConfigInfo, out extraDisksInConfig, false, false);

      // The saved spec uses bare datastore disk names, and its first disk is also redirected when
      // snapshots exist.
      VirtualMachineConfigSpec savePointSpec = GetNewVmConfigSpec(true, false);

      List<VirtualDeviceConfigSpec> restoreSpec = new List<VirtualDeviceConfigSpec>();
      // Existing disks with no RestoreDisk are removed from the machine with the file operation
      // left unspecified.
      foreach (VirtualDeviceConfigSpec vds in extraDisksInConfig)
      {
        vds.operationSpecified = true;
        vds.operation = VirtualDeviceConfigSpecOperation.remove;
        vds.fileOperationSpecified = false;

        restoreSpec.Add(vds);
      }

      foreach (RestoreDisk disk in _targetVmSavePoint.RestoreDisks)
      {
        // Pulls a "(bus:unit)" token such as "(0:1)" out of the disk entry. Entries without such a
        // token are skipped.
        Match diskParts = Regex.Match(disk.DiskEntry, @"\(\d*:\d*\)");
        if (diskParts.Success)
        {
          string diskSCSI = diskParts.Groups[0].Value;
          foreach (VirtualMachineDisk vm in this.ExistingVmBE.Disks)
          {
            Match parts = Regex.Match(vm.SCSIID, @"\(\d*:\d*\)");
            if (parts.Success)
            {
              string scsi = parts.Groups[0].Value;

              if (scsi == diskSCSI)
              {
                // For example, "(0:1)" splits into bus "0" and unit "1". The bus selects the
                // existing SCSI controller, and the unit selects the disk in both specs.
                string[] key = scsi.TrimStart(new[] { '(' }).TrimEnd(new[] { ')' }).Split(new[] { ':' });
                VirtualDeviceConfigSpec scsiDevice = existingSpec.deviceChange.Where(d => d.device is VirtualSCSIController && ((VirtualSCSIController)d.device).busNumber == Int32.Parse(key[0])).FirstOrDefault();
                if (scsiDevice != null)
                {
                  VirtualDeviceConfigSpec existingDiskDeviceChange = existingSpec.deviceChange.Where(d => d.device is VirtualDisk && d.device.controllerKey == scsiDevice.device.key && d.device.unitNumber == Int32.Parse(key[1])).FirstOrDefault();
                  // The saved disk is looked up under the existing controller's key, so it is
                  // found only when both configurations use the same controller key.
                  VirtualDeviceConfigSpec newDiskDeviceChange = savePointSpec.deviceChange.Where(d => d.device is VirtualDisk && d.device.controllerKey == scsiDevice.device.key && d.device.unitNumber == Int32.Parse(key[1])).FirstOrDefault();

                  if (existingDiskDeviceChange != null && newDiskDeviceChange != null)
                  {
                    // Defaults to false for every disk matched in both specs. It becomes true only
                    // when the disk is replaced below.
                    _dontWriteZeroBlocks[vm.SCSIID] = false;

                    VirtualDisk existingVirtualDisk = (VirtualDisk)existingDiskDeviceChange.device;
                    VirtualDisk savePointVirtualDisk = (VirtualDisk)newDiskDeviceChange.device;
                    VirtualDeviceFileBackingInfo backingInfo = (VirtualDeviceFileBackingInfo)existingVirtualDisk.backing;

                    // A change in size or datastore replaces the disk: the existing disk is
                    // removed and the saved disk is added in its place. For example, 20971520 KB
                    // on disk versus 41943040 KB saved triggers a replacement, and the flag for
                    // that SCSIID is set to true.
                    if (existingVirtualDisk.capacityInKB != savePointVirtualDisk.capacityInKB
                        || backingInfo.datastore.Value != disk.DiskDatastore.VirtualizationObjectRefID)
                    {
                      existingDiskDeviceChange.operationSpecified = true;
                      existingDiskDeviceChange.operation = VirtualDeviceConfigSpecOperation.remove;
                      existingDiskDeviceChange.fileOperationSpecified = false;
                      existingDiskDeviceChange.fileOperation = VirtualDeviceConfigSpecFileOperation.destroy;
                     
                      _dontWriteZeroBlocks[vm.SCSIID] = true;
                      Logger.Get().WriteMessage("RestoreVmConfig25 Dont write zero blocks Disk: " + vm.ToString());

                      restoreSpec.Add(existingDiskDeviceChange);
                      restoreSpec.Add(newDiskDeviceChange);
                    }
                  }
                }
              }
            }

          }
        }
      }

      // A saved disk whose controller exists but has no disk at that unit is added. A saved disk
      // whose controller is missing is added together with that controller, and the controller is
      // added only once.
      IEnumerable<VirtualDeviceConfigSpec> savepointDisks = savePointSpec.deviceChange.Where(d => d.device is VirtualDisk);
      foreach (VirtualDeviceConfigSpec sds in savepointDisks)
      {
        VirtualDisk savepointDisk = (VirtualDisk)sds.device;

        //if the disk is already in the existing device change the scsi controller was removed and can't be ignored
        VirtualDeviceConfigSpec savePointScsiDevice = savePointSpec.deviceChange.Where(d => d.device is VirtualSCSIController && d.device.key == savepointDisk.controllerKey).FirstOrDefault();
        VirtualDeviceConfigSpec existingScsiDevice = existingSpec.deviceChange.Where(d => d.device is VirtualSCSIController && d.device.key == savepointDisk.controllerKey).FirstOrDefault();
        if (existingScsiDevice != null)
        {
          VirtualDeviceConfigSpec existingDiskDeviceChange = existingSpec.deviceChange.Where(d => d.device is VirtualDisk && d.device.controllerKey == existingScsiDevice.device.key && d.device.unitNumber == savepointDisk.unitNumber).FirstOrDefault();
          if (existingDiskDeviceChange == null)
          {
            //disk grater then the number of disks in the vm
            restoreSpec.Add(sds);
          }
        }
        else
        {
          if (savePointScsiDevice != null && !restoreSpec.Contains(savePointScsiDevice))
          {
            restoreSpec.Add(savePointScsiDevice);
          }
          restoreSpec.Add(sds);
        }
      }

      // Other devices, excluding disks and controllers, are matched by key. Matched network cards
      // and CD-ROMs are edited to the saved settings, and other matched devices are left
      // unchanged. Devices that exist only on the machine are removed.
      IEnumerable<VirtualDevice> existingDevices = existingVmConfigInfo.hardware.device.Where(d => !(d is VirtualDisk) && !(d is VirtualController));
      foreach (VirtualDevice existingDevice in existingDevices)
      {
        //devices on exisitng vm but not ion save point
        VirtualDeviceConfigSpec savepointDevice = savePointSpec.deviceChange.Where(d => !(d.device is VirtualDisk) && !(d.device is VirtualController) && d.device.key == existingDevice.key).FirstOrDefault();
        if (savepointDevice != null)
        {
          if (savepointDevice.device is VirtualEthernetCard || savepointDevice.device is VirtualCdrom)
          {
            savepointDevice.operationSpecified = true;
            savepointDevice.operation = VirtualDeviceConfigSpecOperation.edit;
            savepointDevice.fileOperationSpecified = false;

            restoreSpec.Add(savepointDevice);
          }
        }
        else
        {
          VirtualDeviceConfigSpec deviceSpec = new VirtualDeviceConfigSpec();
          deviceSpec.operation = VirtualDeviceConfigSpecOperation.remove;
          deviceSpec.device = existingDevice;
          deviceSpec.operationSpecified = true;

          restoreSpec.Add(deviceSpec);
        }
      }

      // Saved devices, excluding disks and controllers, whose key is absent from the existing
      // machine are added.
      IEnumerable<VirtualDeviceConfigSpec> addDevices = savePointSpec.deviceChange.Where(d => !(d.device is VirtualDisk) && !(d.device is VirtualController) && (existingDevices.Count(ed => ed.key == d.device.key) == 0));
      foreach (VirtualDeviceConfigSpec vc in addDevices)
      {
        restoreSpec.Add(vc);
      }

      // Only CPU, memory and guest id settings are taken from the saved spec. Every other setting
      // stays as the existing machine has it.
      existingSpec.cpuAffinity = savePointSpec.cpuAffinity;
      existingSpec.cpuAllocation = savePointSpec.cpuAllocation;
      existingSpec.cpuFeatureMask = savePointSpec.cpuFeatureMask;
      existingSpec.numCPUs = savePointSpec.numCPUs;
      existingSpec.numCPUsSpecified = savePointSpec.numCPUsSpecified;
      existingSpec.memoryAffinity = savePointSpec.memoryAffinity;
      existingSpec.memoryAllocation = savePointSpec.memoryAllocation;
      existingSpec.memoryMB = savePointSpec.memoryMB;
      existingSpec.memoryMBSpecified = savePointSpec.memoryMBSpecified;
      existingSpec.guestId = savePointSpec.guestId;

      existingSpec.deviceChange = restoreSpec.ToArray();
      return existingSpec;
    }

    /// <summary>
    /// Builds the saved configuration's spec with disks renamed. When replaceWithBaseDisks is set
    /// and HasSnapshots is true, it also applies layout 0 to the first disk.
    /// </summary>
    private VirtualMachineConfigSpec GetNewVmConfigSpec(bool replaceWithBaseDisks, bool isNew)
    {
      List<VirtualDeviceConfigSpec> extraDisksInConfig;
      VirtualMachineConfigSpec spec = GetVmConfigSpec(((VMwareConfig25)_virtualMachineConfig).VMConfig, out extraDisksInConfig, true, isNew);

      if (replaceWithBaseDisks && HasSnapshots)
      {
        AddSnapshotDisksToVmSpec(spec, 0);
      }

      return spec;
    }

    /// <summary>
    /// Finds the first disk change in the spec. If the chosen snapshot layout lists at least one
    /// file ending in "vmdk" and the disk is file-backed, its file name becomes the primary
    /// datastore name in brackets. Otherwise the spec is left unchanged.
    /// </summary>
    private void AddSnapshotDisksToVmSpec(VirtualMachineConfigSpec spec, int snapShotIndex)
    {
      VirtualDeviceConfigSpec devSpec = spec.deviceChange.Where(devspec => (devspec.device != null) && (devspec.device is VirtualDisk)).FirstOrDefault();

      if (devSpec != null)
      {
        string[] files = _virtualMachineConfig.SnapshotLayouts[snapShotIndex].SnapshotFiles;
        List<string> snapDisks = files.Where(file => file.EndsWith("vmdk")).ToList();

        for (int count = 0; count < snapDisks.Count(); count++)
        {
          if (devSpec.device.backing is VirtualDeviceFileBackingInfo)
          {
            ((VirtualDeviceFileBackingInfo)devSpec.device.backing).fileName = string.Format("[{0}]", _targetVmSavePoint.PrimaryDatastore.Name);
          }
        }
      }
    }
    #endregion
  }
}
