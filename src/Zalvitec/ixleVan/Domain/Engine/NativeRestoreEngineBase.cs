/*
 * Restores a virtual machine from a backup save point onto a target host. Start runs a fixed
 * sequence: it reads host details, checks the host's connection and version, and builds a
 * version-specific restore config from the saved VM configuration. It then finds and locks any
 * same-named VM, powers that VM off when overwriting, checks datastore space and recreates the VM.
 * Next it writes disks by trying each transport in the job's list until one succeeds, then resets
 * change tracking, powers the VM on and records an event. Subclasses supply disk copying and path
 * translation; GetFileMapNewVmdkTuples pairs backup file maps with disks of the recreated VM for
 * them.
 */
namespace Zalvitec.ixleVan.Domain.Engine
{
    using Autofac;
    using AutoMapper;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using Zalvitec;
    using Zalvitec.BET.Interfaces;
    using Zalvitec.Common;
    using Zalvitec.Common.Exceptions.Shell;
    using Zalvitec.Common.FileSystem.Unix;
    using Zalvitec.Common.Types;
    using Zalvitec.Core.Domain.Vmware;
    using Zalvitec.Loggers;
    using Zalvitec.Logging;
    using Zalvitec.Shell;
    using Zalvitec.Shell.DependencyManagement;
    using Zalvitec.Shell.Interfaces;
    using Zalvitec.TaskFramework;
    using Zalvitec.ixleVan.Database.DataManager.Interface;
    using Zalvitec.ixleVan.Domain.Engine.HotAdd;
    using Zalvitec.ixleVan.Exceptions.Domain;
    using Zalvitec.ixleVan.Exceptions.Facade;
    using Zalvitec.ixleVan.Facade.Arguments;
    using Zalvitec.ixleVan.Facade.DTO;
    using Zalvitec.ixleVan.Facade.Enumerations;
    using Zalvitec.ixleVan.Facade.Interfaces;
    using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
    using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
    using Zalvitec.ixleVan.Facade.Jobs;
    using Zalvitec.ixleVan.Facade.Repositories;
    using Zalvitec.ixleVan.Facade.VirtualMachine;
    using Zalvitec.ixleVan.Localization.Properties;
    using Zalvitec.ixleVan.VirtualizationService;
    using Zalvitec.ixleVan.VirtualizationService.Vmware;
    using Zalvitec.Vmware.Vim;
    using Zalvitec.Vmware.Vim20;
    using ExecutionContext = Zalvitec.Shell.DependencyManagement.ExecutionContext;
    using ManagedObjectReference = Zalvitec.Vmware.Vim20.ManagedObjectReference;
    using VirtualMachineDisk = Zalvitec.ixleVan.Facade.VirtualMachine.VirtualMachineDisk;

    /// <summary>
    /// Holds the restore state shared by Start and its helpers. _restoreConfig is set by
    /// GetVmConfigInfo and _restoredVmBE only after the config restore completes, so most helpers
    /// assume Start has reached those points before they run.
    /// </summary>
    internal abstract class NativeRestoreEngineBase : RestoreEngineBase
    {
        /// <summary>
        /// Read once per instance from application configuration and defaults to false. When true,
        /// RunRestoreDiskCommands puts San and HotAdd into the transport list, and
        /// RunSanShellCommand attempts SAN even when the local machine is not physical.
        /// </summary>
        private readonly bool _forceSanAndHotAdd = AppConfigHelper.GetValue("ForceSanAndHotAdd", false);

        /// <summary>
        /// Stays null until Start assigns it after the restored config is verified. The VmToDestroy
        /// setter and DestroyRestoredVm both test it, so assigning it earlier would change which VM
        /// gets cleaned up.
        /// </summary>
        protected IVirtualMachineNodeBE _restoredVmBE;

        /// <summary>
        /// Same-named VM already registered on the target host, or null. When set, it is locked
        /// against vMotion for the whole run, its disk capacity is counted as reclaimed space, and
        /// a cancel does not destroy anything.
        /// </summary>
        protected IVirtualMachineNodeBE _existingVmBE;

        /// <summary>
        /// Chosen by GetVmConfigInfo from the concrete type of the saved configuration. Later steps
        /// dereference it without null checks, so GetVmConfigInfo must run before them.
        /// </summary>
        protected RestoreVmConfigBase _restoreConfig;

        /// <summary>
        /// XML text of the saved configuration, captured for every config type but written to the
        /// debug log only for the two newest types.
        /// </summary>
        protected string _vmConfigXml;

        private readonly IRepositoryDataManager _repositoryData;

        protected List<string> _modifiedFiles = new List<string>();

        /// <summary>
        /// Fallback target for DestroyRestoredVm while _restoredVmBE is still null.
        /// </summary>
        private IVirtualMachineNodeBE _vmToDestroyBE;
        /// <summary>
        /// Matches a parenthesised "(bus:unit)" pair whose digit runs may be empty. For an ID such
        /// as "SCSI(0:1)" the match is "(0:1)", which callers trim to "0:1" before comparing.
        /// </summary>
        public const string SCSI_REGEX = @"\(\d*:\d*\)";

        internal NativeRestoreEngineBase(IRestoreJobTaskBE restoreJobTaskBE, IUserLogger taskUserLogger,
                                         IRepositoryDataManager repositoryData, IAdapterFactory adapterFactory,
                                         IDependencyManagers dependencyManagers)
            : base(restoreJobTaskBE, taskUserLogger, adapterFactory, dependencyManagers)
        {
            // Used only by SetRestoreEvent to look up the source repository's name.
            _repositoryData = repositoryData;
        }

        /// <summary>
        /// Registers the DTO mappings when the type is first used; Start registers them again at
        /// the beginning of each run.
        /// </summary>
        static NativeRestoreEngineBase()
        {
            DtoMapper.CreateMaps();
        }

        public bool ShouldOverwrite
        {
            get { return base.ShouldOverwrite; }
        }

        public RestoreSavePointBaseDTO RestoreSavePoint
        {
            get { return _targetVmSavePoint; }
        }

        public IHostSystemNodeBE TargetHostBE
        {
            get { return _targetHostBE; }
        }

        public IVirtualMachineNodeBE ExistingVmBE
        {
            get { return _existingVmBE; }
        }

        /// <summary>
        /// The setter ignores assignments once _restoredVmBE is set. After that point the verified
        /// restored VM always takes precedence as the VM to destroy.
        /// </summary>
        public IVirtualMachineNodeBE VmToDestroy
        {
            get { return _vmToDestroyBE; }
            set
            {
                if (_restoredVmBE == null)
                {
                    _vmToDestroyBE = value;
                }
            }
        }

