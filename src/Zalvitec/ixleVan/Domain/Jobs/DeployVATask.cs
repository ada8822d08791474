/*
 * Deploys a virtual appliance from an OVA package and configures it, as one long-running task that
 * reports progress and errors through its base class. Start runs the steps in a fixed order:
 * optional download, OVF validation and import-spec creation, lease-based import, CPU/memory and
 * config-disk reconfiguration, power-on, guest disk cleanup over SSH, and a final power state.
 * Asynchronous work (the web download and the OVA import) signals completion through the shared
 * _waitForReady event, which the calling step resets and then waits on. Fields set by earlier
 * steps (_deployOVA, _leaseInfo, Va, VaBe, _configDisk) are read by later ones, so the steps
 * cannot be reordered. On failure, the finally block aborts the import lease or destroys the
 * created VM.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Threading;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.Exceptions;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Logging;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Threading;
using Zalvitec.ixleVan.Domain.Inventory;
using Zalvitec.ixleVan.Domain.VzPack;
using Zalvitec.ixleVan.Domain.VzPack.vzConfigs;
using Zalvitec.ixleVan.Exceptions;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.VirtualizationService;
using Zalvitec.Vmware;
using Zalvitec.Vmware.Vim40;
using System.IO;
using Zalvitec.BET;
using Zalvitec.BET.Interfaces;
using Zalvitec.BET.LinuxVA;
using AutoMapper;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    public class DeployVATask : VaTaskBase<VirtualApplianceDTO>
    {
        /// <summary>
        /// Bare file name of the OVA; Start sets it from FileLocation whether or not a download
        /// happened.
        /// </summary>
        public string DownloadedOVAFileName { get; private set; }
        private const string staticDlAddress = "http://downloads.example/appliance/ixleVan-Virtual-Appliance_180.ova";
        
        /// <summary>
        /// Size of the temporary configuration disk; 1024 KB is 1 MB.
        /// </summary>
        private const int ConfigDiskSizeinKB = 1024;

        /// <summary>
        /// Lease result set by DeployOvaCompleted; its entity value identifies the imported VM for
        /// ReconfigureVM and ReconfigureDisks.
        /// </summary>
        private HttpNfcLeaseInfo _leaseInfo;
        /// <summary>
        /// Add/create spec built in ReconfigureVM, later turned into a remove/destroy spec by
        /// ReconfigureDisks.
        /// </summary>
        private VirtualDeviceConfigSpec _configDisk;

        /// <summary>
        /// Import monitor returned by ImportvApp in VerifyandCreateVA and started in
        /// StartOVADeployment.
        /// </summary>
        private IProgressMonitor<HttpNfcLeaseInfo, ManagedObjectReference> _deployOVA;
        /// <summary>
        /// Set only after the import finishes; the finally block in Start uses it to choose between
        /// aborting the lease and removing the VM.
        /// </summary>
        private bool _vaCreated;
        /// <summary>
        /// Lets SetPowerState power off only a VM that PowerOnVM actually started.
        /// </summary>
        private bool _vaPoweredOn;
        private OVAWrapper ovf;

        /// <summary>
        /// Time of the last download progress callback, used for the idle timeout.
        /// </summary>
        private DateTime _lastProgres;
        /// <summary>
        /// Last forwarded download percentage; starts at -1 so the first report, even 0, is
        /// forwarded.
        /// </summary>
        private int _dlProgress;
        /// <summary>
        /// Returns true while the inventory is still loading; polled by ReconfigureVM and
        /// WaitForInventory.
        /// </summary>
        private Func<bool> _inventoryLoading;
        

        public DeployVATask(VADeploymentDTO deploymentDTO, WebServiceConnectionDTO ConnectionDTO, IDependencyManagers dependencyManagers, Func<bool> inventoryLoading)
        {
            _deploymentDTO = deploymentDTO;
            _connection = ConnectionDTO;
            // The task is identified by the deployment's ID.
            TaskID = _deploymentDTO.ID;
            DependencyManagers = dependencyManagers;
            _inventoryLoading = inventoryLoading;
        }

        /// <summary>
        /// Downloads the OVA into the chosen folder when DownloadFile is set, and blocks until the
        /// download finishes or stalls.
        /// </summary>
        private void DownloadOVAFromWeb()
        {
            if(!_deploymentDTO.DownloadFile)
            {
                return;
            }

            _dlProgress = -1;
            TaskName = ixleVanCommonStrings.VADDownloadOVA;

            using (var webClient = new WebClient())
            {
                webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(DownloadProgressChanged);
                webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(DownloadFileCompleted);
                // Reset before the download starts, so only DownloadFileCompleted can release the
                // wait below.
                _waitForReady.Reset();
                _lastProgres = DateTime.Now;
                var maxIdle = new TimeSpan(0, 3, 0);
                // Uses the configured address if present, otherwise the built-in default.
                string downloadAddress = Zalvitec.Common.AppConfigHelper.GetValue("OVADownloadAddress", staticDlAddress);

                string ovfFileName = Path.GetFileName(downloadAddress);
                string ovfFileNameWithPath = Path.Combine(_deploymentDTO.FileLocation, ovfFileName);
                // FileLocation changes from a folder to the full file path; VerifyandCreateVA
                // later opens this path.
                _deploymentDTO.FileLocation = ovfFileNameWithPath;
                DownloadedOVAFileName = ovfFileName;

                webClient.DownloadFileAsync(new Uri(downloadAddress), _deploymentDTO.FileLocation);
                // Polls every 10 seconds; the download fails only after 3 minutes with no progress
                // callback, not after a fixed total time.
                while (!_waitForReady.WaitOne(new TimeSpan(0, 0, 10)))
                {
                    if (((DateTime.Now - _lastProgres) >= maxIdle))
                    {
                        _state = TaskInfoState.error;
                        Error = ixleVanCommonStrings.VADTimeoutWaitingForDownload;
                        throw new Exception(_error);
                    }
                }
            }
            ProgrssEvent(100);
            TaskComplete();
        }

        /// <summary>
        /// Validates the OVA locally and on the server, builds the import spec for the chosen
        /// datastore, resource pool and network, and gets an import monitor that has not started
        /// yet.
        /// </summary>
        private void VerifyandCreateVA()
        {
            TaskName = ixleVanCommonStrings.VADValidateOVF;
            ovf = new OVAWrapper(_deploymentDTO.FileLocation);
            if (!ovf.IsValid)
            {
                Error = ixleVanCommonStrings.VADFileIsNotValidOrDoesNotExist;
                throw new Exception(Error);
            }

            ProgrssEvent(10);

            // The parent compute resource is needed to resolve the resource pool and folder for
            // the target host.
            var netResDTO = Inventory.InventoryCache.Get().FindNodeByConnection(_deploymentDTO.SelectedHostNodeDTO.ParentVirtualizationObjectRefID, _deploymentDTO.SelectedHostNodeDTO.ConnectionName);
            if (netResDTO == null)
            {
                Logger.Get().WriteError("DeployOVA-Unable to determine ComputeResourceDTO");
                throw new Exception(ixleVanCommonStrings.VAErrorInventoryCorrupted);
            }
            
            var rpDTO = HostSystemNodeBE.GetResourcePool(_deploymentDTO.SelectedHostNodeDTO, netResDTO);
            var foDTO = HostSystemNodeBE.GetFolderDTO(_deploymentDTO.SelectedHostNodeDTO, netResDTO);

            var ovfContents = ovf.GetOVFContents();

           
            if (!VirtualizationAccess.VirtualMachineManager(_connection).ValidateOVF(ovfContents))
            {
                Error = ixleVanCommonStrings.VADValidateOVFError;
                throw new Exception(Error);
            }

            ProgrssEvent(20);
          
            // With no selected network, an empty reference is passed to CreateImportSpec.
            string networkRefID = string.Empty;
            var isDvsPortGroup = false;
            if(_deploymentDTO.SelectedNetwork != null)
            {
                networkRefID = _deploymentDTO.SelectedNetwork.VirtualizationObjectRefID;
                // Only a distributed port group network can set the DVS flag; any other network
                // type leaves it false.
                var distributed = _deploymentDTO.SelectedNetwork as DistributedVirtualPortgroupNetworkDTO;
                if (distributed != null)
                {
                   isDvsPortGroup = distributed.IsDvsPortGroup;
                }
            }

            var response = VirtualizationAccess.VirtualMachineManager(_connection).CreateImportSpec(ovfContents, _deploymentDTO.VAName, _deploymentDTO.VADatastore.VirtualizationObjectRefID, rpDTO.VirtualizationObjectRefID, networkRefID, isDvsPortGroup);
            if (response.error != null)
            {
                // Only the first server error is shown to the user.
                Error = string.Format(ixleVanCommonStrings.VADErrorCreating, response.error[0]);
                throw new Exception(Error);
            }
            
            ProgrssEvent(50);
           
            // Returns the monitor without running it; StartOVADeployment attaches handlers and
            // starts it.
            _deployOVA = VirtualizationAccess.VirtualMachineManager(_connection).ImportvApp(_deploymentDTO.SelectedHostNodeDTO.VirtualizationObjectRefID, rpDTO.VirtualizationObjectRefID, foDTO.VirtualizationObjectRefID, response.importSpec, ovf);
            
            ProgrssEvent(100);
            TaskComplete();
        }
        
        /// <summary>
        /// Runs the import on a pool thread and blocks until the completion or error handler sets
        /// _waitForReady or the timeout expires.
        /// </summary>
        private void StartOVADeployment()
        {
            TaskName = ixleVanCommonStrings.VADCreateVA;

            // Handlers are attached before Start is queued, so no completion or error event can be
            // lost.
            _deployOVA.OnCompleted += DeployOvaCompleted;
            _deployOVA.OnProgressChanged += DeployOvaProgressChanged;
            // Error handler records the message and state, then releases the waiting thread.
            _deployOVA.OnError += delegate(object sender, TaskErrorEventArgs e)
                                      {
                                          Error = e.Message;
                                          _state = TaskInfoState.error;
                                          _waitForReady.Set();
                                      };

            ThreadPool.QueueUserWorkItem(a => _deployOVA.Start());

            _waitForReady.Reset();
            
            // Timeout in minutes, default 10; the wait below therefore lasts at most 12 minutes by
            // default.
            var deployTimeout = Zalvitec.Common.AppConfigHelper.GetValue("VADiskDeploymentTimeout", 10);

            //note: we add 2 minutes to the timeout to make  sure we exit with an error from the function
            if (!_waitForReady.WaitOne(new TimeSpan(0, deployTimeout + 2, 0)))
            {
                _state = TaskInfoState.error;
                _error = ixleVanCommonStrings.VADErrorLeaseTimeout;
                throw new Exception(Error);
            }
            else if (_deployOVA.State == "success")
            {
                Completed(new ProgressEventArgs(TaskName, 100));
                _state = TaskInfoState.running;
            }
            else if (_deployOVA.State == "error" || _state == TaskInfoState.error)
            {
                _state = TaskInfoState.error;
                throw new Exception();
            }

            // Reaching this line means a VM exists on the server, so from here on a failure
            // destroys it instead of aborting the lease.
            _vaCreated = true;
            TaskComplete();
        }

        /// <summary>
        /// Sets CPU and memory, attaches a 1 MB config disk, writes network and password settings
        /// to it, then disables Storage DRS for the VM.
        /// </summary>
        private void ReconfigureVM()
        {
            TaskName = ixleVanCommonStrings.VADReconfigureVM;

            // _leaseInfo is only set by DeployOvaCompleted, so this step needs a successful
            // import.
            Va = VirtualizationAccess.VirtualMachineManager(_connection).GetVirtualMachineByRefID(_leaseInfo.entity.Value, "4.0");

            VaBe = (VirtualMachineNodeBE)InventoryFactory.CreateNewInventory(Va, _connection);

            var vmConfigSpec = new VirtualMachineConfigSpec
            {
                numCPUs = _deploymentDTO.CPUAllocation,
                numCPUsSpecified = true,
                memoryMB = _deploymentDTO.MemorySizeInMB,
                memoryMBSpecified = true
            };

            Logger.Get().WriteMessage("Creating Configuration Disk");
            string diskBackingFileName = string.Empty;
            // The config disk goes on SCSI unit 1; ReconfigureDisks removes it from that slot
            // later.
            _configDisk = CreateDisk(_deploymentDTO.VADatastore, "Config", ConfigDiskSizeinKB, 1, out diskBackingFileName);
            vmConfigSpec.deviceChange = new[] { _configDisk };

            RunTask(VaBe.Reconfigure(vmConfigSpec), 40, ixleVanCommonStrings.VADErrorReconfigTimeout);
            Logger.Get().WriteMessage("Writing Configuration Disk Contents");
            ProgrssEvent(45);

            var configDiskContents = GetConfigDiskContents();
            var downloadCounter = 0;
            // Writes the disk contents with up to 5 attempts, pausing 750 ms after each
            // WebException; the fifth failure rethrows. Other exceptions end the loop at once.
            while(true)
            {
                try
                {
                    VaBe.WriteVAConfigurationDisk(configDiskContents, diskBackingFileName, ConfigDiskSizeinKB);
                    break;
                }
                catch(WebException wex)
                {
                    downloadCounter++;
                    if(downloadCounter == 5)
                    {
                        throw wex;
                    }

                    Logger.Get().WriteDebug("Error downlaoding config disk. Will Retry");
                    Thread.Sleep(750);
                }
            }

            ProgrssEvent(55);

            Logger.Get().WriteMessage("Turning off Storage DRS");

            // If the inventory is still loading, waits for it, because the host lookup below uses
            // the inventory.
            if(_inventoryLoading.Invoke())
            {
                Logger.Get().WriteDebug("Waiting for the inventory to load.");
                TaskName = ixleVanCommonStrings.LoadingInventory;

                WaitForInventory();
                TaskComplete();
                TaskName = ixleVanCommonStrings.VADReconfigureVM;
                ProgrssEvent(60);
            }

            var host = (HostSystemNodeBE)InventoryFactory.CreateNewInventory(_deploymentDTO.SelectedHostNodeDTO);
            if(host == null)
            {
                Logger.Get().WriteDebug("The host is null.  Deployment is going to fail.");
            }
           

            // Storage DRS is turned off for the VA on the selected host; host may be null, which
            // is only logged above.
            RunTask(VaBe.SetDRSState(false, host), 35, ixleVanCommonStrings.VADErrorReconfigTimeout);

            TaskComplete();
        }

        /// <summary>
        /// Powers on the VM and records it in local state, so RemoveVM and SetPowerState see it as
        /// on without asking the server.
        /// </summary>
        private void PowerOnVM()
        {
            TaskName = ixleVanCommonStrings.VADPowerOn;
            RunTask(VaBe.PowerOn(), 100, ixleVanCommonStrings.VADErrorPowerOn);
            VaBe.PowerState = PowerStateTypes.PoweredOn;
            _vaPoweredOn = true;
            TaskComplete();
        }

        /// <summary>
        /// Removes and destroys the config disk, clears its SCSI 0:1 entry inside the guest over
        /// SSH, and for replication appliances adds a scratch disk in that same slot.
        /// </summary>
        private void ReconfigureDisks()
        {
            TaskName = ixleVanCommonStrings.VADReconfigureVM;

            // Remove config disk
            Logger.Get().WriteDebug("Attempting to remove VA config disk");
            
            // The same spec object that created the disk is reused, now with remove and destroy
            // operations.
            _configDisk.operation = VirtualDeviceConfigSpecOperation.remove;
            _configDisk.operationSpecified = true;
            _configDisk.fileOperation = VirtualDeviceConfigSpecFileOperation.destroy;
            _configDisk.fileOperationSpecified = true;
            
            // The VM is fetched again so that Disks[1] holds the config disk's current device key,
            // which the remove needs.
            Va = VirtualizationAccess.VirtualMachineManager(_connection).GetVirtualMachineByRefID(_leaseInfo.entity.Value, "4.0");

            _configDisk.device.key = Va.Disks[1].DeviceKey;

            ProgrssEvent(20);


            var vmConfigSpec = new VirtualMachineConfigSpec { deviceChange = new[] { _configDisk } };
            RunTask(VaBe.Reconfigure(vmConfigSpec), 30, ixleVanCommonStrings.VADErrorReconfigTimeout);

            // Delete SCSI configuration
            using (var adapter = new BETSSHAdapter(new SshShellCommandContext(Va.GuestIpAddress, "root", _deploymentDTO.Password), DependencyManagers))
            {
                try
                {
                    Logger.Get().WriteDebug("Calling DeleteScsi disk utility");
                    ShellCommandDeleteScsi command = new ShellCommandDeleteScsi() { BusNumber = 0, UnitNumber = 1 };
                    adapter.Execute(command);
                }
                catch (DeleteScsiCommandException) { }
                ProgrssEvent(70);
            }

            // Add scratch disk
            if (_deploymentDTO.ScratchDiskdatastore != null
                && _deploymentDTO.ReplicationVA)
            {
                Logger.Get().WriteDebug("Attempting to add VA scratch disk");

                string diskBackingFileName = string.Empty;
                var reconfigureSpec = new VirtualMachineConfigSpec();
                // Unit 1 is free again because the config disk was removed above.
                var scratchDisk = CreateDisk(_deploymentDTO.ScratchDiskdatastore, "Scratch", _deploymentDTO.ScratchDiskSizeInKB, 1, out diskBackingFileName);
                reconfigureSpec.deviceChange = new[] { scratchDisk };

                RunTask(VaBe.Reconfigure(reconfigureSpec), 30, ixleVanCommonStrings.VADErrorReconfigTimeout);


                using (var adapter = new BETSSHAdapter(new SshShellCommandContext(Va.GuestIpAddress, "root", _deploymentDTO.Password), DependencyManagers))
                {
                    Logger.Get().WriteDebug("Calling Attach scratch disk utility");
                    ShellCommandAddScratch command = new ShellCommandAddScratch(0, 1);
                    adapter.Execute(command);
                }
            }
            ProgrssEvent(100);
            TaskComplete();
        }

        /// <summary>
        /// Leaves the VM on when PowerOnVA is set; otherwise powers it off, but only if PowerOnVM
        /// ran.
        /// </summary>
        private void SetPowerState()
        {
            if (!_deploymentDTO.PowerOnVA)
            {
                TaskName = ixleVanCommonStrings.VADPowerOff;
                if (_vaPoweredOn)
                {
                    RunTask(VaBe.PowerOff(), 100, @"Timeout Waiting for the VA to power off");
                }

                ProgrssEvent(100);
                Completed(new ProgressEventArgs(TaskName, 100));
            }
        }

        /// <summary>
        /// Stores the lease result before releasing the waiting thread, so StartOVADeployment and
        /// later steps can read it.
        /// </summary>
        private void DeployOvaCompleted(object sender, ProgressEventArgs e)
        {
            _leaseInfo = _deployOVA.Result;
            _waitForReady.Set();
        }

        /// <summary>
        /// Forwards import progress, taking the monitor's step name as the current task name.
        /// </summary>
        private void DeployOvaProgressChanged(object sender, ProgressEventArgs e)
        {
            if (e.TaskName != TaskName)
            {
                TaskName = e.TaskName;
            }
            ProgrssEvent(e.Value);
        }

        void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            _waitForReady.Set();
            
        }

        /// <summary>
        /// Every callback resets the idle timer, but progress is forwarded only when the percentage
        /// changes.
        /// </summary>
        void DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            _lastProgres = DateTime.Now;
            if (_dlProgress != e.ProgressPercentage)
            {
                ProgrssEvent(e.ProgressPercentage);
                _dlProgress = e.ProgressPercentage;
            }
        }

        /// <summary>
        /// Cleanup for a failed deployment: powers off the VM if it is on, otherwise moves progress
        /// straight to 50, then destroys it.
        /// </summary>
        private void RemoveVM()
        {
            TaskName = TaskName + " - " + ixleVanCommonStrings.CleaningThingsUp;
            if (VaBe.PowerState == PowerStateTypes.PoweredOn)
            {
                RunTask(VaBe.PowerOff(), 50, ixleVanCommonStrings.VADErrorTimeoutPowerOff);
            }
            else
            {
                ProgrssEvent(50); 
            }

            RunTask(VaBe.Destroy(), 50, ixleVanCommonStrings.VADErrorTimeoutRemoveVA);

            
        }

        /// <summary>
        /// Polls every 5 seconds until the inventory finishes loading or the timeout passes
        /// (default 300 seconds), reporting elapsed time as progress.
        /// </summary>
        private void WaitForInventory()
        {
            int timeOut = AppConfigHelper.GetValue("InventoryLoadTimeout", 300);
            TimeSpan startup = TimeSpan.FromSeconds(timeOut);
            DateTime start = DateTime.Now;

            while(_inventoryLoading())
            {
                TimeSpan elapsed = (DateTime.Now - start);
                if (elapsed > startup) 
                {
                    throw new Exception(string.Format(ixleVanCommonStrings.InventoryItemWasNotFound, _deploymentDTO.SelectedHostNodeDTO.Name));
                }

                // Progress as a share of the timeout, e.g. 150 s elapsed of 300 s gives 150 / 300
                // * 100 = 50.
                ProgrssEvent((int)(elapsed.TotalSeconds / timeOut * 100));
                Thread.Sleep(5000);
            }
        }

        /// <summary>
        /// Builds the result DTO from the deployment settings and the VM's UUID; Va must already be
        /// loaded.
        /// </summary>
        private void SetupResult()
        {

            Result = 
                new VirtualApplianceDTO
                    {
                        ClusterDefault = !_deploymentDTO.VAonHost,
                        IPAddressOverride =
                            (_deploymentDTO.IPAddressOverriden ? _deploymentDTO.IPAddress : string.Empty),
                        Name = _deploymentDTO.VAName,
                        RootPassword = _deploymentDTO.Password,
                        VirtualApplianceUUID = Va.UUID,
                        VirtualApplianceId = _deploymentDTO.ID
                    };

            var conn = new VirtualApplianceConnectionDTO {HostName = _deploymentDTO.SelectedHostNodeDTO.Name};
            Result.VAConnections = new List<VirtualApplianceConnectionDTO> { conn };
        }


        /// <summary>
        /// Serializes the guest settings into config-disk packets: root password always first, then
        /// DHCP or a static IPv4 setup, then optional static DNS.
        /// </summary>
        private byte[] GetConfigDiskContents()
        {
            List<IvzPacket> configPackets = new List<IvzPacket>() { new vzConfigRootPassword(_deploymentDTO.Password) };
            // A UseDHCP value other than true takes the static path, which needs both StaticIP and
            // NetMask.
            if (_deploymentDTO.UseDHCP == true)
            {
                configPackets.Add(new vzConfigDhcpcd());
            }
            else
            {
                if (string.IsNullOrEmpty(_deploymentDTO.StaticIP) || string.IsNullOrEmpty(_deploymentDTO.NetMask))
                {
                    Logger.Get().WriteError("Invalid network configuration. NetMask of StaticIP is empty");
                    _error = ixleVanCommonStrings.InvalidNetworkConfiguration;
                    throw new Exception(_error);
                }
                var staticIP = new vzConfigIpv4Static(_deploymentDTO.StaticIP, _deploymentDTO.NetMask) { OnBoot = true, Gateway = _deploymentDTO.GateWay };

                configPackets.Add(staticIP);
            }

            if (_deploymentDTO.UseStaticDNS == true)
            {
                if (string.IsNullOrEmpty(_deploymentDTO.PrimaryDNS))
                {
                    Logger.Get().WriteError("Invalid DNS Config. Primary DNS is empty");
                    _error = ixleVanCommonStrings.InvalidNetworkConfiguration;
                    throw new Exception(_error);
                }
                var nameserversList = new List<string>() { _deploymentDTO.PrimaryDNS };
                if (!string.IsNullOrEmpty(_deploymentDTO.SecondaryDNS) && _deploymentDTO.SecondaryDNS != "0.0.0.0")
                {
                    nameserversList.Add(_deploymentDTO.SecondaryDNS);
                }

                var resolvConf = new vzConfigResolve(nameserversList)
                {
                    Domain = string.IsNullOrEmpty(_deploymentDTO.Domain) ? string.Empty : _deploymentDTO.Domain,
                    Search = string.IsNullOrEmpty(_deploymentDTO.Search) ? string.Empty : _deploymentDTO.Search
                };

                configPackets.Add(resolvConf);
            }

            var packer = new vzPacker(configPackets.ToArray());
            return packer.Pack();
        }

        /// <summary>
        /// Builds an add/create spec for a flat disk on SCSI controller key 1000 at the given unit,
        /// named after the VM folder and VA name, and creates the folder on the target datastore
        /// when it differs from the VA's own datastore.
        /// </summary>
        private VirtualDeviceConfigSpec CreateDisk(DatastoreDTO dataStore, string diskNameSuffix, long sizeInKB, int unit, out string diskBackingFileName)
        {
            DatastoreDTO vaDatastore = null;
            ManagedObjectReference location = null;
            string datacenterName = string.Empty;
            var configDisk = new VirtualDisk();
            var backing = new VirtualDiskFlatVer2BackingInfo();

            var currentVADisk = Va.Disks[0];
            // The VM folder name is the second-to-last '/' segment of the first disk's stub path,
            // e.g. "a/b/c.vmdk" gives "b".
            var tmp = currentVADisk.BaseStubFileName.Split(new[] {'/'} );
            var vmName = tmp[tmp.Length - 2];
            // When the lookup by datastore ID fails, the datastore is found by its reference ID
            // and a datacenter reference is prepared for MakeDirectory.
            if (!Va.Datastores.TryGetValue(currentVADisk.DatastoreID, out vaDatastore))
            {
                vaDatastore = Va.Datastores[currentVADisk.DatastoreVirtualizationObjectRefID];
                location = new ManagedObjectReference()
                {
                    type = "Datacenter",
                    Value = InventoryCache.Get().GetDatacenter(_deploymentDTO.SelectedHostNodeDTO)
                };
            }
            // Despite its name, this holds the name of the datastore that holds the VA's first
            // disk.
            datacenterName = vaDatastore.Name;
            
            var vaDataStoreName = dataStore.Name;

            // VA names with characters that cannot be mapped fall back to the VM folder name.
            var solutionOfWindowsToVASpaceCharacter = HostResolver.HasUnmappableCharacter(_deploymentDTO.VAName) ? vmName : _deploymentDTO.VAName;
            var vmDir = "[" + vaDataStoreName + "]" + vmName;
            // E.g. VA name "va1" and suffix "Config" give "vmName/va1-Config-flat.vmdk" here and
            // "[ds]vmName/va1-Config.vmdk" as the backing file.
            diskBackingFileName = vmName + "/" + solutionOfWindowsToVASpaceCharacter + "-" + diskNameSuffix + "-flat.vmdk";
            backing.fileName = vmDir + "/" + solutionOfWindowsToVASpaceCharacter + "-" + diskNameSuffix + ".vmdk";
            backing.diskMode = "persistent";
            configDisk.backing = backing;
            configDisk.capacityInKB = sizeInKB;

            // Attach to SCSI 0:1
            VirtualDevice disk = new VirtualDevice();
            disk = configDisk;
            disk.controllerKey = 1000;
            disk.controllerKeySpecified = true;
            disk.unitNumber = unit;
            disk.unitNumberSpecified = true;

            VirtualDeviceConfigSpec configSpec = new VirtualDeviceConfigSpec
            {
                device = disk,
                fileOperation = VirtualDeviceConfigSpecFileOperation.create,
                fileOperationSpecified = true,
                operation = VirtualDeviceConfigSpecOperation.add,
                operationSpecified = true
            };

            // The VM folder exists only on the VA's own datastore, so a disk placed elsewhere
            // needs the folder created first.
            if (vaDataStoreName != datacenterName)
            {
                VirtualizationAccess.HostManager(_connection).MakeDirectory(vmDir, location, true);
            }

            return configSpec;
        }

        /// <summary>
        /// Runs all deployment steps in order; any exception marks the task as errored, and the
        /// finally block cleans up whatever was created.
        /// </summary>
        public override void Start()
        {
            Logger.Get().EnterMethod("DeployVA");
            _state = TaskInfoState.running;
            _error = string.Empty;
            try
            {
                DownloadOVAFromWeb();
                DownloadedOVAFileName = Path.GetFileName(_deploymentDTO.FileLocation);
                VerifyandCreateVA();
                StartOVADeployment();
                ReconfigureVM();
                PowerOnVM();
                WaitForToolsInstallation(true);
                // Guest disk cleanup uses SSH to the guest IP, so it is skipped when tools did not
                // start.
                if(toolsStarted)
                {
                    ReconfigureDisks();   
                }
                SetPowerState();
                // A tools timeout is reported as an error event only when RemoveVAOnToolTimeout is
                // false, and the task state still becomes success.
                if (!toolsStarted && !AppConfigHelper.GetValue("RemoveVAOnToolTimeout", false))
                {
                    Errored(new TaskErrorEventArgs(ixleVanCommonStrings.VADInstallTools, ixleVanCommonStrings.VADErrorInstallTools));
                }

               
                _state = TaskInfoState.success;
                SetupResult();
            }
            catch (Exception ex)
            {
                // A message stored in _error by a step wins over the exception's own message.
                Logger.Get().WriteError("Error creating VA:{0}: ex:{1}", _deploymentDTO.VAName, (string.IsNullOrEmpty(_error) ? ex.Message : _error));
                _state = TaskInfoState.error;
                Errored(new TaskErrorEventArgs(TaskName, string.IsNullOrEmpty(_error) ? ex.Message : _error));
            }
            finally
            {
                try
                {
                    // Before the import finishes, only the lease is open, so it is aborted rather
                    // than deleting a VM.
                    if (!_vaCreated
                        && _deployOVA != null
                        && _deployOVA.ManagedObject != null)
                    {
                        VirtualizationAccess.VirtualMachineManager(_connection).AbortLease(_deployOVA.ManagedObject);
                    }
                    if (_vaCreated
                        && _state == TaskInfoState.error)
                    {
                        RemoveVM();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError(string.Format("Error Aborting va destruction:{0}", ex));
                }

                Logger.Get().LeaveMethod("DeployVA");
            }
        }

        public override VirtualApplianceDTO Result { get; protected set; }
    }
}
