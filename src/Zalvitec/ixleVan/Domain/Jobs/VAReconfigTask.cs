/*
 * Reconfigures a deployed virtual appliance in a fixed sequence driven by Start: CPU and memory,
 * moving the scratch disk, queuing and applying vmdk device changes, the scratch setup inside the
 * guest over SSH, then the root password. The steps share the refreshed Va/VaBe inventory objects,
 * the _changedConfig queue of device-change batches, and three flags telling ConfigureScratchDisk
 * which guest commands to run. MoveScratchDisk and PrepareChangedConfig fill the queue;
 * Reconfigure drains it into one VMware reconfigure call per batch. Any exception stops the
 * remaining steps, sets the error state and raises Errored.
 */
using System;
using System.Collections.Generic;
using Zalvitec.BET;
using Zalvitec.BET.Interfaces;
using Zalvitec.BET.LinuxVA;
using Zalvitec.ixleVan.VirtualizationService;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.Commands.Unix.Native;
using Zalvitec.BET.ReturnTypes;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Vmware.Vim40;
using Zalvitec.ixleVan.Domain.Inventory;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.Shell;
using Zalvitec.Common;
using System.Collections;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    public class VAReconfigTask : VaTaskBase<object>
    {
        #region Constructors

        /// <summary>
        /// Takes the task ID from the deployment record and looks the VM up by UUID immediately, so
        /// Va is already set when Start builds VaBe from it.
        /// </summary>
        public VAReconfigTask(VADeploymentDTO deploymentDTO, WebServiceConnectionDTO ConnectionDTO, IDependencyManagers dependencyManagers)
        {
            _deploymentDTO = deploymentDTO;
            _connection = ConnectionDTO;
            TaskID = _deploymentDTO.ID;
            DependencyManagers = dependencyManagers;
            _changedConfig = new Queue<Object>();

            //get VA
            Va = VirtualizationAccess.VirtualMachineManager(_connection).GetVirtualMachineByUUID(_deploymentDTO.VirtualMachineUUID);
        }
        
        #endregion


        #region Reconfiguring VA

        //Disk commands
        private VirtualDeviceConfigSpec ReconfigDisk(int deviceKey, int unitNumber, string operation, string fileName)
        {
            // Builds one disk device change on a fixed SCSI controller; every operation carries
            // the deployment's requested scratch size as capacity, so an EDIT also applies the new
            // size.
            VirtualDiskFlatVer2BackingInfo flatbackingInfo = new VirtualDiskFlatVer2BackingInfo();
            flatbackingInfo.diskMode = "persistent";
            flatbackingInfo.fileName = fileName;

            VirtualDisk disk = new VirtualDisk();
            disk.backing = flatbackingInfo;
            disk.key = deviceKey;
            disk.controllerKey = 1000; //scsi LSI controller-0
            disk.controllerKeySpecified = true;

            disk.unitNumber = unitNumber;
            disk.unitNumberSpecified = true;
            
            disk.capacityInKB = _deploymentDTO.ScratchDiskSizeInKB;

            VirtualDeviceConfigSpec deviceConfigSpec = new VirtualDeviceConfigSpec();

            // ADD and DELETE also set a file operation so the vmdk file is created or destroyed
            // together with the device; EDIT changes the device only.
            switch (operation)
            {
                case "EDIT":
                    deviceConfigSpec.operation = VirtualDeviceConfigSpecOperation.edit;
                    break;
                case "ADD":
                    deviceConfigSpec.operation = VirtualDeviceConfigSpecOperation.add;
                    deviceConfigSpec.fileOperation = VirtualDeviceConfigSpecFileOperation.create;
                    deviceConfigSpec.fileOperationSpecified = true;
                    break;
                case "DELETE":
                    deviceConfigSpec.operation = VirtualDeviceConfigSpecOperation.remove;
                    deviceConfigSpec.fileOperation = VirtualDeviceConfigSpecFileOperation.destroy;
                    deviceConfigSpec.fileOperationSpecified = true;
                    break;
            }
            deviceConfigSpec.operationSpecified = true;
            deviceConfigSpec.device = disk;

            return deviceConfigSpec;
        }

        //Perform action
        private void Reconfigure()
        {
            TaskName = Localization.Properties.ixleVanCommonStrings.VAReconfigVM;

            // An empty queue returns here, before the progress division and without raising
            // completion.
            if (_changedConfig.Count == 0)
                return;

            // Integer progress per queued batch: 2 batches report 50 each, 3 report 33.
            int progress = 100 / _changedConfig.Count;

            VirtualMachineConfigSpec spec = new VirtualMachineConfigSpec();
            List<VirtualDeviceConfigSpec> deviceList = new List<VirtualDeviceConfigSpec>();

            int diskControllerKey;
            int diskUnitNumber;
            // With a scratch disk present, its own device key and unit number are reused so EDIT
            // and DELETE address that disk; with only the system disk, the key one past the system
            // disk's and unit 1 are used for the new disk.
            if (Va.Disks.Count > 1)
            {
                diskControllerKey = Va.Disks[1].DeviceKey;
                diskUnitNumber = Va.Disks[1].UnitNumber;
            }
            else
            {
                diskControllerKey = Va.Disks[0].DeviceKey + 1;
                diskUnitNumber = 1;
            }

            // Each queued list is sent as its own reconfigure call in queue order, so a DELETE
            // batch finishes before a separately queued ADD batch creates the replacement.
            while (_changedConfig.Count > 0)
            {
                deviceList.Clear();

                List<object> config = (List<object>)_changedConfig.Dequeue();
                // Entries are flat triples of kind, operation and value; for example
                // {"DISK","DELETE",p1,"DISK","EDIT",p2} yields two device changes in one call.
                // Only "DISK" is acted on, other kinds are skipped.
                for (int i = 0; i < config.Count; i += 3)
                {
                    string change = (string)config[i];
                    string operation = (string)config[i + 1];
                    object val = config[i + 2];

                    switch (change)
                    {
                        case "DISK":
                            VirtualDeviceConfigSpec disk;

                            disk = ReconfigDisk(diskControllerKey, diskUnitNumber, operation, (string)val);
                            deviceList.Add(disk);
                            break;
                    }
                }

                if (deviceList.Count > 0)
                {
                    spec.deviceChange = deviceList.ToArray();
                }

                RunTask(VaBe.Reconfigure(spec), progress, Localization.Properties.ixleVanCommonStrings.VADErrorReconfigTimeout);
            }
                
            ProgrssEvent(100);
            TaskComplete();
        }

        /// <summary>
        /// Queues the vmdk changes the scratch disk still needs, appending to the head batch so
        /// they join whatever is already queued, and sets the flags ConfigureScratchDisk reads.
        /// Disks[1] is treated as the scratch disk throughout.
        /// </summary>
        private void PrepareChangedConfig()
        {
            string tempStr = string.Empty;

            // Re-read so the disk count, sizes and datastores reflect the earlier CPU/memory and
            // move steps.
            Va = VirtualizationAccess.VirtualMachineManager(_connection).GetVirtualMachineByUUID(_deploymentDTO.VirtualMachineUUID);

            // A non-replication appliance keeps no scratch disk, so an existing second disk is
            // queued for deletion.
            if (Va.Disks.Count == 2 && !_deploymentDTO.ReplicationVA)
            {
                //existing disk
                if (_changedConfig.Count == 0)
                    _changedConfig.Enqueue(new List<object>());

                List<Object> diskconfig = (List<Object>)_changedConfig.Peek();

                diskconfig.Add("DISK");
                diskconfig.Add("DELETE");
                tempStr = Va.Disks[1].StubFileName;
                diskconfig.Add(tempStr);

                removeScratchCommand = true;
            }

            if (!_deploymentDTO.ReplicationVA)
                return;

            if (Va.Disks.Count == 1)
            {
                //new disk
                if (_changedConfig.Count == 0)
                    _changedConfig.Enqueue(new List<object>());


                List<Object> diskconfig = (List<Object>)_changedConfig.Peek();

                diskconfig.Add("DISK");
                diskconfig.Add("ADD");

                // Example: VMPathName "[ds1] vm/vm.vmx" leaves " vm/vm.vmx"; cutting at the last
                // dot and formatting with datastore "ds2" gives "[ds2] vm/vm-Scratch.vmdk".
                string temp = Va.VMPathName.Substring(Va.VMPathName.IndexOf(']') + 1);

                //[datastore1] EDMWinV2/EDMWinV2-VA-Scratch.vmdk
                tempStr = string.Format("[{0}]{1}-Scratch.vmdk", _deploymentDTO.ScratchDiskdatastore.Name, temp.Substring(0, temp.LastIndexOf('.')));

                diskconfig.Add(tempStr);

                addScratchCommand = true;
            }
            else
            {
                //existing disk
                if (Va.Disks[1].CapacityInKB != _deploymentDTO.ScratchDiskSizeInKB && Va.Disks[1].DatastoreID == _deploymentDTO.ScratchDiskdatastore.UUID)
                {
                    //Datastore of current Scratch is same as User selected Datasotre only than we need to Resize or Remove.
                    //If not we will move the file to required datastore along with resize in the file move code.

                    if (_changedConfig.Count == 0)
                        _changedConfig.Enqueue(new List<object>());

                    // Growing is done in place with an EDIT; a smaller size is handled by deleting
                    // the disk and adding a fresh one of the requested size.
                    if (Va.Disks[1].CapacityInKB < _deploymentDTO.ScratchDiskSizeInKB)
                    {
                        //resize existing disk
                        List<Object> diskconfig = (List<Object>)_changedConfig.Peek();
                        tempStr = Va.Disks[1].StubFileName;
                        diskconfig.Add("DISK");
                        diskconfig.Add("EDIT");
                        diskconfig.Add(tempStr);

                        resizeScratchCommand = true;
                    }
                    else
                    {
                        //remove existing disk
                        List<Object> diskconfig = (List<Object>)_changedConfig.Peek();
                        tempStr = Va.Disks[1].StubFileName;
                        diskconfig.Add("DISK");
                        diskconfig.Add("DELETE");
                        diskconfig.Add(tempStr);

                        removeScratchCommand = true;

                        // Keeps the path after the closing bracket and swaps in the selected
                        // datastore, e.g. "[ds1] vm/vm_1.vmdk" with "ds2" becomes "[ds2]
                        // vm/vm_1.vmdk".
                        tempStr = string.Format("[{0}]{1}", _deploymentDTO.ScratchDiskdatastore.Name, Va.Disks[1].StubFileName.Substring(Va.Disks[1].StubFileName.IndexOf(']') + 1));

                        //new disk config
                        diskconfig = new List<Object>();
                        diskconfig.Add("DISK");
                        diskconfig.Add("ADD");
                        diskconfig.Add(tempStr);

                        // The ADD goes into its own batch so Reconfigure sends it in a later call
                        // than the one carrying the DELETE.
                        _changedConfig.Enqueue(diskconfig);

                        addScratchCommand = true;
                    }
                }
            }
        }

        //configure scratch disk
        private void ConfigureScratchDisk()
        {
            // Guest-side part of the scratch changes, logged in as root with the password from
            // before SetPasssword changes it; the steps run in the order remove, add, resize.
            TaskName = TaskName = ixleVanCommonStrings.VADReconfigureScratchDisk;
            Logger.Get().WriteDebug("Reconfiguring Scratch disks");
            List<ScsiAddress> scratchMounts = new List<ScsiAddress>();

            SshShellCommandContext context = new SshShellCommandContext(Va.GuestIpAddress, "root", _deploymentDTO.OriginalPassword);

            if (removeScratchCommand || resizeScratchCommand)
            {
                Logger.Get().WriteDebug("Calling get existing scratch disks");
                using (BETSSHAdapter sa = new BETSSHAdapter(context, DependencyManagers))
                {
                    try
                    {
                        ProgrssEvent(15);
                        ShellCommandGetScrathDisk getscratchCmd = new ShellCommandGetScrathDisk();
                        // A failed lookup is logged and swallowed, leaving the mount list empty,
                        // so the remove and resize steps below are skipped.
                        scratchMounts = ((GetScratchResult)sa.Execute(getscratchCmd)).ScratchMounts;
                    }
                    catch (Exception)
                    {
                        Logger.Get().WriteDebug("Error getting existing scratch disk..Scratch disk might of been added with previous VA version.");
                    }
                }

                // A resize with no scratch mount found is turned into an add as well; the resize
                // step then targets the address the add appends.
                if (scratchMounts.Count == 0 && resizeScratchCommand)
                    addScratchCommand = true;
            }

            // Splits 75 over the steps that will run: with remove and add set, 75 / 2 = 37, so
            // progress reports 37 and then 74 before the final 100.
            int progress = 75 / (Convert.ToInt32(addScratchCommand) + Convert.ToInt32(resizeScratchCommand) + Convert.ToInt32(removeScratchCommand));

            int count = 1;

            if (removeScratchCommand)
            {
                if (scratchMounts.Count != 0)
                {
                    Logger.Get().WriteDebug("Calling Remove Scratch utility");
                    using (BETSSHAdapter sa = new BETSSHAdapter(context, DependencyManagers))
                    {
                        ProgrssEvent(progress * count++);
                        ShellCommandDeleteScratch deletecmd = new ShellCommandDeleteScratch(scratchMounts[0].BusNumber, scratchMounts[0].UnitNumber);
                        sa.Execute(deletecmd);
                    }
                }
                else
                {
                    Logger.Get().WriteDebug("Remove not called..Scratch disk might of been added with previous VA version.");
                }
            }

            if (addScratchCommand)
            {
                Logger.Get().WriteDebug("Calling Attach scratch disk utility");
                using (BETSSHAdapter sa = new BETSSHAdapter(context, DependencyManagers))
                {
                    ProgrssEvent(progress * count++);
                    ShellCommandAddScratch addcmd = new ShellCommandAddScratch(0, 1);
                    string scratchMount = ((AddScratchResult)sa.Execute(addcmd)).Mount;
                    Logger.Get().WriteDebug("Scratch disk mounted to path: {0}", scratchMount);
                    // Records the new disk's address so a resize later in this call targets it.
                    scratchMounts.Add(new ScsiAddress(0, 1));
                }
            }

            if (resizeScratchCommand)
            {
                if (scratchMounts.Count != 0)
                {
                    Logger.Get().WriteDebug("Calling Attach scratch disk utility");
                    using (BETSSHAdapter sa = new BETSSHAdapter(context, DependencyManagers))
                    {
                        ProgrssEvent(progress * count++);
                        // Targets the first mount found, or the one just added when none existed.
                        ShellCommandResizeScratch resizecmd = new ShellCommandResizeScratch(scratchMounts[0].BusNumber, scratchMounts[0].UnitNumber);
                        GrowScratchResult growdisk = (GrowScratchResult)sa.Execute(resizecmd);

                        Logger.Get().WriteDebug("Resize completed for Mount: {0}, New Size: {1}", growdisk.Mount, growdisk.Size);
                    }
                }
                else
                {
                    Logger.Get().WriteDebug("Resize not called..Scratch disk might of been added with previous VA version.");
                }
            }

            ProgrssEvent(100);
            TaskComplete();
        }
        #endregion       

        #region ChangeVAConfiguration

        //change VA configuration
        private void ChangeVAConfiguration()
        {
            // Acts only when CPU count or memory differs from the request; a running appliance is
            // powered off first and is left powered off afterwards.
            if (Va.VMConfiguration.CPUCount != _deploymentDTO.CPUAllocation || Va.VMConfiguration.MemoryInMB != _deploymentDTO.MemorySizeInMB)
            {
                //config needs to change
                TaskName = Localization.Properties.ixleVanCommonStrings.VADReconfigureVM;
                VirtualMachineConfigSpec spec = new VirtualMachineConfigSpec();
                spec.numCPUs = _deploymentDTO.CPUAllocation;
                spec.numCPUsSpecified = true;
                spec.memoryMB = _deploymentDTO.MemorySizeInMB;
                spec.memoryMBSpecified = true;

                if (VaBe.PowerState == PowerStateTypes.PoweredOn)
                {
                    //power off
                    RunTask(VaBe.PowerOff(), 40, Localization.Properties.ixleVanCommonStrings.VADErrorTimeoutPowerOff);
                }

                RunTask(VaBe.Reconfigure(spec), 60, Localization.Properties.ixleVanCommonStrings.VADErrorReconfigTimeout);

                // Refresh Va and rebuild VaBe so later steps see the new configuration and power
                // state.
                Va = VirtualizationAccess.VirtualMachineManager(_connection).GetVirtualMachineByUUID(_deploymentDTO.VirtualMachineUUID);

                VaBe = (VirtualMachineNodeBE)InventoryFactory.CreateNewInventory(Va, _connection);


                ProgrssEvent(100);
                TaskComplete();
            }

        }

        #endregion
        #region Move Scratch Disk

        //move scratch disk
        //Note: Move should happen before ChangeVAConfiguration
        public void MoveScratchDisk()
        {
            // Moves a replication appliance's scratch vmdk to the selected datastore when it lives
            // elsewhere. When the requested size is at least the current one, the file is moved
            // and the device is edited to the new path at once; when it is smaller, a delete and a
            // separate add are queued for Start to apply later.
            List<Object> diskconfig;
            string tempStr = string.Empty;

            //move scratch disk
            if (_deploymentDTO.ReplicationVA && Va.Disks.Count > 1 && Va.Disks[1].DatastoreID != _deploymentDTO.ScratchDiskdatastore.UUID)
            {
                TaskName = ixleVanCommonStrings.VAReconfigMoveDisk;
                //don't move file if new scratch attributes are smaller then existing size

                if (_deploymentDTO.ScratchDiskSizeInKB >= Va.Disks[1].CapacityInKB)
                {
                    //Create config change....
                    if (_changedConfig.Count == 0)
                        _changedConfig.Enqueue(new List<object>());

                    //configure VA

                    //power-off if VA is powered-on
                    if (VaBe.PowerState == PowerStateTypes.PoweredOn)
                    {
                        //power off
                        RunTask(VaBe.PowerOff(), 15, Localization.Properties.ixleVanCommonStrings.VADErrorTimeoutPowerOff);
                        // Set locally so later power-state checks on this VaBe don't try to power
                        // off again.
                        VaBe.PowerState = PowerStateTypes.PoweredOff;
                    }

                    Va = VirtualizationAccess.VirtualMachineManager(_connection).GetVirtualMachineByUUID(_deploymentDTO.VirtualMachineUUID);

 
                    //get existing file
                    //[datastore1 (1)] ixleVan-Va-CC5D742118154F42819BAB595B1737F3/ixleVan-Va-CC5D742118154F42819BAB595B1737F3.vmdk

                    string fileSource = Va.Disks[1].DiskLayoutFiles[0];

                    //dest file 
                    //[Favourite_datastore] ixleVan-Va-CC5D742118154F42819BAB595B1737F3/ixleVan-Va-CC5D742118154F42819BAB595B1737F3.vmdk
                    string fileDest = String.Format("[{0}]{1}", _deploymentDTO.ScratchDiskdatastore.Name, fileSource.Substring(fileSource.IndexOf(']') + 1));
                    // Reads the move timeout from the app config key "MoveScratchDiskTimeout",
                    // passing 10 as the default.
                    var timeout = AppConfigHelper.GetValue("MoveScratchDiskTimeout", 10);

                    // relocate is true when the system disk is not already on the target
                    // datastore.
                    bool relocate = Va.Disks[0].DatastoreID != _deploymentDTO.ScratchDiskdatastore.UUID;
                    RunTask(VaBe.MoveVirtualMachineDisk(fileSource, fileDest, relocate, _deploymentDTO.SelectedHostNodeDTO), 85, Localization.Properties.ixleVanCommonStrings.VADMoveScratchError, timeout );


                    //set scratch disk config

                    diskconfig = (List<Object>)_changedConfig.Peek();

                    tempStr = String.Format("[{0}]{1}", _deploymentDTO.ScratchDiskdatastore.Name, Va.Disks[1].StubFileName.Substring(Va.Disks[1].StubFileName.IndexOf(']') + 1));

                    diskconfig.Add("DISK");
                    diskconfig.Add("EDIT");
                    diskconfig.Add(tempStr);

                    // Makes ConfigureScratchDisk run the guest resize step for the moved disk.
                    resizeScratchCommand = true;
                    // Drains the whole queue now, including this EDIT, so the device points at the
                    // moved file before Start continues.
                    Reconfigure();
                    
                }
                else
                {
                    if (_changedConfig.Count == 0)
                        _changedConfig.Enqueue(new List<object>());

                    //remove existing disk
                    diskconfig = (List<Object>)_changedConfig.Peek();
                    tempStr = Va.Disks[1].StubFileName;
                    diskconfig.Add("DISK");
                    diskconfig.Add("DELETE");
                    diskconfig.Add(tempStr);

                    // Applied later when Start calls Reconfigure, since the queue is left
                    // non-empty.
                    removeScratchCommand = true;

                    tempStr = string.Format("[{0}]{1}", _deploymentDTO.ScratchDiskdatastore.Name, Va.Disks[1].StubFileName.Substring(Va.Disks[1].StubFileName.IndexOf(']') + 1));

                    //new disk config
                    diskconfig = new List<Object>();
                    diskconfig.Add("DISK");
                    diskconfig.Add("ADD");
                    diskconfig.Add(tempStr);
                    _changedConfig.Enqueue(diskconfig);

                    addScratchCommand = true;
                }

                ProgrssEvent(100);
                TaskComplete();
            }
        }
        #endregion

        #region SetPassword

        //set password
        private void SetPasssword()
        {
            // Nothing to do when the password is unchanged.
            if (_deploymentDTO.OriginalPassword == _deploymentDTO.Password)
                return;

            TaskName = Localization.Properties.ixleVanCommonStrings.VADSetupPassword;

            // Refresh so the guest IP used for SSH is current after the earlier power and disk
            // changes.
            Va = VirtualizationAccess.VirtualMachineManager(_connection).GetVirtualMachineByUUID(_deploymentDTO.VirtualMachineUUID);
            VaBe = (VirtualMachineNodeBE)InventoryFactory.CreateNewInventory(Va, _connection);
            
            SshShellCommandContext context = new SshShellCommandContext(Va.GuestIpAddress, "root", _deploymentDTO.OriginalPassword);
            using (SshAdapter sa = new SshAdapter(context))
            {

                ProgrssEvent(50);

                // Logs in with the old root password and sets the new one through chpasswd.
                ShellCommandChPasswd chpasswdCmd = new ShellCommandChPasswd("root", _deploymentDTO.Password);
                sa.ExecuteNoThrow(chpasswdCmd);

            }

            ProgrssEvent(100);
            TaskComplete();
        }
        #endregion


        //vmmtask completed
        private void GenericVMTaskCompleted(object sender, ProgressEventArgs e)
        {
            // Releases whatever is waiting on _waitForReady when a VM task completes.
            _waitForReady.Set();
        }

        //error reconfiguring vm
        private void ReconfigError(object sender, TaskErrorEventArgs e)
        {
            // Records the message and error state before releasing the waiter, so both are set
            // when the waiting side resumes.
            Error = e.Message;
            _state = Vmware.Vim40.TaskInfoState.error;

            _waitForReady.Set();
        }


        #region Start()

        //start deployment task
        public override void Start()
        {
            // Runs the steps in order: CPU/memory, scratch move, tools wait, queue and apply the
            // remaining disk changes, guest scratch setup, then password.
            Logger.Get().EnterMethod("ReconfigVA");
            _state = TaskInfoState.running;
            bool isVMPoweredOn = false;
            VaBe = (VirtualMachineNodeBE)InventoryFactory.CreateNewInventory(Va, _connection);

            try
            {

                if (_deploymentDTO.ReconfigVA)
                {
                    //change confguration
                    ChangeVAConfiguration();

                    //move Scratch disk
                    MoveScratchDisk();

                    //wait for installation complete before powering off VM
                    WaitForToolsInstallation(false);
                    // Records that the tools wait already ran, so it is not repeated below.
                    isVMPoweredOn = true;


                    PrepareChangedConfig();
                    // The resize flag alone is enough because MoveScratchDisk may already have
                    // drained the queue while still needing the guest resize; Reconfigure then
                    // returns at once on the empty queue.
                    if (_changedConfig.Count > 0 || resizeScratchCommand)
                    {
                        //first reconfigure existing scratch disk, edit and remove
                        Reconfigure();
                        //scratch settings
                        ConfigureScratchDisk();
                    }
                }

                if (!isVMPoweredOn)
                {
                    //wait for installation complete before powering off VM
                    WaitForToolsInstallation(false);
                }
                
                //set password
                SetPasssword();

                // Reached only if every step returned without throwing.
                _state = TaskInfoState.success;
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("Error recofig VA:{0}:ex:{1}", Error, ex);
                _state = TaskInfoState.error;
                // Reports the recorded _error when present, otherwise the exception message.
                Errored(new TaskErrorEventArgs(TaskName, String.IsNullOrEmpty(_error) ? ex.Message : _error));
            }

            Logger.Get().LeaveMethod("ReconfigVA");
        }
        #endregion

        public override object Result
        {
            get { return null; }
        }


        #region Fields

        /// <summary>
        /// Batches of disk changes: each element is a List&lt;object&gt; of flat (kind, operation,
        /// value) triples and becomes one reconfigure call.
        /// </summary>
        private Queue<object> _changedConfig;

        /// <summary>
        /// Set while vmdk changes are queued and read by ConfigureScratchDisk to choose which guest
        /// commands to run.
        /// </summary>
        private bool addScratchCommand, removeScratchCommand, resizeScratchCommand;
        #endregion

    }
}