        public override void Start()
        {
            // The task object reports progress for the whole run and is disposed when Start
            // leaves. The field copy lets the finally block reuse it for cleanup.
            using (RunRestoreTask task = new RunRestoreTask(RestoreJobTaskBE))
            {
                _currentRestoreTask = task;

                try
                {
                    //check for Canceled Status
                    if (IsCanceled)
                    {
                        // Returning here still runs the finally block, which unhooks handlers and
                        // may destroy the restored VM; the same holds for every cancel return
                        // below.
                        UserLogger.WriteMessage(string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 30));
                        return;
                    }

                    DtoMapper.CreateMaps();

                    // Handlers hooked here are unhooked in the finally block, whether the run
                    // succeeds, fails or is canceled.
                    RestoreJobTaskBE.HookupTaskHandlers(task);

                    // The third argument of ExecuteTask is the progress weight credited to that
                    // step.
                    ExecuteTask(_targetHostBE.RetrieveConnectionInfos, task, 5);

                    ExecuteTask(_targetHostBE.RetrieveFullProperties, task, 5);

                    //check for Canceled Status
                    if (IsCanceled)
                    {
                        UserLogger.WriteMessage(string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 40));
                        return;
                    }

                    // Refuses to touch a host that is not connected before any configuration is
                    // read.
                    if ((_targetVmSavePoint).RestoreTargetHost.ConnectionState !=
                        HostConnectionStateTypes.Connected)
                    {
                        throw new HostInvalidConnectionStateException(((_targetVmSavePoint)).RestoreTargetHost.Name);
                    }

                    // Version parsing needs at least a major and minor part; "5.1.0" compares as
                    // greater than 5.0.0. Restore is refused when such a host has a management
                    // server IP and its parent reference ID equals the literal shown.
                    if ((new System.Version((_targetVmSavePoint).RestoreTargetHost.Version) >=
                         new System.Version(5, 0, 0)) &&
                        (!((_targetVmSavePoint).RestoreTargetHost.ManagementServerIp.Equals(string.Empty)) &&
                         ((_targetVmSavePoint).RestoreTargetHost).ParentVirtualizationObjectRefID.Equals("ha-compute-res")))
                    {
                        throw new HostIsNotManagedByVCException(
                            string.Format(
                                ixleVanCommonStrings.HostIsNotManagedByVCException, (_targetVmSavePoint).RestoreTargetHost.Name,
                                ixleVanCommonStrings.Restore));
                    }
                    // Must precede the version check below because it is what sets _restoreConfig.
                    ExecuteTask(GetVmConfigInfo, task, 5);

                    // Takes the first dot-separated part, so "4.1.0" gives 4; a non-numeric part
                    // throws FormatException.
                    int hostVersionMajor = int.Parse(((_targetVmSavePoint)).RestoreTargetHost.Version.Split('.')[0]);

                    // Example: a config whose version number is 7, restored to a host reporting
                    // "3.5" (major 3), is rejected here.
                    if (_restoreConfig.VersionNumber >= 7 && hostVersionMajor < 4)
                        throw new Exception(ixleVanCommonStrings.CannotRestoreVesion7ToEsx3);

                    // FindExistingVm throws for the conflicting cases it detects; a null result
                    // means no VM with this name is registered on the target host.
                    _existingVmBE =
                        FindExistingVm(((_targetVmSavePoint)).RestoreTargetHost,
                                       ((_targetVmSavePoint)).MachineName);

                    if (_existingVmBE!=null)
                    {
                        // The type tests use exact type equality, not "is". Any configuration that
                        // is neither of the two named classes is cast to the base config class,
                        // and that cast throws if the object is not one.
                        bool isExistingVmATemplate =
                                _existingVmBE.VMConfiguration.GetType() ==
                                typeof (VMwareConfig40)
                                    ? ((VMwareConfig40) _existingVmBE.VMConfiguration).VMConfig.template
                                    : _existingVmBE.VMConfiguration.GetType() ==
                                      typeof (VMwareConfig50)
                                          ? ((VMwareConfig50) _existingVmBE.VMConfiguration).VMConfig.template
                                          : ((VMwareConfig) _existingVmBE.VMConfiguration).VMConfig.template;

                        if (isExistingVmATemplate)
                        {
                            // An existing template is converted to a virtual machine on the target
                            // host before its properties are refreshed.
                            _existingVmBE.MarkAsVirtualMachine(_targetHostBE);
                        }

                        _existingVmBE.ParentHostSystemNodeBE = _targetHostBE;

                        _existingVmBE.RetrieveFullProperties(task);

                        // The matching unlock in the finally block runs whenever _existingVmBE is
                        // set, including after an exception thrown later in the run.
                        LockVmforvMotion(true, _existingVmBE);
                    }

                    // Either powers off a running existing VM (overwrite) or throws; otherwise it
                    // simply credits the step's weight.
                    CheckVmPowerState(task, 5);

                    //check for Canceled Status
                    if (IsCanceled)
                    {
                        UserLogger.WriteMessage(string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 50));
                        return;
                    }

                    // Runs after the existing VM is known, because that VM's disks are subtracted
                    // as reclaimed space.
                    ExecuteTask(CheckSpaceRequirements, task, 5);

                    //check for Canceled Status
                    if (IsCanceled)
                    {
                        UserLogger.WriteMessage(string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 60));
                        return;
                    }

                    // Acts only when no existing VM was found and the primary datastore is NAS; it
                    // moves the old folder aside before the VM is recreated.
                    OverwriteUnregisteredVm();

                    ExecuteTask(RestoreVmConfig, task, 15);

                    // Subscribers receive the new VM's UUID and its folder path, plus the host
                    // type and connection. The path uses the datastore-name form when the path
                    // UUID is empty and the UUID form otherwise.
                    OnVmCreated(this, new VmTargetCreatedEventArgs(_restoreConfig.RestoredVmBE.UUID,
                                                                   string.IsNullOrEmpty(_restoreConfig.RestoredVmBE.Path.UUID)
                                                                       ?
                                                                           _restoreConfig.RestoredVmBE.Path.ParentDirectory.
                                                                       AsDatastoreNameUnixPath()
                                                                       :
                                                                           _restoreConfig.RestoredVmBE.Path.ParentDirectory.
                                                                       AsDatastoreUuidUnixPath(),
                                                                   _restoreConfig.RestoredVmBE.ParentHostSystemNodeBE.
                                                                       GetHostType(),
                                                                   _restoreConfig.RestoredVmBE.ParentHostSystemNodeBE.
                                                                       HostConnection));

