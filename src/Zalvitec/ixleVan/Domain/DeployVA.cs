/*
 * Deploys a virtual appliance from an OVA package as one blocking sequence. The steps are an
 * optional web download, validation and import-spec creation, waiting for an import lease, disk
 * upload, reconfiguration with an optional scratch disk and a DRS setting, power-on, waiting for a
 * guest IP, an optional root password change over SSH, and an optional power-off. Most steps set
 * the current step name, report 0–100 progress through OnProgressChanged and raise OnCompleted
 * when done. Asynchronous work signals back through one shared ManualResetEvent that a step resets
 * and then waits on with a timeout; error handlers set _state and Error before signalling, so the
 * waiting step can tell failure from completion. Start catches any exception, reports it through
 * OnError, and then either aborts the import lease or removes the created VM.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Threading;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.Shell;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.Commands.Unix.Native;
using Zalvitec.Vmware;
using Zalvitec.Vmware.Exceptions;
using Zalvitec.Vmware.Vim40;
using Zalvitec.ixleVan.Domain.Inventory;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.VirtualizationService;
using ManagedObjectReference = Zalvitec.Vmware.Vim20.ManagedObjectReference;

namespace Zalvitec.ixleVan.Domain
{
    public class DeployVATask : IProgressMonitor<VirtualApplianceDTO>, IDisposable
    {
        /// <summary>
        /// Fallback download address, used only when the application setting "OVADownloadAddress"
        /// is not present.
        /// </summary>
        private const string staticDlAddress = @"http://downloads.example/Repository/latest_versions/ixleVan-Virtual-Appliance_150.ova";

        private readonly WebServiceConnectionDTO _connection;
        /// <summary>
        /// Guards the State, TaskName and Error accessors; the fields behind them are also written
        /// directly from callbacks and step methods without taking this lock.
        /// </summary>
        private readonly object _SyncRoot = new object();

        /// <summary>
        /// Empty means no specific message was recorded, and Start then falls back to the caught
        /// exception's message when logging and raising OnError.
        /// </summary>
        private string _error = String.Empty;

        /// <summary>
        /// Filled by LeaseMonitorCompleted; it supplies the disk upload URL, the lease to complete,
        /// and the entity reference of the new VM that every later step acts on.
        /// </summary>
        private HttpNfcLeaseInfo _leaseInfo;
        private IProgressMonitor<HttpNfcLeaseInfo, Zalvitec.Vmware.Vim40.ManagedObjectReference> _leaseMonitor;
        /// <summary>
        /// Becomes true only after the disk upload and lease completion succeed; Start's cleanup
        /// uses it to choose between aborting the lease and removing the VM.
        /// </summary>
        private bool _isVaCreated;
        /// <summary>
        /// PowerOffVM does nothing unless this is true, so a VM this task never powered on is not
        /// powered off.
        /// </summary>
        private bool _vaPoweredOn;
        /// <summary>
        /// True once the guest reports an IP address; SetupPassword is skipped and Start raises a
        /// tools warning when it stays false.
        /// </summary>
        private bool _toolsStarted;
        private TaskInfoState _state;
        private string _taskName = String.Empty;
        /// <summary>
        /// Single handshake between the blocking step methods and the completion or error
        /// callbacks; reset before each asynchronous operation and set by its handlers.
        /// </summary>
        private ManualResetEvent _waitForReady = new ManualResetEvent(false);
        private Zalvitec.Vmware.OVAWrapper ovf;
        private VADeploymentDTO _deploymentDTO;
        private VirtualMachineNodeDTO _va;
        /// <summary>
        /// Time of the most recent download progress event; the download watchdog measures stalls
        /// from it, not from the download start.
        /// </summary>
        private DateTime _lastProgres;
        /// <summary>
        /// Last forwarded download percentage; it starts at -1 so that the first reported value,
        /// even 0, differs from it and is passed on.
        /// </summary>
        private int _dlProgress;

        public Guid TaskID { get; private set; }

        public string DownloadedOVAFileName { get; private set; }

        /// <summary>
        /// TaskID is taken from the deployment DTO, so it matches Result.VirtualApplianceId set in
        /// SetupResult.
        /// </summary>
        public DeployVATask(VADeploymentDTO deploymentDTO, WebServiceConnectionDTO ConnectionDTO)
        {
            _deploymentDTO = deploymentDTO;
            _connection = ConnectionDTO;
            TaskID = _deploymentDTO.ID;
        }

        #region Create VA methods

        /// <summary>
        /// Downloads the OVA into the folder held in FileLocation, then overwrites FileLocation
        /// with the full file path so that VerifyandCreateVA opens the downloaded file; when
        /// DownloadFile is false, FileLocation must already be the OVA path.
        /// </summary>
        private void DownloadOVAFromWeb()
        {
            if (!_deploymentDTO.DownloadFile)
            {
                return;
            }

            _dlProgress = -1;

            _taskName = ixleVanCommonStrings.VADDownloadOVA;
            ProgrssEvent(0);

            using (WebClient wc = new WebClient())
            {
                wc.DownloadProgressChanged += DownloadProgressChanged;
                wc.DownloadFileCompleted += DownloadFileCompleted;

                // Reset before the download starts so that an earlier signal cannot end the wait
                // below immediately.
                _waitForReady.Reset();
                _lastProgres = DateTime.Now;
                // This is a stall limit, not a total limit: a long download keeps going as long as
                // progress events arrive less than three minutes apart.
                TimeSpan maxWait = new TimeSpan(0, 3, 0); //waith for a progress change since last event

                string dlUrl = AppConfigHelper.GetValue("OVADownloadAddress", staticDlAddress);

                // The file name comes from the last URL segment; for example, a URL ending in
                // "/va.ova" with FileLocation "C:\dl" gives "C:\dl\va.ova".
                string fileName = System.IO.Path.GetFileName(dlUrl);
                string filePath = System.IO.Path.Combine(_deploymentDTO.FileLocation, fileName);

                _deploymentDTO.FileLocation = filePath;
                DownloadedOVAFileName = fileName;

                wc.DownloadFileAsync(new Uri(dlUrl), _deploymentDTO.FileLocation);

                // Polls in 10-second slices so the stall check can run between waits; the loop
                // ends only when DownloadFileCompleted sets the event, or it throws on a stall.
                while (true)
                {
                    if (_waitForReady.WaitOne(new TimeSpan(0, 0, 10)))
                        break;

                    if (DateTime.Now - _lastProgres >= maxWait)
                    {
                        _state = TaskInfoState.error;
                        Error = ixleVanCommonStrings.VADTimeoutWaitingForDownload;
                        // Throwing inside the using block still disposes the WebClient.
                        throw new Exception(_error);
                    }
                }
            }

            ProgrssEvent(100);
            if (OnCompleted != null)
            {
                OnCompleted(this, new ProgressEventArgs(_taskName, 100));
            }
        }

        /// <summary>
        /// Validates the OVA locally and on the server, builds an import spec for the chosen
        /// datastore, resource pool and network, and starts the import; the lease monitor returned
        /// by ImportvApp is stored for WaitForLeaseReady, which starts it.
        /// </summary>
        private void VerifyandCreateVA()
        {
            _taskName = ixleVanCommonStrings.VADValidateOVF;
            ProgrssEvent(0);

            ovf = new Zalvitec.Vmware.OVAWrapper(_deploymentDTO.FileLocation);

            if (!ovf.IsValid)
            {
                Error = "OVA File is not valid or does not exist.";
                throw new Exception(Error);
            }

            ProgrssEvent(10);
            OvfCreateImportSpecResult importSpec;

            // Both lookups go through the inventory cache and throw if the host's parent compute
            // resource is not cached.
            ResourcePoolNodeDTO pool = GetResourcePool(_deploymentDTO.SelectedHostNodeDTO);
            FolderNodeDTO folderDTO = GetFolderDTO(_deploymentDTO.SelectedHostNodeDTO);

            string ovfContent = ovf.GetOVFContents();
            if (!VirtualizationAccess.VirtualMachineManager(_connection).ValidateOVF(ovfContent))
            {
                Error = ixleVanCommonStrings.VADValidateOVFError;
                throw new Exception(Error);
            }

            // With no network selected, an empty reference ID and a non-distributed flag are
            // passed to CreateImportSpec.
            string portgroupReferenceID = string.Empty;
            bool isDvsPortGroup = false;
            if(_deploymentDTO.SelectedNetwork != null)
            {
                portgroupReferenceID = _deploymentDTO.SelectedNetwork.VirtualizationObjectRefID;

                // Only a distributed portgroup DTO can turn the flag on; any other network type
                // leaves it false.
                var dvsNetwork = _deploymentDTO.SelectedNetwork as DistributedVirtualPortgroupNetworkDTO;

                if(dvsNetwork != null)
                {
                    isDvsPortGroup = dvsNetwork.IsDvsPortGroup;
                }

            }
            importSpec = VirtualizationAccess.VirtualMachineManager(_connection).CreateImportSpec(ovfContent, _deploymentDTO.VAName, _deploymentDTO.VADatastore.VirtualizationObjectRefID, pool.VirtualizationObjectRefID, portgroupReferenceID, isDvsPortGroup);

            // Only the first import-spec error is put into the message.
            if (importSpec.error != null)
            {
                Error = String.Format(ixleVanCommonStrings.VADErrorCreating, importSpec.error[0].ToString());
                throw new Exception(Error);
            }

            _leaseMonitor = VirtualizationAccess.VirtualMachineManager(_connection).ImportvApp(_deploymentDTO.SelectedHostNodeDTO.VirtualizationObjectRefID, pool.VirtualizationObjectRefID, folderDTO.VirtualizationObjectRefID, importSpec.importSpec);

            ProgrssEvent(100);

            if (OnCompleted != null)
            {
                OnCompleted(this, new ProgressEventArgs(_taskName, 100));
            }
        }

        /// <summary>
        /// Starts the lease monitor and blocks for up to five minutes until its completion or error
        /// handler sets the shared event; on completion LeaseMonitorCompleted has already stored
        /// _leaseInfo.
        /// </summary>
        private void WaitForLeaseReady()
        {
            _taskName = ixleVanCommonStrings.VADCreateVA;

            _leaseMonitor.OnCompleted += LeaseMonitorCompleted;
            _leaseMonitor.OnProgressChanged += LeaseMonitorProgressChanged;
            _leaseMonitor.OnError += GenericVMTaskError;

            // Start runs on a pool thread while this thread waits with its own timeout.
            ThreadPool.QueueUserWorkItem(new WaitCallback((a) =>
            {
                _leaseMonitor.Start();
            }));

            _waitForReady.Reset();
            if (!_waitForReady.WaitOne(new TimeSpan(0, 5, 0)))
            {
                _state = TaskInfoState.error;
                _error = ixleVanCommonStrings.VADErrorLeaseTimeout;
                throw new Exception(Error);
            }

            // Lease progress events already use this step's name, because ProgrssEvent reads
            // TaskName.
            if (_leaseMonitor.State == "success")
            {
                if (OnCompleted != null)
                {
                    OnCompleted(this, new ProgressEventArgs(TaskName, 100));
                }
                _state = TaskInfoState.running;
                return;
            }

            // Error state can come from the monitor itself or from GenericVMTaskError; the
            // exception has no message, so Start reports the stored Error text instead.
            if (_leaseMonitor.State == "error" || _state == TaskInfoState.error)
            {
                _state = TaskInfoState.error;
                throw new Exception();
            }
        }

        /// <summary>
        /// Streams the virtual disk out of the OVA to the lease's first device URL and then
        /// completes the lease; a failure before _isVaCreated is set makes Start abort the lease
        /// rather than delete a VM.
        /// </summary>
        private void UploadDiskFile()
        {
            _taskName = ixleVanCommonStrings.VADUploadDiskFile;
            ProgrssEvent(0);
            using (System.IO.Stream ms = ovf.GetVirtualDiskStream())
            {
                // The host part of the device URL is "*" where the connection host name belongs,
                // so the upload goes to the host this task is connected to.
                string deviceUploadUrl = _leaseInfo.deviceUrl[0].url.Replace("*", _connection.Host);
                // The callback forwards upload percentages as this step's progress.
                VirtualizationAccess.DatastoreManager(_connection).WriteFile(deviceUploadUrl, ms, _leaseInfo.lease, DownLoadDiskFileProgress);
            }

            VirtualizationAccess.VirtualMachineManager(_connection).CompleteLease(_leaseInfo.lease);
            _isVaCreated = true;
            ProgrssEvent(100);

            if (OnCompleted != null)
            {
                OnCompleted(this, new ProgressEventArgs(_taskName, 100));
            }
        }

        /// <summary>
        /// Loads the newly created VM and optionally adds a scratch disk. It then sets the CPU
        /// count and memory size, waits for the reconfigure task, then disables DRS for the VM on
        /// its compute resource, waiting up to one minute for each task.
        /// </summary>
        private void ReconfigureVM()
        {
            _taskName = ixleVanCommonStrings.VADReconfigureVM;
            ProgrssEvent(0);

            _va = VirtualizationAccess.VirtualMachineManager(_connection).GetVirtualMachineByRefID(_leaseInfo.entity.Value, "4.0");
            DatastoreDTO newScratchDtatore = null;
            string scratchDatastoreName = string.Empty;
            Zalvitec.Vmware.Vim40.ManagedObjectReference datacenter = null;

            VirtualDeviceConfigSpec scratchDiskConfig = null;

            // A scratch disk is added only for replication appliances that have a scratch
            // datastore chosen.
            if (_deploymentDTO.ScratchDiskdatastore != null && _deploymentDTO.ReplicationVA)
            {
                VirtualDisk vdisk = new VirtualDisk();
                VirtualDiskFlatVer2BackingInfo vdiskInfo = new VirtualDiskFlatVer2BackingInfo();

                // The VM's folder name is taken as the second-to-last '/'-separated segment of the
                // first disk's stub file name, so that name must contain at least one '/'.
                string[] tokens = _va.Disks[0].BaseStubFileName.Split('/');
                string vaDir = tokens[tokens.Length - 2];

                // The disk's datastore is looked up by ID first and then by its object reference
                // ID; only the fallback path builds a datacenter reference, otherwise null is
                // passed to MakeDirectory.
                if (!_va.Datastores.TryGetValue(_va.Disks[0].DatastoreID, out newScratchDtatore))
                {
                    newScratchDtatore = _va.Datastores[_va.Disks[0].DatastoreVirtualizationObjectRefID];
                    datacenter = new Zalvitec.Vmware.Vim40.ManagedObjectReference()
                    {
                        type = "Datacenter",
                        Value = InventoryCache.Get().GetDatacenter(_deploymentDTO.SelectedHostNodeDTO)
                    };
                }
                scratchDatastoreName = newScratchDtatore.Name;
                string dataStorePath;

                string newDatastoreName = _deploymentDTO.ScratchDiskdatastore.Name;

                // Builds a datastore path of the form "[name]folder"; for a scratch datastore
                // "ds2" and folder "va1", the disk file becomes "[ds2]va1/<VAName>-Scratch.vmdk".
                dataStorePath = "[" + newDatastoreName + "]" + vaDir;

                vdiskInfo.fileName = dataStorePath + "/" + _deploymentDTO.VAName + "-Scratch.vmdk";
                vdiskInfo.diskMode = "persistent";
                vdisk.backing = vdiskInfo;
                vdisk.capacityInKB = _deploymentDTO.ScratchDiskSizeInKB;
                VirtualDevice newScratch = new VirtualDevice();

                newScratch = vdisk;

                newScratch.controllerKey = 1000;
                newScratch.controllerKeySpecified = true;

                newScratch.unitNumber = 15;
                newScratch.unitNumberSpecified = true;
                // The new device key is one above the first disk's key.
                newScratch.key = _va.Disks[0].DeviceKey + 1;
                scratchDiskConfig = new VirtualDeviceConfigSpec();
                scratchDiskConfig.device = newScratch;
                scratchDiskConfig.fileOperation = VirtualDeviceConfigSpecFileOperation.create;
                scratchDiskConfig.fileOperationSpecified = true;
                scratchDiskConfig.operation = VirtualDeviceConfigSpecOperation.add;
                scratchDiskConfig.operationSpecified = true;


                // The folder is created only when the scratch datastore differs from the one
                // holding the first disk, where the folder already exists.
                if (newDatastoreName != scratchDatastoreName)
                {
                    VirtualizationAccess.HostManager(_connection).MakeDirectory(dataStorePath, datacenter, true);
                }
                ProgrssEvent(30);
            }

            // Only the CPU count, memory size and, when present, the scratch disk addition are
            // changed.
            VirtualMachineConfigSpec config = new VirtualMachineConfigSpec();
            {
                config.numCPUs = _deploymentDTO.CPUAllocation;
                config.numCPUsSpecified = true;
                config.memoryMB = _deploymentDTO.MemorySizeInMB;
                config.memoryMBSpecified = true;
            }

            if (scratchDiskConfig != null)
            {
                config.deviceChange = new[] { scratchDiskConfig };
            }

            // Copies the lease entity, typed for the 4.0 API, into the reference type that
            // ReconfigureVm takes.
            ManagedObjectReference moRef = new ManagedObjectReference() { type = _leaseInfo.entity.type, Value = _leaseInfo.entity.Value };
            var vmTask = VirtualizationAccess.VirtualMachineManager(_connection).ReconfigureVm(moRef, config);
            vmTask.OnCompleted += GenericVMTaskCompleted;
            vmTask.OnError += GenericVMTaskError;

            _waitForReady.Reset();
            vmTask.Start();
            ProgrssEvent(60);

            // On timeout this raises OnError itself and then throws; Start's catch then raises
            // OnError a second time with the same Error text.
            if (!_waitForReady.WaitOne(new TimeSpan(0, 1, 0)))
            {
                _state = TaskInfoState.error;
                _error = ixleVanCommonStrings.VADErrorReconfigTimeout;
                if (OnError != null)
                {
                    OnError(this, new TaskErrorEventArgs(_taskName, Error));
                }
                throw new Exception();
            }

            // GenericVMTaskError sets _state before signalling, so this check sees a failed task
            // even though the wait succeeded.
            if (_state == TaskInfoState.error)
            {
                throw new Exception();
            }

            ProgrssEvent(75);

            //setup DRS
            InventoryNodeDTO node = InventoryCache.Get().FindNodeByConnection(_deploymentDTO.SelectedHostNodeDTO.ParentVirtualizationObjectRefID, _deploymentDTO.SelectedHostNodeDTO.ConnectionName);
            // The node is the host's parent compute resource; false is passed as the DRS state for
            // this VM's entity there.
            var monitor = VirtualizationAccess.VirtualMachineManager(_connection).SetDRSState(false, node.VirtualizationObjectRefID, _leaseInfo.entity.Value);
            monitor.OnCompleted += GenericVMTaskCompleted;
            monitor.OnError += GenericVMTaskError;

            _waitForReady.Reset();
            monitor.Start();
            ProgrssEvent(85);

            if (!_waitForReady.WaitOne(new TimeSpan(0, 1, 0)))
            {
                _state = TaskInfoState.error;
                _error = ixleVanCommonStrings.VADErrorReconfigTimeout;
                if (OnError != null)
                {
                    OnError(this, new TaskErrorEventArgs(_taskName, Error));
                }
                throw new Exception();
            }

            if (_state == TaskInfoState.error)
            {
                throw new Exception();
            }
            ProgrssEvent(100);

            if (OnCompleted != null)
            {
                OnCompleted(this, new ProgressEventArgs(_taskName, 100));
            }
        }

        /// <summary>
        /// Powers on the new VM and waits up to one minute; _vaPoweredOn is set only after success,
        /// so the power-off during cleanup is skipped when power-on did not finish.
        /// </summary>
        private void PowerOnVM()
        {
            _taskName = ixleVanCommonStrings.VADPowerOn;
            ProgrssEvent(0);

            IProgressMonitor task = VirtualizationAccess.VirtualMachineManager(_connection).PowerOnByRefID(_leaseInfo.entity.Value);
            task.OnCompleted += GenericVMTaskCompleted;
            task.OnError += GenericVMTaskError;
            // Progress of 50 is reported before the task is started.
            ProgrssEvent(50);

            _waitForReady.Reset();
            task.Start();

            if (!_waitForReady.WaitOne(new TimeSpan(0, 1, 0)))
            {
                _state = TaskInfoState.error;
                _error = ixleVanCommonStrings.VADErrorPowerOn;
                if (OnError != null)
                {
                    OnError(this, new TaskErrorEventArgs(_taskName, _error));
                }
                throw new Exception();
            }

            if (_state == TaskInfoState.error)
            {
                throw new Exception();
            }

            ProgrssEvent(100);
            _vaPoweredOn = true;

            if (OnCompleted != null)
            {
                OnCompleted(this, new ProgressEventArgs(_taskName, 100));
            }
        }

        /// <summary>
        /// Mounts the tools disk and then polls the VM every 10 seconds until it reports a guest IP
        /// address or the time limit passes; a non-empty guest IP is taken as the sign that tools
        /// are running.
        /// </summary>
        private void WaitForToolsInstallation()
        {
            _taskName = ixleVanCommonStrings.VADInstallTools;
            ProgrssEvent(0);

            VirtualizationAccess.VirtualMachineManager(_connection).MountToolsDisk(_leaseInfo.entity);
            ProgrssEvent(15);

            DateTime startDateTime = DateTime.Now;
            // The time limit in minutes comes from configuration and defaults to 4.
            int minutes = (int)AppConfigHelper.GetValue("vmWareToolsStartTime", 4);
            TimeSpan maxTime = new TimeSpan(0, minutes, 0);
            _toolsStarted = false;

            // Spreads the remaining 85 percent over six polls per minute; with 4 minutes each poll
            // adds 85/24 ≈ 3.54, so the second poll reports (int)(3.54 × 2 + 15) = 22.
            double barStep = (85) / (6.0 * minutes);
            int dotNumber = 1;

            // The time check runs before the 10-second sleep, so the loop can overrun the limit by
            // up to one poll.
            while (DateTime.Now - startDateTime < maxTime && !_toolsStarted)
            {
                _va = VirtualizationAccess.VirtualMachineManager(_connection).GetVirtualMachineByRefID(_leaseInfo.entity.Value, "4.0");

                // A missing VM and an empty guest IP are both treated as not ready yet.
                if (_va == null || String.IsNullOrEmpty(_va.GuestIpAddress))
                {
                    System.Threading.Thread.Sleep(10000);
                    ProgrssEvent((int)(barStep * dotNumber + 15));
                    dotNumber++;
                    continue;
                }
                _toolsStarted = true;
            }

            // A tools timeout is fatal only when RemoveVAOnToolTimeout is true; otherwise
            // deployment goes on and Start raises a separate OnError after the remaining steps.
            if (!_toolsStarted && AppConfigHelper.GetValue("RemoveVAOnToolTimeout", false))
            {
                _state = TaskInfoState.error;
                _error = ixleVanCommonStrings.VADErrorInstallTools;
                throw new Exception(_error);
            }

            ProgrssEvent(100);

            if (OnCompleted != null)
            {
                OnCompleted(this, new ProgressEventArgs(_taskName, 100));
            }
        }

        /// <summary>
        /// Changes the root password over SSH, logging in with the original password; this needs
        /// the guest IP found by WaitForToolsInstallation.
        /// </summary>
        private void SetupPassword()
        {
            //if _tolos did not start pasword setup can not be completed, so skip this step
            if (!_toolsStarted)
            {
                return;
            }

            _taskName = ixleVanCommonStrings.VADSetupPassword;
            ProgrssEvent(0);

            // When both passwords are equal, no SSH connection is made and the step just reports
            // completion.
            if (_deploymentDTO.OriginalPassword != _deploymentDTO.Password)
            {
                SshShellCommandContext context = new SshShellCommandContext(_va.GuestIpAddress, "root", _deploymentDTO.OriginalPassword);

                using (SshAdapter adapter = new SshAdapter(context))
                {
                    ProgrssEvent(50);

                    ShellCommandChPasswd command = new ShellCommandChPasswd("root", _deploymentDTO.Password);
                    // The command's outcome is not inspected here, so the step reports 100 percent
                    // regardless.
                    adapter.ExecuteNoThrow(command);
                }
            }

            ProgrssEvent(100);

            if (OnCompleted != null)
            {
                OnCompleted(this, new ProgressEventArgs(_taskName, 100));
            }
        }

        /// <summary>
        /// Leaves the appliance running when PowerOnVA is set; otherwise it powers it off, which
        /// PowerOffVM does only if this task powered it on.
        /// </summary>
        private void SetPowerState()
        {
            if (!_deploymentDTO.PowerOnVA)
            {
                _taskName = ixleVanCommonStrings.VADPowerOff;
                ProgrssEvent(0);
                PowerOffVM();
                ProgrssEvent(100);

                if (OnCompleted != null)
                {
                    OnCompleted(this, new ProgressEventArgs(_taskName, 100));
                }
            }
        }

        private void Cancel()
        {
            if (OnCancel != null)
            {
                OnCancel(this, new TaskCancelEventArgs("Create VA"));
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Each event carries the current TaskName, so listeners can tell which step a percentage
        /// belongs to.
        /// </summary>
        private void ProgrssEvent(Int32 progress)
        {
            if (OnProgressChanged != null)
            {
                OnProgressChanged(this, new ProgressEventArgs(TaskName, progress));
            }
        }

        /// <summary>
        /// Stores the lease information before setting the event, so WaitForLeaseReady can read it
        /// as soon as it wakes.
        /// </summary>
        private void LeaseMonitorCompleted(object sender, ProgressEventArgs e)
        {
            _leaseInfo = _leaseMonitor.Result;
            _waitForReady.Set();
        }

        private void LeaseMonitorProgressChanged(object sender, ProgressEventArgs e)
        {
            ProgrssEvent(e.Value);
        }

        /// <summary>
        /// Shared error handler for VM tasks: records the message and error state, then wakes the
        /// waiting step, which checks _state.
        /// </summary>
        private void GenericVMTaskError(object sender, TaskErrorEventArgs e)
        {
            Error = e.Message;
            _state = TaskInfoState.error;
            _waitForReady.Set();
        }

        private void DownLoadDiskFileProgress(int progress)
        {
            ProgrssEvent(progress);
        }

        /// <summary>
        /// Completion only signals; the waiting step treats anything other than an error state as
        /// success.
        /// </summary>
        private void GenericVMTaskCompleted(object sender, ProgressEventArgs e)
        {
            _waitForReady.Set();
        }

        /// <summary>
        /// Wakes the polling loop in DownloadOVAFromWeb.
        /// </summary>
        private void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            _waitForReady.Set();
        }

        /// <summary>
        /// Every event resets the stall timer, but only changed percentages are forwarded; for
        /// example, events of 37, 37 and 38 report 37 and then 38.
        /// </summary>
        private void DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            _lastProgres = DateTime.Now;
            if (_dlProgress != e.ProgressPercentage)
            {
                ProgrssEvent(e.ProgressPercentage);
                _dlProgress = e.ProgressPercentage;
            }
        }

        #endregion

        #region Helpers

        //This method will identify DataCenter -> Folder
        private FolderNodeDTO GetFolderDTO(HostSystemNodeDTO node)
        {
            // Starts at the host's parent compute resource and climbs through parents until it
            // reaches a datacenter, whose VM folder is returned.
            var computeResource = InventoryCache.Get().FindNodeByConnection(node.ParentVirtualizationObjectRefID, node.ConnectionName);
            if (computeResource == null)
            {
                Logger.Get().WriteError("DeployOVA-Unable to determine ComputeResourceDTO");
                throw new Exception(ixleVanCommonStrings.VAErrorInventoryCorrupted);
            }

            var localNode = computeResource;
            do
            {
                // The compute resource itself is never tested; the first node examined is its
                // parent.
                localNode = InventoryCache.Get().FindNodeByConnection(localNode.ParentVirtualizationObjectRefID, node.ConnectionName);
            }
            while (!(localNode is DatacenterNodeDTO));

            return ((DatacenterNodeDTO)localNode).VmFolder;
        }

        //This method will identify a valid ResourcePool DataCenter -> Host -> ResourcePool
        private ResourcePoolNodeDTO GetResourcePool(HostSystemNodeDTO node)
        {
            // Search order is the first resource pool under the compute resource, then one
            // directly under the host, then one under any host below the compute resource; the
            // result is null if none is found.
            var computeResource = InventoryCache.Get().FindNodeByConnection(node.ParentVirtualizationObjectRefID, node.ConnectionName);
            if (computeResource == null)
            {
                Logger.Get().WriteError("DeployOVA-Unable to determine ComputeResourceDTO");
                throw new Exception(ixleVanCommonStrings.VAErrorInventoryCorrupted);
            }

            var defaultPool = computeResource.Children.Where(child => child is ResourcePoolNodeDTO).FirstOrDefault();
            if (defaultPool == null)
            {
                defaultPool = node.Children.Where(child => child is ResourcePoolNodeDTO).FirstOrDefault();
            }

            var localNode = defaultPool;
            if (localNode == null)
            {
                // Stops at the first host child that has a resource pool.
                foreach (InventoryNodeDTO child in computeResource.Children)
                {
                    if (child is HostSystemNodeDTO)
                    {
                        localNode = child.Children.Where(subChild => subChild is ResourcePoolNodeDTO).FirstOrDefault();
                    }

                    if (localNode != null)
                    {
                        break;
                    }
                }
            }

            return (ResourcePoolNodeDTO)localNode;
        }

        /// <summary>
        /// Powers off the VM only when this task powered it on, waiting up to one minute; it throws
        /// TaskFailedException on timeout or task error and disposes the monitor either way.
        /// </summary>
        private void PowerOffVM()
        {
            if (_vaPoweredOn)
            {
                IProgressMonitor monitor = VirtualizationAccess.VirtualMachineManager(_connection).PowerOffByRefID(_leaseInfo.entity.Value);

                try
                {
                    bool taskFailed = false;
                    TaskErrorEventArgs errorArgs = null;

                    // The handlers only record the outcome in locals, so the exception is thrown
                    // on this thread after the wait ends.
                    monitor.OnError += (sender, e) =>
                    {
                        taskFailed = true;
                        errorArgs = e;

                        Logger.Get().WriteWarning("DeployOVATask : PowerOff VA -> Error encountered, Reason: {0}", e.Message);
                        _waitForReady.Set();
                    };

                    monitor.OnCompleted += (sender, e) =>
                    {
                        _waitForReady.Set();
                        // We powered-off successfully so go ahead and set the flag
                        _vaPoweredOn = false;
                    };

                    _waitForReady.Reset();
                    monitor.Start();

                    // If the timeout expired, fail this.
                    if (!_waitForReady.WaitOne(new TimeSpan(0, 1, 0)))
                    {
                        throw new TaskFailedException("DeployOVATask : PowerOff VA -> Time out.");
                    }

                    if (taskFailed)
                    {
                        throw new TaskFailedException(errorArgs.Message);
                    }
                }
                finally
                {
                    if (monitor != null)
                        monitor.Dispose();
                }
            }
        }

        /// <summary>
        /// Removes the VM created by this task, using the same wait-and-throw pattern as
        /// PowerOffVM; the power-off comes first and throws if it fails, so the destroy task is
        /// then never started.
        /// </summary>
        private void RemoveVM()
        {
            // Power off first.
            PowerOffVM();

            var mObj = new ManagedObjectReference()
            {
                Value = _leaseInfo.entity.Value,
                type = _leaseInfo.entity.type,
            };

            IProgressMonitor monitor = VirtualizationAccess.VirtualMachineManager(_connection).DestroyVMByMobRef(mObj);

            try
            {
                bool taskFailed = false;
                TaskErrorEventArgs errorArgs = null;

                monitor.OnError += (sender, e) =>
                {
                    taskFailed = true;
                    errorArgs = e;

                    Logger.Get().WriteWarning("DeployOVATask : Delete VA -> Error encountered, Reason: {0}", e.Message);
                    _waitForReady.Set();
                };

                monitor.OnCompleted += (sender, e) =>
                {
                    _waitForReady.Set();
                };

                _waitForReady.Reset();
                monitor.Start();

                // If the timeout expired, fail this.
                if (!_waitForReady.WaitOne(new TimeSpan(0, 1, 0)))
                {
                    throw new TaskFailedException("DeployOVATask : Delete VA -> Time out.");
                }

                if (taskFailed)
                {
                    throw new TaskFailedException(errorArgs.Message);
                }
            }
            finally
            {
                if (monitor != null)
                    monitor.Dispose();
            }
        }

        #endregion

        #region IProgressMonitor<VirtualApplianceDTO> Members

        public event EventHandler<ProgressEventArgs> OnProgressChanged;

        public event EventHandler<ProgressEventArgs> OnCompleted;

        public event EventHandler<TaskErrorEventArgs> OnError;

        public event EventHandler<TaskCancelEventArgs> OnCancel;

        /// <summary>
        /// Runs all steps synchronously on the calling thread. The order matters because each step
        /// reads what an earlier one stored: FileLocation, _leaseMonitor, _leaseInfo, _va and
        /// _toolsStarted.
        /// </summary>
        public void Start()
        {
            Logger.Get().EnterMethod("DeployVA");
            _state = TaskInfoState.running;

            try
            {
                DownloadOVAFromWeb();
                // Covers the case where no download happened, deriving the name from the path that
                // was supplied.
                DownloadedOVAFileName = System.IO.Path.GetFileName(_deploymentDTO.FileLocation);
                VerifyandCreateVA();
                WaitForLeaseReady();
                UploadDiskFile();
                ReconfigureVM();
                PowerOnVM();
                WaitForToolsInstallation();
                SetupPassword();
                SetPowerState();

                // The non-fatal tools timeout: OnError is raised, yet the task is still marked a
                // success and Result is built.
                if (!_toolsStarted && !AppConfigHelper.GetValue("RemoveVAOnToolTimeout", false) && OnError != null)
                {
                    OnError(this, new TaskErrorEventArgs(ixleVanCommonStrings.VADInstallTools, ixleVanCommonStrings.VADErrorInstallTools));
                }

                _state = TaskInfoState.success;
                SetupResult();
            }
            catch (Exception ex)
            {
                // Stored Error text is preferred because several steps throw exceptions without a
                // message.
                Logger.Get().WriteError("Error creating VA:{0}:ex:{1}", this._deploymentDTO.VAName, String.IsNullOrEmpty(_error) ? ex.Message : _error);
                _state = TaskInfoState.error;

                if (OnError != null)
                {
                    OnError(this, new TaskErrorEventArgs(_taskName, String.IsNullOrEmpty(_error) ? ex.Message : _error));
                }
            }
            finally
            {
                try
                {
                    // The lease is aborted only if the upload never completed; a null
                    // ManagedObject means the import never started.
                    if (!_isVaCreated)
                    {
                        if (_leaseMonitor != null &&
                            _leaseMonitor.ManagedObject != null)
                        {
                            VirtualizationAccess.VirtualMachineManager(_connection).AbortLease(_leaseMonitor.ManagedObject);
                        }
                    }

                    // A VM that was created but whose deployment failed later is powered off if
                    // needed and then destroyed.
                    if (_isVaCreated && _state == TaskInfoState.error)
                    {
                        RemoveVM();
                    }
                }
                catch (Exception e1)
                {
                    Logger.Get().WriteError(String.Format("Error Aborting va destruction:{0}", e1));
                }

                Logger.Get().LeaveMethod("DeployVA");
            }
        }

        /// <summary>
        /// Builds the result from the deployment settings: ClusterDefault is the inverse of
        /// VAonHost, and the UUID comes from the VM state last loaded into _va.
        /// </summary>
        private void SetupResult()
        {
            Result = new VirtualApplianceDTO();
            Result.ClusterDefault = !_deploymentDTO.VAonHost;
            // The IP override is passed on only when the override flag is set, and is empty
            // otherwise.
            Result.IPAddressOverride = (_deploymentDTO.IPAddressOverriden) ? _deploymentDTO.IPAddress : String.Empty;
            Result.Name = _deploymentDTO.VAName;
            Result.RootPassword = _deploymentDTO.Password;
            Result.VirtualApplianceUUID = _va.UUID;
            Result.VirtualApplianceId = _deploymentDTO.ID;

            // The single connection entry carries only the selected host's name.
            VirtualApplianceConnectionDTO conn = new VirtualApplianceConnectionDTO();
            conn.HostName = _deploymentDTO.SelectedHostNodeDTO.Name;

            Result.VAConnections = new List<VirtualApplianceConnectionDTO>();
            Result.VAConnections.Add(conn);
        }

        public VirtualApplianceDTO Result
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns the enum member name, such as "running", "error" or "success".
        /// </summary>
        public string State
        {
            get
            {
                lock (_SyncRoot)
                {
                    return Enum.GetName(typeof(TaskInfoState), _state);
                }
            }
        }

        public string TaskName
        {
            get
            {
                lock (_SyncRoot)
                {
                    return _taskName;
                }
            }
        }

        public String Error
        {
            get
            {
                lock (_SyncRoot)
                {
                    return _error;
                }
            }

            private set
            {
                lock (_SyncRoot)
                {
                    _error = value;
                }
            }
        }

        /// <summary>
        /// Always returns an empty string.
        /// </summary>
        public String ResultMoRefId
        {
            get
            {
                lock (_SyncRoot)
                {
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// Releases the shared event that every step waits on.
        /// </summary>
        public void Dispose()
        {
            _waitForReady.Close();
        }

        #endregion
    }
}