                    //check for Canceled Status
                    if (IsCanceled)
                    {
                        UserLogger.WriteMessage(string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 65));
                        return;
                    }

                    // Polls once per second. The loop has no timeout and does not check
                    // IsCanceled, so it exits only when the config reports completion.
                    while (!_restoreConfig.IsComplete)
                    {
                        Thread.Sleep(1000);
                    }

                    _restoreConfig.VerifyConfiguration(UserLogger);

                    // Assigned only here. From now on the VmToDestroy setter has no effect, and
                    // DestroyRestoredVm targets this VM.
                    _restoredVmBE = _restoreConfig.RestoredVmBE;

                    //check for Canceled Status
                    if (IsCanceled)
                    {
                        UserLogger.WriteMessage(string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 70));
                        return;
                    }

                    // Once marked as a template, the VM gets no restore snapshot in the transport
                    // helpers and is not powered on by PowerOnVm.
                    if (_restoreConfig.IsTemplate)
                    {
                        _restoredVmBE.MarkAsTemplate();
                    }

                    // When the appliance connects, it is validated and binaries are injected only
                    // for a fixed, non-local transport choice. When it does not connect, a warning
                    // is written only in auto-selection mode with an appliance set.
                    if (SetupVaConnection(RestoreJobTaskBE.SourceVirtualAppliance))
                    {
                        if ((!RestoreJobTaskBE.UseAutoTransportSelection() && (!RestoreJobTaskBE.RunLocal())))
                        {
                            ExecuteTask(CheckVaValidity, task, 1);
                            ExecuteTask(InjectVaBinaries, task, 1);
                        }
                    }
                    else
                    {
                        if (RestoreJobTaskBE.UseAutoTransportSelection() &&
                            RestoreJobTaskBE.SourceVirtualAppliance != null)
                            UserLogger.WriteWarning(
                                string.Format(
                                    ixleVanCommonStrings.VirtualApplianceCouldNotConnect_AutoMode,
                                    RestoreJobTaskBE.SourceVirtualAppliance.Name));
                    }

                    // Returns only after one transport succeeds; if none succeeds it throws
                    // RestoreCommandException, which skips every step below.
                    RunRestoreDiskCommands(task);

                    //check for Canceled Status
                    if (IsCanceled)
                    {
                        UserLogger.WriteMessage(string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 80));
                        return;
                    }

                    ExecuteTask(_restoreConfig.RevertToSnapshot, task, 10);

                    // Must follow the disk writes and precede power-on, so the VM starts with
                    // change tracking freshly toggled.
                    ResetCBTState();

                    ExecuteTask(PowerOnVm, task, 10);

                    ExecuteTask(SetRestoreEvent, task, 5);

                    // Published to the job only after power-on and the event succeed.
                    RestoreJobTaskBE.RestoredVm = _restoredVmBE;

                    task.SetStatus(100);
                }
                finally 
                {
                    // Releases the vMotion lock taken after FindExistingVm, on every exit path.
                    if(_existingVmBE != null)
                        LockVmforvMotion(false, _existingVmBE);

                    RestoreJobTaskBE.UnHookTaskHandlers(task);

                    // Cleanup runs only on cancel, and only when there was no existing VM.
                    // Failures other than cancel leave the restored VM in place.
                    if (IsCanceled)
                    {
                        UserLogger.WriteMessage(ixleVanCommonStrings.CancelDetectedCleaningupVM);

                        if (_existingVmBE == null )
                        {
                            ExecuteTask(DestroyRestoredVm, this._currentRestoreTask, 10);
                        }
                    }   
                }
            }
        }



        #region EVENTS-EVENTHANDLERS


        /// <summary>
        /// Raised from Start once the VM configuration has been recreated, before any disk data is
        /// written.
        /// </summary>
        public event EventHandler<VmTargetCreatedEventArgs> OnVmCreated;

        #endregion EVENTS-EVENTHANDLERS

        protected abstract void CleanupVmFiles(IProgressable task);

        protected abstract void UnregisterVm(IProgressable task);

        /// <summary>
        /// Used by the LAN and COS path, which takes no restore snapshot.
        /// </summary>
        public abstract void RestoreDisks(Task task, int weight);
        /// <summary>
        /// Used by the SAN and HotAdd paths. The snapshot ID is an empty string when the restored
        /// VM is a template.
        /// </summary>
        public abstract void RestoreDisks(Task task, int weight, string SnapshotID);

        /// <summary>
        /// Its result is compared with GetVmdkPath output in the second matching pass of
        /// GetFileMapNewVmdkTuple.
        /// </summary>
        public abstract string ConvertSourceFileToShortPath(string longPath, bool stub);

        /// <summary>
        /// Its result is compared with TranslateToManifestSourceFile output in the third matching
        /// pass of GetFileMapNewVmdkTuple.
        /// </summary>
        public abstract string ConvertSourceFileToName(string path, bool stub);

        public abstract string TranslateToManifestSourceFile(String path);

        public abstract string GetVmdkPath(string backingFilename, string datastoreVirtualizationId);

        public abstract string CheckFileExistence();

        /// <summary>
        /// Tries each transport in list order; an empty result string means success and ends the
        /// method. Example of the forced reordering: [Lan] has neither San nor HotAdd, so San goes
        /// in at 0 and HotAdd at 1, giving [San, HotAdd, Lan]. [Lan, HotAdd] has HotAdd at index 1,
        /// so San is inserted there, giving [Lan, San, HotAdd].
        /// </summary>
        private void RunRestoreDiskCommands(RunRestoreTask task)
        {
            string returnString = string.Empty;
            // Set only by a socket error from HotAdd. It stops the loop so control falls through
            // to the throw with that error's message.
            bool socketErrorSeen = false;

            if (_forceSanAndHotAdd)
            {
                UserLogger.WriteMessage(ixleVanCommonStrings.ForceSanAndHotAddflagsettotrue);

                //Add Hotadd after San, Add San first if it doesn't exist,
                //if it exists then move it to the top while not affecting its order
                //in relation to the other elements.
                int SANIndex = RestoreJobTaskBE.TransportList.IndexOf(JobTaskTransportTypes.San);
                if (SANIndex >= 0)
                {
                    RestoreJobTaskBE.TransportList.Insert(SANIndex + 1, JobTaskTransportTypes.HotAdd);
                }
                else
                {
                    SANIndex = RestoreJobTaskBE.TransportList.IndexOf(JobTaskTransportTypes.HotAdd);
                }
         
                if (SANIndex >= 0)
                {
                    RestoreJobTaskBE.TransportList.Insert(SANIndex, JobTaskTransportTypes.San);
                }
                else
                {
                    RestoreJobTaskBE.TransportList.Insert(0, JobTaskTransportTypes.San);
                    RestoreJobTaskBE.TransportList.Insert(1, JobTaskTransportTypes.HotAdd);
                }
            }

            UserLogger.WriteMessage(string.Format(ixleVanCommonStrings.Localmachineisa0,
                                                  RestoreJobTaskBE.IsLocalMachinePhysical ? ixleVanCommonStrings.physical : ixleVanCommonStrings.Virtual));
            
            // The transport list is changed above, before iteration starts, so the foreach sees
            // the reordered list.
            foreach (JobTaskTransportTypes transport in RestoreJobTaskBE.TransportList)
            {
                
                switch (transport)

                {
                    case JobTaskTransportTypes.San:
                        returnString = RunSanShellCommand(task);
                        break;
                    
                    case JobTaskTransportTypes.HotAdd:

                        try
                        {
                            returnString = RunHotAddShellCommand(task);
                        }
                        catch (System.Net.Sockets.SocketException se)
                        {
                            //A good time to set this and break out of this section right away
                            //No need to fallback to LAN when we have a clear idea that HotAdd will never work
                            socketErrorSeen = true;
                            returnString = se.Message;
                        }

                        break;

                    case JobTaskTransportTypes.Lan:
                    case JobTaskTransportTypes.Nbd:
                    case JobTaskTransportTypes.NbdSsl:
                        
                        // Records which of the three LAN-style transports is active;
                        // RunLanShellCommand may override it with CosAgent.
                        RestoreJobTaskBE.CurrentTransportType = transport;
                        returnString = RunLanShellCommand(task);
                        break;
                }

                //Need this break to exit the foreach, as continue does not work in a switch case.
                if (socketErrorSeen)
                {
                    break;
                }

                // Success: no exception is thrown and the remaining transports are not tried.
                if (string.IsNullOrEmpty(returnString))
                {
                    return;
                }
                
                //do not failover if canceled
                if (IsCanceled)
                {
                    UserLogger.WriteMessage(string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 80));
                    return;
                }
                // Failover notification fires after each failed transport when the list has more
                // than one entry, including after the last one, just before the throw.
                if (RestoreJobTaskBE.TransportList.Count > 1)
                {
                    RestoreJobTaskBE.SetFailoverToLan();
                    OnBeforeFailOver(this, new EventArgs());
                }
            }

            // Reached after every transport fails or a socket error stops the loop. The message is
            // the last failure's text, and it is empty if the list was empty.
            throw new RestoreCommandException(returnString);
        }

        /// <summary>
        /// Returns an empty string on success or the failure message; it never throws, because
        /// errors are turned into the return value.
        /// </summary>
        private string RunSanShellCommand(RunRestoreTask task)
        {
            ManagedObjectReference snapshotMor = null;
            string returnString = string.Empty;
            string snapshotID = string.Empty;

            if (RestoreJobTaskBE.IsLocalMachinePhysical || _forceSanAndHotAdd)
            {
                try
                {
                    UserLogger.WriteMessage(ixleVanCommonStrings.RestoretaskwillattemptusingVDDKSan);

                    RestoreJobTaskBE.CurrentTransportType = JobTaskTransportTypes.San;

                    if (!_restoredVmBE.IsTemplate)
                    {
                        // The snapshot is taken on the restored VM before disks are written, and
                        // its ID is passed to RestoreDisks. Templates skip this, so the ID stays
                        // empty.
                        snapshotMor = AddRestoreSnapshot(task);
                        snapshotID = snapshotMor.Value;
                    }

                    RestoreDisks(task, 35, snapshotID);
                }
                catch (Exception exc)
                {
                    UserLogger.WriteWarning(ixleVanCommonStrings.RestoretaskusingVDDKSAN, exc.Message);
                    returnString = exc.Message;
                }
            }

            try
            {
                // Revert and removal run whether the disk write succeeded or failed. Errors here
                // are only logged, so they never replace the transport's result string.
                if (snapshotMor != null)
                {
                    _restoredVmBE.RevertToSnapshot(snapshotMor, task);
                    _restoredVmBE.RemoveSnapshot(snapshotMor, false, task);
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteWarning(ixleVanCommonStrings.Couldnotclosesnapshotin, ex.Message);
            }

            return returnString;
        }

        /// <summary>
        /// Skip cases return a non-empty message, which the caller treats as a failed transport and
        /// moves on. The first skip applies outside the appliance context when the local machine is
        /// not physical and the restored VM reports IsRunningRanger.
        /// </summary>
        private string RunHotAddShellCommand(RunRestoreTask task)
        {
            if (RestoreJobTaskBE.TaskContext != ExecutionContext.va && !RestoreJobTaskBE.IsLocalMachinePhysical && _restoredVmBE.IsRunningRanger)
            {
                UserLogger.WriteWarning(ixleVanCommonStrings.SkippingVDDKVAHotaddVMware);
                return ixleVanCommonStrings.SkippingVDDKVAHotaddVMware;
            }
            // HotAdd not supported for IDE disks
            if (_targetVmSavePoint.RestoreDisks.Exists((RestoreDisk disk) => disk.DiskEntry.Contains("IDE")))
            {
                UserLogger.WriteMessage(ixleVanCommonStrings.SkippingVDDKHotaddVMwareIDE);
                return ixleVanCommonStrings.SkippingVDDKHotaddVMwareIDE;
            }

            string returnString = string.Empty;



            ManagedObjectReference snapshotMor = null;
            string snapshotID = string.Empty;

            try
            {

                UserLogger.WriteMessage(RestoreJobTaskBE.TaskContext == ExecutionContext.gui
                                            ? ixleVanCommonStrings.RestoretaskwillattempusingVDDKHotaddTransport
                                            :
                                                ixleVanCommonStrings.RestoretaskwillattempusingVaVDDKHotaddTransport);

                RestoreJobTaskBE.CurrentTransportType = JobTaskTransportTypes.HotAdd;
                
                
                // Stale locks are cleared before a snapshot is taken or any disk is written.
                HotAddHelper.CleanUpStaleLocks();

                if (!_restoredVmBE.IsTemplate)
                {
                    snapshotMor = AddRestoreSnapshot(task);
                    snapshotID = snapshotMor.Value;
                }

                RestoreDisks(task, 35, snapshotID);
            }
            catch (Exception exc)
            {
                UserLogger.WriteWarning(string.Format(RestoreJobTaskBE.TaskContext == ExecutionContext.gui
                                          ? ixleVanCommonStrings.RestoretaskusingVDDKHot
                                          :
                                              ixleVanCommonStrings.RestoretaskusingVAVDDKHotAdd, exc.Message));

                // A socket error in the appliance context is rethrown with its stack intact. It
                // leaves before the revert-and-remove block below, and the caller stops trying
                // further transports. In other contexts it becomes an ordinary failure message.
                if (exc is System.Net.Sockets.SocketException)
                {
                    //Log error and status.failures for socket exceptions
                    Logger.Get().WriteError("NRE RunHASocketErr:");
                    Logger.Get().WriteError(exc);

                    if (RestoreJobTaskBE.TaskContext == ExecutionContext.va)
                    {
                        UserLogger.WriteWarning(ixleVanCommonStrings.VaConnectionFailed_MustUnmountDisks);

                        throw;
                    }
                }

                returnString = exc.Message;
            }

            try
            {
                if (snapshotMor != null)
                {
                    _restoredVmBE.RevertToSnapshot(snapshotMor, task);
                    _restoredVmBE.RemoveSnapshot(snapshotMor, false, task);
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteWarning(ixleVanCommonStrings.Couldnotclosesnapshotin, ex.Message);
            }

            return returnString;
        }

        /// <summary>
        /// Takes no restore snapshot. Returns an empty string on success or the failure message.
        /// </summary>
        private string RunLanShellCommand(RunRestoreTask task)
        {
            string returnString = string.Empty;
            try
            {
                HostTypes hostType = _targetHostBE.GetHostType();

                // ESX hosts, or hosts with no connection, use the LAN path. An ESXi host with no
                // connection also logs a message about missing credentials.
                if (hostType == HostTypes.ESX || _targetHostBE.HostConnection == null)
                {
                    if (_targetHostBE.HostConnection == null && hostType == HostTypes.ESXi)
                        UserLogger.WriteMessage(ixleVanCommonStrings.Hostcredentialsnotprovidedfor); 
                    UserLogger.WriteMessage(RestoreJobTaskBE.TaskContext == ExecutionContext.gui
                                                ? ixleVanCommonStrings.Restoretaskwillattemptusing
                                                : ixleVanCommonStrings.RestoretaskwillattemptusingVaLan);
                   
                }
                else
                {
                    UserLogger.WriteMessage(ixleVanCommonStrings.RestoretaskwillbeattemptedCOS);

                    // Overrides the LAN-style value the caller just set, so the job records
                    // CosAgent as the transport in use.
                    RestoreJobTaskBE.CurrentTransportType = JobTaskTransportTypes.CosAgent;
                }

                RestoreDisks(task, 35);
            }
            catch (Exception exc)
            {
                UserLogger.WriteWarning(ixleVanCommonStrings.Restoretaskfailed, exc.Message);
                returnString = exc.Message;
            }

            return returnString;
        }

        /// <summary>
        /// A null snapshot reference becomes an exception. Any failure, including that one, is
        /// rewrapped as RestoreCommandException carrying the cause's message, and the transport
        /// helper's catch turns it into a failure string.
        /// </summary>
        private ManagedObjectReference AddRestoreSnapshot(RunRestoreTask task)
        {
            ManagedObjectReference snapshotMor;
            try
            {
                snapshotMor = _restoredVmBE.AddSnapshot(task, SnapshotType.ixleVanRestore);

                if (snapshotMor == null)
                    throw new Exception(ixleVanCommonStrings.SnapshotNotCreatedWithCause);

                Logger.Get().WriteObject("Snapshot was created.", snapshotMor, true);
            }
            catch (Exception ex)
            {
                throw new RestoreCommandException(string.Format(ixleVanCommonStrings.ixleVanNotApplySnapshotForLanFree, ex.Message));
            }

            return snapshotMor;
        }

        /// <summary>
        /// Prefers the verified restored VM and falls back to VmToDestroy. It does nothing when
        /// there is no save point, or when the save point has no target host; the Enter and Leave
        /// log entries are always paired.
        /// </summary>
        public void DestroyRestoredVm(Zalvitec.TaskFramework.IProgressable task)
        {
            Logger.Get().EnterMethod("NativeRestoreEngineBase::DestroyRestoredVm");

            try
            {
                if (_targetVmSavePoint != null)
                {
                    Logger.Get().WriteDebug("Attempting to Destroy vm: {0}", _targetVmSavePoint.MachineName);

                    // if RestoreVm exists but it is not added in inventory, destroy it

                    IVirtualMachineNodeBE vmBeToDestroy = _restoredVmBE??VmToDestroy;
                    if (vmBeToDestroy != null)
                    {
                        if (_targetVmSavePoint.RestoreTargetHost != null)
                        {
                            RunTask(task,
                                    new DeleteExistingVMTask(task, _targetVmSavePoint.RestoreTargetHost.Name),
                                    vmBeToDestroy.Destroy(), null);
                        }
                    }
                    else
                    {
                        Logger.Get().WriteWarning("Unable to Destroy vm: {0} -- vm to be destroyed is null", _targetVmSavePoint.MachineName);
                    }
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("NativeRestoreEngineBase::DestroyRestoredVm");
            }
        }

        #region Helper Class

        /// <summary>
        /// Pairs one backup file map with the restored VM disk it will be written into and the stub
        /// file name to use. ScsiId copies the file map's ID and serves as the sort key.
        /// </summary>
        internal class FileMapNewVmdkTuple
        {
            public string ScsiId { get; set; }

            public FileMapEntry FileMap { get; set; }

            public string NewVmdk { get; set; }

            public VirtualMachineDisk VmDisk { get; set; }
        }

		/// <summary>
		/// File maps claimed by a snapshot layout are numbered by layout position starting at 0.
		/// Whatever is left in the pool gets the number equal to the layout count, so with two
		/// layouts they use 0 and 1, and the base disks use 2. Results are appended layout by
		/// layout, each group sorted by SCSI ID.
		/// </summary>
		protected List<FileMapNewVmdkTuple> GetFileMapNewVmdkTuples() 
		{			
			List<FileMapNewVmdkTuple> ret = new List<FileMapNewVmdkTuple>();

            List<FileMapEntry> fileMapPool = new List<FileMapEntry>(_targetVmSavePoint.SavePoint.ManifestFileDTO.FileMaps);

            // Remove duplicate Scsi file map entries
            try
            {
                // An entry counts as a duplicate when an earlier entry has the same ScsiID and
                // SourceFile, so the first occurrence is kept. For A(x,s), B(y,t), C(x,s), only C
                // is removed.
                var fileMapDupes = fileMapPool.Where(fileMapX => fileMapPool.Exists(fileMapY => fileMapY.ScsiID.Equals(fileMapX.ScsiID) &&
                                                                                                fileMapY.SourceFile.Equals(fileMapX.SourceFile) &&
                                                                                                fileMapPool.IndexOf(fileMapY) < fileMapPool.IndexOf(fileMapX)));
                foreach (var dupe in fileMapDupes)
                {
                    Logger.Get().WriteWarning("Removing duplicate file map: source={0} uuid={1}", dupe.SourceFile, dupe.DestinationFileUUID);
                }
				fileMapPool.RemoveAll(fileMap => fileMapDupes.Contains(fileMap));
            }
            catch (Exception ex)
            {
                // On an error the pool keeps whatever the removal left and processing continues.
                Logger.Get().WriteWarning("Error removing duplicate file map: {0}", ex.Message);
            }

			int snapNum = 0;
            if (_restoreConfig.SnapshotLayouts != null)
            {
                foreach (SnapshotLayoutDTO layout in _restoreConfig.SnapshotLayouts)
                {
                    List<FileMapEntry> filteredFileMapListBySnapshot = new List<FileMapEntry>();

                    // Only .vmdk names are taken, in reverse of their listed order.
                    var snapshotVmdkFileReverseOrdered = layout.SnapshotFiles.Where(x => x.EndsWith(".vmdk")).Reverse();
                    foreach (string fileName in snapshotVmdkFileReverseOrdered)
                    {
                        // Names matching SnapshotStubFileRegex become "-delta.vmdk" and others
                        // become "-flat.vmdk", so "disk.vmdk" becomes "disk-flat.vmdk". The
                        // unescaped dot in the pattern matches any character before "vmdk".
                        string renamedDisk = SnapshotStubFileRegex.IsMatch(fileName) ? Regex.Replace(fileName, ".vmdk$", "-delta.vmdk") : Regex.Replace(fileName, ".vmdk$", "-flat.vmdk");

                        var fileMapEntry = fileMapPool.Where(x => x.SourceFile.Contains(TranslateToManifestSourceFile(renamedDisk))).FirstOrDefault();
                        if (fileMapEntry != null)
                        {
                            filteredFileMapListBySnapshot.Add(fileMapEntry);
                            // Removing the claimed entry keeps later layouts and the final base
                            // pass from reusing it.
                            fileMapPool.Remove(fileMapEntry);
                        }
                    }

                    SortedDictionary<string, FileMapNewVmdkTuple> newVmdkMap = GetScsiToFileMapNewVmdkTuples(filteredFileMapListBySnapshot, snapNum);

                    ret.AddRange(newVmdkMap.Values);

                    snapNum++;
                }
            }

			SortedDictionary<string, FileMapNewVmdkTuple> scsiToFileMapNewVmdk = GetScsiToFileMapNewVmdkTuples(fileMapPool, snapNum);

            ret.AddRange(scsiToFileMapNewVmdk.Values);

            return ret;
        }

        /// <summary>
        /// True only when the layout list exists and is not empty.
        /// </summary>
        protected bool HasUserSnapshots()
        {
            return _restoreConfig.SnapshotLayouts != null && _restoreConfig.SnapshotLayouts.Count > 0;
        }

        /// <summary>
        /// NAS datastores are addressed by name and others by UUID. A NAS store "ds1" with machine
        /// "vm1" gives "/vmfs/volumes/ds1/vm1".
        /// </summary>
        protected string GetVMPath()
        {
            string datastoreId = _targetVmSavePoint.PrimaryDatastore.IsNas ?
                _targetVmSavePoint.PrimaryDatastore.Name : _targetVmSavePoint.PrimaryDatastore.UUID;

            string path = UnixPath.Combine("/vmfs/volumes", datastoreId);

            path = UnixPath.Combine(path, _targetVmSavePoint.MachineName);

            return path;
        }

        /// <summary>
        /// Returns null for non-NAS datastores, which makes OverwriteUnregisteredVm do nothing. For
        /// NAS store "ds1" and machine "vm1" it gives "[ds1] vm1".
        /// </summary>
        protected string GetDatastoreVMPath()
        {
            if (!_targetVmSavePoint.PrimaryDatastore.IsNas)
            {
                return null;
            }

            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("[{0}] ", _targetVmSavePoint.PrimaryDatastore.Name);
            builder.Append(_targetVmSavePoint.MachineName);

            string datastorePath = builder.ToString();

            return datastorePath;
        }

        /// <summary>
        /// Builds a map from datastore UUID to net kilobytes needed, and only datastores holding at
        /// least one restore disk (matched by name) get an entry. Datastores that share a UUID are
        /// summed, and a net value may be negative. The host check itself happens in
        /// CheckHostFreeSpace on an AutoMapper-built HostSystem.
        /// </summary>
        private void CheckSpaceRequirements(IProgressable task)
        {
            Dictionary<string, long> diskSummary = new Dictionary<string, long>();

            foreach(DatastoreDTO localDatastore in _targetVmSavePoint.RestoreTargetHost.Datastores)
            {
                IEnumerable<RestoreDisk> disksOnDatastore = _targetVmSavePoint.RestoreDisks.Where
                    (disk => disk.DiskDatastore.Name == localDatastore.Name);

                if (disksOnDatastore != null && disksOnDatastore.Count() > 0)
                {
                    // Example: 10,485,760 KB needed minus 4,194,304 KB held by the existing VM's
                    // disks there gives 6,291,456 KB.
                    long datastoreSpaceNeeded = kBNeededByDisksOn(localDatastore) - kBReclaimedByOverwriteOn(localDatastore);

                    if (!diskSummary.ContainsKey(localDatastore.UUID))
                    {
                        diskSummary.Add(localDatastore.UUID, datastoreSpaceNeeded);
                    }
                    else
                    {
                        diskSummary[localDatastore.UUID] += datastoreSpaceNeeded;
                    }
                }
            }


            HostSystem vimSystem = Mapper.Map<HostSystemNodeDTO, HostSystem>(_targetVmSavePoint.RestoreTargetHost);
            vimSystem.ProgressableTask = task;

            vimSystem.CheckHostFreeSpace(diskSummary);
        }

        /// <summary>
        /// Returns 0 unless the job's save point is a RestoreSavePointDTO. Disks are matched by
        /// reference ID, and a file map counts when a disk entry starts with its ScsiID. The sum is
        /// divided once, so 1,073,741,824 plus 524,288 bytes gives 1,049,088 KB.
        /// </summary>
        private long kBNeededByDisksOn(VirtualizationDTO datastore)
        {
            if (RestoreJobTaskBE.RestoreSavePoint is RestoreSavePointDTO)
            {
                IEnumerable<RestoreDisk> restoreDisks = ((RestoreSavePointDTO)RestoreJobTaskBE.RestoreSavePoint).RestoreDisks.Where(restoreDisk => restoreDisk.DiskDatastore.VirtualizationObjectRefID.Equals(datastore.VirtualizationObjectRefID)); 

                var fileMaps = _targetVmSavePoint.SavePoint.ManifestFileDTO.FileMaps.Where(fileMap => restoreDisks.Any(restoreDisk => restoreDisk.DiskEntry.StartsWith(fileMap.ScsiID)));
                return fileMaps.Sum(fileMap => fileMap.OriginalSizeInBytes) / 1024;
            }

            return 0;
        }

        /// <summary>
        /// Space the overwritten VM's disks already occupy on that datastore; it is 0 when there is
        /// no existing VM.
        /// </summary>
        private long kBReclaimedByOverwriteOn(VirtualizationDTO datastore)
        {
            if (_existingVmBE != null)
            {
                return _existingVmBE.Disks.Where(disk => disk.DatastoreVirtualizationObjectRefID == datastore.VirtualizationObjectRefID).Select(disk => disk.CapacityInKB).Sum();
            }

            return 0;
        }

        /// <summary>
        /// Each branch advances progress by the weight exactly once: through ExecuteTask when
        /// powering off, or directly otherwise. A running VM without overwrite permission aborts
        /// the restore.
        /// </summary>
        private void CheckVmPowerState(Task task, int weight)
        {
            if (_existingVmBE != null && _existingVmBE.PowerState == PowerStateTypes.PoweredOn)
            {
                if (ShouldOverwrite)
                {
                    ExecuteTask(PowerOffVm, task, weight);
                }
                else
                {
                    throw new VirtualMachineInvalidPowerStateException(_existingVmBE.Name);
                }
            }
            else
            {
                task.SetStatus(task.PercentCompleted + weight);
            }
        }

        private void PowerOffVm(IProgressable task)
        {
            Logger.Get().WriteDebug("Attempting to power off vm: {0}", _existingVmBE.Name);

            RunTask(task, new PowerOffTask(task, _targetVmSavePoint.MachineName), _existingVmBE.PowerOff(), null);
        }

        /// <summary>
        /// Skipped when power-on is not requested or when the restored entity is a template.
        /// </summary>
        private void PowerOnVm(IProgressable task)
        {
            if (ShouldPowerOn && !_restoreConfig.IsTemplate)
            {
                Logger.Get().WriteDebug("Attempting to power on vm: {0}", _restoredVmBE.Name);

                RunTask(task, new PowerOnTask(task, _targetVmSavePoint.MachineName), _restoredVmBE.PowerOn(), null);
            }
            else
            {
                Logger.Get().WriteDebug("ShouldPowerOn flag was false or restored entity is a template, not attempting to power on vm {0}", _restoredVmBE.Name);
            }
        }

        /// <summary>
        /// Disabling and then enabling change tracking, in that order, is what the log line
        /// attributes to removing the CTX file; the calls do nothing when tracking is not enabled.
        /// </summary>
        private void ResetCBTState()
        {
            if (_restoredVmBE.CBTState == CBTStates.enabled)
            {
                Logger.Get().WriteDebug("Toggling CBTState on vm:{0} to remove CTX file.", _restoredVmBE.Name);

                _restoredVmBE.SetCBTState(false);
                _restoredVmBE.SetCBTState(true);
            }
        }

        private void RestoreVmConfig(IProgressable task)
        {
            _restoreConfig.RestoreVmConfig(task);
        }

        /// <summary>
        /// Performed inside a task scope so progress reporting covers the check; an appliance that
        /// fails validation aborts the restore.
        /// </summary>
        public override void CheckVaValidity(Zalvitec.TaskFramework.IProgressable task)
        {
            using (new CheckVaValidityTask(task, RestoreJobTaskBE.SourceVirtualAppliance.Name))
            {
                if (!RestoreJobTaskBE.ValidateVa(RestoreJobTaskBE.SourceVirtualAppliance, false))
                {
                    throw new VirtualApplianceException(string.Format(ixleVanCommonStrings.VirtualApplianceCouldNotConnect,
                                     RestoreJobTaskBE.SourceVirtualAppliance.Name));
                }
            }
        }

        /// <summary>
        /// The type tests run from the newest config class to the oldest, and "is" also matches
        /// subclasses. Anything unrecognised is cast to the base config class, which throws if the
        /// cast fails. The version 2.5 type is refused on a host whose version string starts with
        /// "3.0".
        /// </summary>
        private void GetVmConfigInfo(IProgressable task)
        {
            Logger.Get().WriteDebug("Attempting to retrieve vmconfig info for {0}", _targetVmSavePoint.SavePoint.MachineName);

            VirtualSavePointDTO vmSavePoint = _targetVmSavePoint.SavePoint;

            using (new RetrieveVMConfigTask(task, _targetVmSavePoint.SavePoint.MachineName))
            {
                if (vmSavePoint.VirtualMachineConfig is VMwareConfig50)
                {
                    _vmConfigXml = ((VMwareConfig50)vmSavePoint.VirtualMachineConfig).ToXml();

                    Logger.Get().WriteDebug("VmConfig information retreived: {0}", _vmConfigXml);

                    VMwareConfig50 vmConfig50 = (VMwareConfig50)vmSavePoint.VirtualMachineConfig;

                    _restoreConfig = new RestoreVmConfig50(vmConfig50, this);
                }
                else if (vmSavePoint.VirtualMachineConfig is VMwareConfig40)
                {
                    _vmConfigXml = ((VMwareConfig40)vmSavePoint.VirtualMachineConfig).ToXml();

                    Logger.Get().WriteDebug("VmConfig information retreived: {0}", _vmConfigXml);

                    VMwareConfig40 vmConfig40 = (VMwareConfig40)vmSavePoint.VirtualMachineConfig;

                    _restoreConfig = new RestoreVmConfig40(vmConfig40, this);
                }
                else if (vmSavePoint.VirtualMachineConfig is VMwareConfig25)
                {
                    if (_targetHostBE.Version.StartsWith("3.0"))
                    {
                        throw new Exception("VM contains features that are not supported by the target host.");
                    }

                    _vmConfigXml = ((VMwareConfig25)vmSavePoint.VirtualMachineConfig).ToXml();

                    VMwareConfig25 vmConfig = (VMwareConfig25)vmSavePoint.VirtualMachineConfig;

                    _restoreConfig = new RestoreVmConfig25(vmConfig, this);
                }
                else
                {
                    _vmConfigXml = vmSavePoint.VirtualMachineConfig.ToXml();

                    VMwareConfig vmConfig = (VMwareConfig)vmSavePoint.VirtualMachineConfig;

                    _restoreConfig = new RestoreVmConfig20(vmConfig, this);
                }
            }
        }

        /// <summary>
        /// Tries three matching passes in turn: bus and unit from the file map's SCSI ID, then the
        /// short path, then the file name with the snapshot suffix removed. The third pass skips
        /// disks whose ID is already a key in currentMapping. If no pass finds a disk it throws;
        /// otherwise MatchRestoreDisk finds the restored disk.
        /// </summary>
        private FileMapNewVmdkTuple GetFileMapNewVmdkTuple(FileMapEntry fileMap, int snapshotNumber, IDictionary<string, FileMapNewVmdkTuple> currentMapping)
        {
            DiskDTO vmwareDisk = null;

            //Attempt to match disk by scsi id
            Match m = Regex.Match(fileMap.ScsiID, SCSI_REGEX);
            if (m.Success)
            {
                string matchAdjusted = m.Value.TrimStart(new char[] { '(' });
                matchAdjusted = matchAdjusted.TrimEnd(new char[] { ')' });

                foreach (DiskDTO disk in _restoreConfig.Disks)
                {
                    string diskScsiID = _restoreConfig.GetVirtualDiskScsiID(disk.Key, disk.ControllerKey, disk.UnitNumber);

                    if (diskScsiID == matchAdjusted)
                    {
                        //if it is IDE check if controller  starts with 3000

                        if ((fileMap.ScsiID.Contains("IDE") && disk.Key >= 3000) ||
                            fileMap.ScsiID.Contains("SCSI"))
                        {
                            vmwareDisk = disk;
                            break;
                        }
                    }
                }
            }

            //Attempt to match disk by short name
            if (vmwareDisk == null)
            {
                string shortPath = ConvertSourceFileToShortPath(fileMap.SourceFile, true);

                foreach (DiskDTO disk in _restoreConfig.Disks)
                {
                    string path = GetVmdkPath(disk.FileBackingInfo.FileName, disk.FileBackingInfo.DatastoreVirtualizationId);

                    if (path == shortPath)
                    {
                        vmwareDisk = disk;
                        break;
                    }
                }

            }

            //Attempt to match disk by relative path
            if (vmwareDisk == null)
            {
                string path = ConvertSourceFileToName(fileMap.SourceFile, true);

                foreach (DiskDTO disk in _restoreConfig.Disks)
                {
                    string vmdkFileName = disk.FileBackingInfo.FileName;
                    //Remove Snapshot -00000- from filename
                    vmdkFileName = SnapshotStubFileRegex.Replace(vmdkFileName, ".vmdk");

                    vmdkFileName = TranslateToManifestSourceFile(vmdkFileName);

                    if (vmdkFileName == path)
                    {
                        string potentialScsiID = _restoreConfig.GetVirtualDiskScsiID(disk.Key, disk.ControllerKey, disk.UnitNumber);
                        if (!currentMapping.ContainsKey(potentialScsiID))
                        {
                            vmwareDisk = disk;
                            break;
                        }
                    }
                }
            }

            if (vmwareDisk == null)
            { 
                throw new Exception(ixleVanCommonStrings.UnableToMatchSavepointDiskToExistingVMDisk);
            }
            
            string scsiID = _restoreConfig.GetVirtualDiskScsiID(vmwareDisk.Key, vmwareDisk.ControllerKey, vmwareDisk.UnitNumber);

            return MatchRestoreDisk(fileMap, snapshotNumber, scsiID);
        }

        /// <summary>
        /// Looks for a disk on the restored VM with the same bus and unit and a key in the right
        /// range: 3000 or more for IDE, 2000 to 2999 for SCSI. It returns null when none fits, and
        /// the caller then drops that file map.
        /// </summary>
        private FileMapNewVmdkTuple MatchRestoreDisk(FileMapEntry fileMap, int snapshotNumber, string backupScsi)
        {
            // Strip brackets from Scsi ID.
            foreach (VirtualMachineDisk restoreVmDisk in _restoredVmBE.Disks)
            {
                Match m = Regex.Match(restoreVmDisk.SCSIID, SCSI_REGEX);

                if (m.Success)
                {
                    string matchAdjusted = m.Groups[0].Value.TrimStart(new char[] { '(' });
                    matchAdjusted = matchAdjusted.TrimEnd(new char[] { ')' });

                    if (matchAdjusted == backupScsi)
                    {
                        //if it is IDE check if controller starts with 3000
                        //if it is SCSI check if controller starts with 200

                        if ((fileMap.ScsiID.Contains("IDE") && restoreVmDisk.DeviceKey >= 3000) ||
                            (fileMap.ScsiID.Contains("SCSI") &&
                             restoreVmDisk.DeviceKey >= 2000 && restoreVmDisk.DeviceKey < 3000))
                        {
                            string newVmdk = restoreVmDisk.StubFileName;
                            
                            // With user snapshots, the stub name on the restored VM carries a
                            // snapshot suffix, which is stripped back to the base name.
                            if (HasUserSnapshots())
                            {
                                newVmdk = SnapshotStubFileRegex.Replace(newVmdk, ".vmdk");
                            }

                            // Replace disk file name with snapshot name if we are restoring into an existing snapshot
                            if (snapshotNumber > 0)
                            {
                                // Example: snapshot number 2 produces "-000002.vmdk". Number 0,
                                // the first layout, keeps the base name.
                                newVmdk = VmdkFileRegex.Replace(newVmdk, string.Format("-{0:000000}.vmdk", snapshotNumber));
                            }

                            return new FileMapNewVmdkTuple()
                            {
                                FileMap = fileMap,
                                NewVmdk = newVmdk,
                                ScsiId = fileMap.ScsiID,
                                VmDisk = restoreVmDisk
                            };
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The partial result is passed into each lookup so the name-matching pass can see mappings
        /// already made. Two file maps with the same ScsiId make Add throw ArgumentException.
        /// </summary>
        private SortedDictionary<string, FileMapNewVmdkTuple> GetScsiToFileMapNewVmdkTuples(IEnumerable<FileMapEntry> fileMapPool, int snapshotNumber)
        {
            SortedDictionary<string, FileMapNewVmdkTuple> ret = new SortedDictionary<string, FileMapNewVmdkTuple>();

            foreach (FileMapEntry fileMap in fileMapPool)
            {
                FileMapNewVmdkTuple newVmdkTuple = GetFileMapNewVmdkTuple(fileMap, snapshotNumber, ret);

                if (newVmdkTuple != null)
                {
                    ret.Add(newVmdkTuple.ScsiId, newVmdkTuple);
                }
            }

            return ret;
        }


        /// <summary>
        /// The event text combines the job's current status with the source repository's name,
        /// looked up by _sourceRepositoryID.
        /// </summary>
        private void SetRestoreEvent(IProgressable task)
        {
            string vmEvent;

            using (SetVirtualMachineEventTask SetTask = new SetVirtualMachineEventTask(task)) 
            {
                vmEvent = string.Format(ixleVanCommonStrings.EventVMRestore,
                    RestoreJobTaskBE.Status.Status, _repositoryData.GetRepository(_sourceRepositoryID).Name);

                _restoredVmBE.SetEventOnVm(vmEvent);
            }
        }

        /// <summary>
        /// Climbs parent links until a datacenter node is found. Datacenter "dc1" gives "/dc1/vm";
        /// if no ancestor is a datacenter, the walk reaches null and throws NullReferenceException.
        /// </summary>
        private static string GetDatacenterVmFolder(InventoryNodeDTO inventoryNode)
        {
            InventoryNodeDTO parent = inventoryNode;

            while (!(parent is DatacenterNodeDTO))
            {
                parent = parent.Parent;
            }

            DatacenterNodeDTO datacenter = (DatacenterNodeDTO)parent;

            return string.Format("/{0}/vm", datacenter.Name);
        }
        /// <summary>
        /// Looks the name up two ways: by inventory path on the preferred connection, and by name
        /// in the target host's VM list. A VM found by path that is missing from the host list, or
        /// registered on another host, aborts the restore, and so does an orphaned one. Otherwise
        /// the host-list result is returned, which may be non-null even when the path lookup found
        /// nothing.
        /// </summary>
        private IVirtualMachineNodeBE FindExistingVm(InventoryNodeDTO host, string vmName)
        {
            string datacenterVmFolder = GetDatacenterVmFolder(host);
            string inventoryPathToVm = string.Format("{0}/{1}", datacenterVmFolder, vmName);

            VirtualMachineNodeDTO virtualMachineFoundByInventoryPath =
                VirtualizationAccess.VirtualMachineManager(_targetHostBE.PreferredConnection).GetVirtualMachineByInventoryPath(inventoryPathToVm, _targetHostBE.Version);

            IVirtualMachineNodeBE virtualMachineFoundAndKnownToVc =
                _targetHostBE.VirtualMachines.Where(vm => vm.Name == vmName).FirstOrDefault();

            bool virtualMachineIsKnownToHost = true;

            if (virtualMachineFoundByInventoryPath != null)
            {
                if (virtualMachineFoundAndKnownToVc == null)
                {
                    virtualMachineIsKnownToHost = false;
                }
                else if (virtualMachineFoundByInventoryPath.ParentHostSystemNodeDTO.VirtualizationObjectRefID != _targetHostBE.VirtualizationObjectRefID)
                {
                    virtualMachineIsKnownToHost = false;
                }
                else if (virtualMachineFoundAndKnownToVc.ConnectionState == VirtualMachineConnectionStateTypes.orphaned)
                {
                    throw new Exception(string.Format(
                            ixleVanCommonStrings.CannotContinueRestoreOrphanedStatus,
                            vmName, _targetHostBE.Name));
                }
            }

            if (!virtualMachineIsKnownToHost)
            {
                throw new Exception(string.Format(
                    ixleVanCommonStrings.CannotCOntinueRestoreExistInRootFolder,
                    vmName, _targetHostBE.Name));
            }

            return virtualMachineFoundAndKnownToVc;
        }
        /// <summary>
        /// Acts only when no existing VM was found and the datastore path is non-empty, which means
        /// NAS. It moves the machine's folder to a timestamped name; "hh" is a 12-hour clock, so
        /// morning and afternoon hours give the same digits. Nothing is moved when no host manager
        /// is returned.
        /// </summary>
        public void OverwriteUnregisteredVm()
        {
            if (_existingVmBE != null)
            {
                return;
            }

            string datastoreVmPath = GetDatastoreVMPath();

            if (string.IsNullOrEmpty(datastoreVmPath))
            {
                return;
            }

            string oldDataVmPath = string.Format("{0}_{1:yyyyMMddThhmmss}", datastoreVmPath, DateTime.Now);

            IHostVao hostTasks = VirtualizationAccess.HostManager(_targetHostBE.HostConnection);

            if (hostTasks != null)
            {
                hostTasks.MoveDatastoreFile(datastoreVmPath, oldDataVmPath, true);
            }
        }

        #endregion
    }
}
