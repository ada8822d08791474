/*
 * Runs a backup job. Run collects virtual machines from either a backup group or a single
 * inventory node. It filters them, builds one task per remaining VM through the job factory and
 * queues each task on the background scheduler. The job completes when OnTaskFinished sees every
 * task finished, or earlier in Run when nothing could be queued. Validate separately checks
 * connection details: DNS, the web-service API and, for hosts whose API is neither ESXi nor 3i,
 * the shell account, the firewall rulesets and SSH. The _tasks list is shared by Run, Cancel,
 * GetTaskIDs, GetDTOCopy, OnTaskFinished and DisposeTasks, and is locked on itself.
 * _inventoryNodeDTO is written by the collection methods and read back as the fallback in
 * FindInventoryNodeDTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Common.ExtensionMethods;
using Zalvitec.Licensing.CoreLibrary.WCF;
using Zalvitec.Logging;
using Zalvitec.Loggers;
using Zalvitec.Shell;
using Zalvitec.Shell.SSH;
using Zalvitec.Vmware.Exceptions;
using Zalvitec.Vmware.Vim;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Domain.Connection;
using Zalvitec.ixleVan.Domain.Inventory;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Locks;
using Zalvitec.ixleVan.VirtualizationService;
using Zalvitec.Shell.Interfaces;
using UserLogger = Zalvitec.Loggers.UserLogger;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    /// <summary>
    /// Backup job entity that turns a stored BackupJobDTO into queued per-VM backup tasks and
    /// tracks them until they finish.
    /// </summary>
    public class BackupJobBE : JobBE, IBackupJobBE
    {
        #region Fields, Delegates, and Events

        /// <summary>
        /// The base DTO cast once to BackupJobDTO; it is null when the DTO is another type. Run and
        /// the retention properties read it without a null check, so they require a BackupJobDTO.
        /// </summary>
        protected readonly BackupJobDTO _baseConvertedDTO;
        /// <summary>
        /// The inventory node resolved most recently by a Handle method. In group jobs it is
        /// overwritten for every active member, so it ends as the last member's node, or null.
        /// </summary>
        private InventoryNodeDTO _inventoryNodeDTO;
        protected readonly IJobFactory _jobFactory;
        protected readonly IBackgroundScheduler _scheduler;
        protected readonly ILicensingService _licensingService;
        private readonly IJobDataManager _jobData;
        protected readonly IBackupGroupDataManager _backupGroupData;
        private readonly IAdapterFactory _adapterFactory;
        /// <summary>
        /// Holds one entry per task that reached CreateBackupJobTask successfully. The list is also
        /// the lock object for every access except SaveJobTasks.
        /// </summary>
        private readonly List<IBackupJobTaskBE> _tasks = new List<IBackupJobTaskBE>();

        #endregion

        #region Properties and Indexers


        public BackupFlagTypes BackupFlagType
        {
            get { return ((BackupJobDTO)DTO).BackupFlagType; }
            // Like the other setters, it calls SetProperty only when the value differs, so
            // assigning the current value raises no change.
            set { if (!((BackupJobDTO)DTO).BackupFlagType.Equals(value)) SetProperty("BackupFlagType", value); }
        }
        public List<int> IncludedDisks
        {
            get { return ((BackupJobDTO)DTO).IncludedDisks; }
            // For lists, Equals compares references, so assigning a new list with identical
            // contents still goes through SetProperty.
            set { if (!Equals(((BackupJobDTO)DTO).IncludedDisks, value)) SetProperty("IncludedDisks", value); }
        }
        public List<string> ExcludedVMs
        {
            get { return ((BackupJobDTO)DTO).ExcludedVMs; }
            set { if (!Equals(((BackupJobDTO)DTO).ExcludedVMs, value)) SetProperty("ExcludedVMs", value); }
        }
        public SpaceSavingTechnologyTypes SpaceSavingTechnologyType
        {
            get { return ((BackupJobDTO)DTO).SpaceSavingTechnologyType; }
            set { if (!((BackupJobDTO)DTO).SpaceSavingTechnologyType.Equals(value)) SetProperty("SpaceSavingTechnologyType", value); }
        }
        public int? RetentionPolicySavePoints
        {
            // The retention properties read _baseConvertedDTO directly; when the constructor's
            // cast succeeded this is the same object as DTO.
            get { return _baseConvertedDTO.RetentionPolicySavePoints; }
            set { if (!Equals(_baseConvertedDTO.RetentionPolicySavePoints, value)) SetProperty("RetentionPolicySavePoints", value); }
        }
        public int RetentionPolicyThresholdCount
        {
            get { return _baseConvertedDTO.RetentionPolicyThresholdCount; }
            set { if (!Equals(_baseConvertedDTO.RetentionPolicyThresholdCount, value)) SetProperty("RetentionPolicyThresholdCount", value); }
        }
        public int RetentionPolicyThresholdPercentage
        {
            get { return _baseConvertedDTO.RetentionPolicyThresholdPercentage; }
            set { if (!Equals(_baseConvertedDTO.RetentionPolicyThresholdPercentage, value)) SetProperty("RetentionPolicyThresholdPercentage", value); }
        }
        public Guid InventorySourceId
        {
            // The connection ID that HandleSingleInventoryItemBackupJob looks up in
            // ConnectionCache.
            get { return ((BackupJobDTO)DTO).InventorySourceId; }   // don't allow changes. (It should be creation time only)

        }
        public String InventorySourceName
        {
            get { return ((BackupJobDTO)DTO).InventorySourceName; }	// don't allow changes. (It should be creation time only)

        }
        public String InventoryNodeVirtualizationObjectId
        {
            // The node ID passed to GetInventoryNodeNonRecursive for single-item jobs.
            get { return ((BackupJobDTO)DTO).InventoryNodeVirtualizationObjectId; }	// don't allow changes. (It should be creation time only)

        }
        public String InventoryNodeName
        {
            get { return ((BackupJobDTO)DTO).InventoryNodeName; }	// don't allow changes. (It should be creation time only)

        }

        /// <summary>
        /// Main repository used for job.
        /// </summary>
        public IRepositoryBE Repository { get; set; }

        #endregion

        #region Constructors
        /// <summary>
        /// Only the first entry in Repositories becomes Repository. With no repositories it stays
        /// null, and Run's per-VM task creation then fails on Repository.ID; each such failure is
        /// counted as an error.
        /// </summary>
        internal BackupJobBE(JobDTO job, IRepositoryFactory repositoryFactory,
            IJobFactory jobFactory, IBackgroundScheduler scheduler,
            IBackupGroupDataManager backupGroupData, ILicensingService licensingService,
            IJobDataManager jobData, IAdapterFactory adapterFactory)
            : base(job)
        {

            _baseConvertedDTO = DTO as BackupJobDTO;
            _jobFactory = jobFactory;
            _scheduler = scheduler;
            _backupGroupData = backupGroupData;
            _licensingService = licensingService;
            _jobData = jobData;
            _adapterFactory = adapterFactory;
            if (_baseConvertedDTO != null)
            {
                if (_baseConvertedDTO.Repositories.Count > 0)
                {
                    Repository = repositoryFactory.CreateRepository( _baseConvertedDTO.Repositories[0]);
                    
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// For host connections, ValidateHost runs first, and ValidateVc runs only if it returns
        /// false. Any other connection goes straight to ValidateVc. Any exception that escapes
        /// either check yields false.
        /// </summary>
        public bool Validate(WebServiceConnectionDTO e, bool resolveShellAccount, bool openPorts)
        {
            try
            {
                if (e is HostConnectionDTO && ValidateHost(e, resolveShellAccount, openPorts))
                {
                    return true;
                }
                return ValidateVc(e);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Mutates e. An out-of-range port (for example -1) becomes 443. The host name is
        /// DNS-resolved unless it is already an IP address, and the API is then resolved. Any
        /// failure returns false rather than throwing.
        /// </summary>
        private static bool ValidateVc(WebServiceConnectionDTO e)
        {
            // Fix invalid ports.

            if (e.WebServiceCredentials.Port > 65536 || e.WebServiceCredentials.Port < 0)
            {
                e.WebServiceCredentials.Port = 443;
            }
            if (!HostString.IsIpMatch(e.Host))
            {
                try
                {
                    Resolvers.ResolveDns(e);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            try
            {
                Resolvers.ResolveApi(e);
            }
            catch (Exception ex)
            {
                // The result of walking to the innermost exception is not used; the method simply
                // reports false.
                for (Exception err = ex; err.InnerException != null; err = err.InnerException) { }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same shape as ValidateVc, but an out-of-range port becomes 22. Every failure inside the
        /// try maps to false; only the ArgumentException for a non-host DTO escapes, and Validate
        /// never triggers it.
        /// </summary>
        private bool ValidateHost(WebServiceConnectionDTO e, bool resolveShellAccount, bool openPorts)
        {
            // Fix invalid ports.
            if (e.WebServiceCredentials.Port > 65536 || e.WebServiceCredentials.Port < 0)
            {
                e.WebServiceCredentials.Port = 22;
            }

            var host = e as HostConnectionDTO;
            if (host == null)
            {
                throw new ArgumentException("Must be a HostConnectionDTO", "e");
            }

            // try dns
            if (!HostString.IsIpMatch(host.Host))
            {
                try
                {
                    Resolvers.ResolveDns(host);
                }
                catch (Exception)
                {
                    return false;
                }
            }


            // try ws
            try
            {
                var api = Resolvers.ResolveApi(host);
                // The API string is compared case-insensitively. If it contains "esxi" or " 3i ",
                // the shell, firewall and SSH checks are skipped entirely, and the host validates
                // on DNS and API alone.
                if (!api.ToLower().Contains("esxi") && !api.ToLower().Contains(" 3i "))
                {
                    // try ssh
                    if (resolveShellAccount)
                    {
                        Resolvers.ResolveShellAccount(_adapterFactory, host);
                    }

                    // When openPorts is set, only rulesets reported closed are enabled. Any
                    // failure there is wrapped in a FirewallException, which the catch below turns
                    // into false.
                    if (openPorts)
                    {
                        var hostManager = new HostManager( _adapterFactory, host);
                        try
                        {
                            if (!Resolvers.IsPortOpen(host, "nfsClient"))
                            {
                                hostManager.EnableRuleset("nfsClient");
                            }

                            if (!Resolvers.IsPortOpen(host, "sshClient"))
                            {
                                hostManager.EnableRuleset("sshClient");
                            }
                        }
                        catch (Exception ex)
                        {
                            throw new FirewallException(
                                string.Format("Could not open firewall ports on this host.  This is possibly an incompatible host."), ex);
                        }
                    }

                    // These checks run whether or not openPorts was set. With openPorts false, a
                    // closed ruleset therefore fails validation instead of being opened.
                    if (!Resolvers.IsPortOpen(host, "nfsClient"))
                    {
                        throw new FirewallException(
                            string.Format("The firewall on this host does not allow outbound {0} connections.", "CIFS"));
                    }

                    // Validate outgoing SSH connections.
                    if (!Resolvers.IsPortOpen(host, "sshClient"))
                    {
                        throw new FirewallException(
                            string.Format("The firewall on this host does not allow outbound {0} connections.", "SSH"));
                    }

                    // SSH connectivity is checked last, only after both outbound rulesets are
                    // confirmed open.
                    Resolvers.ResolveSsh(_adapterFactory, host);
                }
            }
            catch (UserSshAuthenticationException)
            {
                // Problems with autentification.
                return false;
            }
            catch (InvalidOperationException ex)
            {
                for (Exception err = ex; err.InnerException != null; err = err.InnerException) { }
                return false;
            }
            catch (FirewallException)
            {
                return false;
            }
            catch (Exception ex)
            {
                for (Exception err = ex; err.InnerException != null; err = err.InnerException) { }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Order of steps: open the user log, mark the job started, collect VMs, save, filter and
        /// queue tasks, publish progress, decide any early completion, save again and save the
        /// tasks. An exception while collecting leaves vms null, which later completes the job with
        /// errors.
        /// </summary>
        public override void Run()
        {
            OpenUserLogForJob();

            var vms = default(List<VirtualMachineNodeDTO> );
            int errors = 0;
            int vmCount = 0;
            try
            {
                SetStarted();
                // A non-empty BackupGroupID selects group mode; otherwise the single inventory
                // node named in the DTO is used.
                if (_baseConvertedDTO.BackupGroupID != Guid.Empty)
                {
                    vms = HandleBackupGroupJob();
                }
                else
                {
                    vms = HandleSingleInventoryItemBackupJob();
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("BJ run exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                _userLogger.WriteError(ex);
            }
            // Persists the started state before any task is queued.
            Save();

            // Add tasks to queue.
            if (vms != null)
            {
                // The lock is held while tasks are created and queued. OnTaskFinished takes the
                // same lock, so a task that finishes early waits until the whole list is built and
                // cannot judge completion on a partial list.
                lock (_tasks)
                {
                    List<VirtualMachineNodeDTO> vmsToRemove = new List<VirtualMachineNodeDTO>();
                    foreach (VirtualMachineNodeDTO vmToRemove in vms)
                    {
                        // When the lowest bit of BackupFlagType is set, powered-on VMs are
                        // dropped. They are gathered first and removed afterwards because removing
                        // from vms inside its own foreach would throw.
                        if ((((int)BackupFlagType & 1) == 1) && (vmToRemove.PowerState == PowerStateTypes.PoweredOn))
                        {
                            _userLogger.WriteMessage(String.Format(ixleVanCommonStrings.skippedbecauseofpower, vmToRemove.Name, vmToRemove.PowerState));
                            vmsToRemove.Add(vmToRemove);
                        }
                    }
                    vmsToRemove.ForEach(each => vms.Remove(each));

                    // The replication license state is read once and handed to every task.
                    LicenseValidationType licensingMode = _licensingService.CheckFeatureState(FeatureTypes.Replication);
                    foreach (VirtualMachineNodeDTO vm in vms)
                    {
                        IBackupJobTaskBE task = null;
                        try
                        {
                            // VMs that are disconnected, have no UUID or are listed by UUID in
                            // ExcludedVMs are logged and skipped. They count toward neither
                            // vmCount nor errors.
                            if (vm.ConnectionState != VirtualMachineConnectionStateTypes.Connected)
                            {
                                _userLogger.WriteMessage(String.Format(ixleVanCommonStrings.skippedbecauseofconnection, vm.Name, vm.ConnectionState));
                                continue;
                            }
                            if (String.IsNullOrEmpty(vm.UUID))
                            {
                                _userLogger.WriteMessage(String.Format(ixleVanCommonStrings.skippedbecauseaunique, vm.Name));
                                continue;
                            }
                            if (_baseConvertedDTO.ExcludedVMs.Contains(vm.UUID))
                            {
                                _userLogger.WriteMessage(String.Format(ixleVanCommonStrings.skippedbecauseofexclusion, vm.Name, vm.UUID));
                                continue;
                            }
                            // Counts VMs that passed the filters, before creation is attempted, so
                            // a VM whose task then fails is still counted.
                            vmCount++;
                            Logger.Get().WriteWarning("Attempting to create vmNode number {0} of {1}", vmCount, vms.Count);

                            //create task

                            InventoryNodeDTO OwnerInventoryNode = FindInventoryNodeDTO(_baseConvertedDTO, vm);
                            // The full vms list is passed to every task along with its own VM.
                            task = _jobFactory.CreateBackupJobTask(Name, vm, OwnerInventoryNode, Repository.ID, _baseConvertedDTO, licensingMode, vms);
                            task.Status.State = TaskStateTypes.Running;
                            task.Priority = _baseConvertedDTO.Priority;
                            task.RunImmediateIgnoreLocks = _baseConvertedDTO.RunImmediateIgnoreLocks;
                            // The handler is attached before QueueTask, so a task that finishes
                            // immediately after queuing still reports back to the job.
                            task.OnTaskFinished += OnTaskFinished;
                            _userLogger.WriteMessage(ixleVanCommonStrings.Backuptaskforvirtual, task.ID, vm.Name, vm.UUID);
                            // The task is added before QueueTask. If queuing throws, the task
                            // stays in _tasks and is told about the failure through
                            // OnTaskCreationError.
                            _tasks.Add(task);

                            // Queue Task to the scheduler.
                            _scheduler.QueueTask(task);
                            _userLogger.WriteMessage(ixleVanCommonStrings.BackuptaskforvirtualQueued, task.ID, vm.Name, vm.UUID);
                        }
                        catch (Exception ex)
                        {
                            _userLogger.WriteMessage(String.Format(ixleVanCommonStrings.failedtohavetaskCreated, vm.Name));
                            _userLogger.WriteError(ex);
                            errors++;

                            // task is still null when CreateBackupJobTask itself threw, so there
                            // is nothing to notify.
                            if (task != null)
                            {
                                task.OnTaskCreationError(ex);
                            }
                        }
                    }

                    _userLogger.WriteMessage(ixleVanCommonStrings.Completedretrievingvirtualmachinesand);
                    _userLogger.WriteMessage(String.Format(ixleVanCommonStrings.Totaltaskscreated, ((!(_tasks.Count == 0)) ? (_tasks.Count) : 0)));
                }
                DomainEvents.OnJobChanged(new JobChangedEventArgs(NotificationTypes.TaskProgress, GetDTOCopy()));
            }

            // Example: three VMs whose task creation all failed gives errors 3 == Count 3, so the
            // job completes with errors. An empty list gives 0 == 0 and completes as Success with
            // a "found no VMs" message.
            if (vms == null || errors == vms.Count)
            {
                if (vms == null)
                {
                    SetCompleted(JobStatusTypes.CompletedWithErrors, ixleVanCommonStrings.BackupJobVMsNull);
                }
                else if (vms.Count > 0)
                {
                    SetCompleted(JobStatusTypes.CompletedWithErrors, ixleVanCommonStrings.BackupJobAllTasksFailed);
                }
                else if (vms.Count == 0)
                {
                    _userLogger.WriteMessage(ixleVanCommonStrings.Backupjobfoundnovirtual);
                    SetCompleted(JobStatusTypes.Success);
                }
                DomainEvents.OnJobChanged(new JobChangedEventArgs(NotificationTypes.TaskCompleted, GetDTOCopy()));
            }
            else if (vmCount == 0)
            {
                _userLogger.WriteMessage(ixleVanCommonStrings.Backupjobcontainednovirtual);
                SetCompleted(JobStatusTypes.Success);
                DomainEvents.OnJobChanged(new JobChangedEventArgs(NotificationTypes.TaskCompleted, GetDTOCopy()));
            }
            else if (errors > 0)
            {
                _userLogger.WriteMessage(String.Format(ixleVanCommonStrings.Backupjobcompletedbutfailed, errors));
            }
            else if (_tasks.Count == 0)
            {
                SetCompleted(JobStatusTypes.Success);
            }

            // Saves the job and then each task; SaveJobTasks iterates _tasks without taking its
            // lock.
            Save();
            SaveJobTasks();
        }

        /// <summary>
        /// For group jobs, only active members whose InvNodeRefID equals the VM's own
        /// VirtualizationObjectRefID match, so this finds a node only when the VM itself is a
        /// member. The cache is tried before a live lookup through the member's connection, and the
        /// first hit wins. Every other case falls back to _inventoryNodeDTO.
        /// </summary>
        private InventoryNodeDTO FindInventoryNodeDTO(BackupJobDTO _baseConvertedDTO, VirtualMachineNodeDTO vm)
        {
            InventoryNodeDTO inventoryObj = null;
            
            if (_baseConvertedDTO.BackupGroupID != Guid.Empty)
            {
                var group = _backupGroupData.GetGroup(_baseConvertedDTO.BackupGroupID);

                if (group != null)
                {
                    List<BackupGroupMemberDTO> members = group.Members.FindAll(
                        member => member.InvNodeRefID == vm.VirtualizationObjectRefID
                                  && member.IsActive);

                    foreach (var member in members)
                    {
                        inventoryObj = (InventoryNodeDTO)InventoryCache.Get().FindNodeByConnectionID(member.InvNodeRefID, member.InvSrcConnID, true);
                        // return the inventory node if its already cached.
                        if (inventoryObj != null)
                            return inventoryObj;

                        var memberConnection = ConnectionCache.Get().GetConnectionById(member.InvSrcConnID);
                        if (memberConnection != null)
                        {
                            inventoryObj = VirtualizationAccess.InventoryVao(memberConnection).GetInventoryNodeNonRecursive(member.InvNodeRefID);
                            if (inventoryObj != null)
                                return inventoryObj;
                        }
                    }
                }
            }
            return _inventoryNodeDTO;
        }

        /// <summary>
        /// Returns null when the connection is missing, the node is not found, the node is
        /// disconnected without credentials, or no business entity can be built. Run treats null as
        /// a failed job.
        /// </summary>
        private List<VirtualMachineNodeDTO> HandleSingleInventoryItemBackupJob()
        {
            List<VirtualMachineNodeDTO> vms = null;

            _userLogger.WriteMessage(ixleVanCommonStrings.Retrievinginventorynodeforthe);

            var connection = ConnectionCache.Get().GetConnectionById(_baseConvertedDTO.InventorySourceId);

            // When the connection is missing, _inventoryNodeDTO is not assigned here and keeps
            // whatever value it already had.
            if (connection == null)
            {
                _userLogger.WriteMessage(String.Format(ixleVanCommonStrings.Nocredentialsprovidedfor, _baseConvertedDTO.InventoryNodeName));
            }
            else
            {
                IInventoryVao iivao = VirtualizationAccess.InventoryVao(connection);
                _inventoryNodeDTO = iivao.GetInventoryNodeNonRecursive(_baseConvertedDTO.InventoryNodeVirtualizationObjectId);

            }

            if (_inventoryNodeDTO != null)
            {
                // Check to see that the node is connected.
                if (_inventoryNodeDTO is IInventoryClientConnection)
                {
                    var clientNode = (IInventoryClientConnection) _inventoryNodeDTO;
                    // A node whose client connection lacks credentials stops the job before any VM
                    // listing. The warning names it as VC for a vCenter root node and as host
                    // otherwise.
                    if (clientNode.LocalConnectionState == ClientConnectionState.DisconnectedNoCredentials)
                    {
                        var type = "host";
                        if (_inventoryNodeDTO is VirtualCenterRootNodeDTO)
                            type = "VC";

                        _userLogger.WriteWarning(ixleVanCommonStrings.Theinventorynode, _baseConvertedDTO.InventoryNodeName, _baseConvertedDTO.InventoryNodeVirtualizationObjectId,
                            type, _inventoryNodeDTO.ConnectionName);
                        Logger.Get().WriteError("The inventory node {0} [{1}] is on a disconnected {2}: {3}", _baseConvertedDTO.InventoryNodeName, _baseConvertedDTO.InventoryNodeVirtualizationObjectId,
                            type, _inventoryNodeDTO.ConnectionName);
                        return vms;
                    }
                }
                
                // The inventory entity is disposed as soon as its VMs have been listed; only the
                // returned DTO list outlives it.
                using (var inventoryNode = InventoryFactory.CreateNewInventory(_inventoryNodeDTO, connection, false))
                {
                    _userLogger.WriteMessage(ixleVanCommonStrings.Retrievingvirtualmachinesforthe);
                    if (inventoryNode == null)
                    {
                        Logger.Get().WriteError("The inventory node {0} could not generate a business entity.", DTO.Name);
                    }
                    else
                    {
                        vms = inventoryNode.FindAllVirtualMachines();
                    }
                }
            }
            else
            {
                _userLogger.WriteWarning(ixleVanCommonStrings.InventoryItemNotFound, _baseConvertedDTO.InventoryNodeName, _baseConvertedDTO.InventoryNodeVirtualizationObjectId);
                _userLogger.WriteWarning(ixleVanCommonStrings.Themostlikelycauseof);
            }

            return vms;
        }
        /// <summary>
        /// Throws when the group is missing; Run catches the exception and ends up with null vms.
        /// VM lists from active members are merged and de-duplicated. The result is null if no
        /// member produced a list, and empty if members produced only empty lists.
        /// </summary>
        private List<VirtualMachineNodeDTO> HandleBackupGroupJob()
        {
            List<VirtualMachineNodeDTO> vms = null;

            var group = _backupGroupData.GetGroup(_baseConvertedDTO.BackupGroupID);
            if (group == null)
            {
                throw new ApplicationException(String.Format("Unable to find Backup Group with ID {0}", _baseConvertedDTO.BackupGroupID));
            }
            _userLogger.WriteMessage(ixleVanCommonStrings.Retrievinginventorynodesforthe);
            foreach (var backupHost in group.Members)
            {
                if (!backupHost.IsActive)
                {
                    continue;
                }
            
                var connection = ConnectionCache.Get().GetConnectionById(backupHost.InvSrcConnID);

                if (connection == null)
                {
                    _userLogger.WriteMessage(String.Format(ixleVanCommonStrings.Nocredentialsprovidedfor, backupHost.NodeName));
                    // Clearing the field makes a member without a connection skip listing rather
                    // than reuse the previous member's node.
                    _inventoryNodeDTO = null;
                }
                else
                {
                    IInventoryVao iivao = VirtualizationAccess.InventoryVao(connection);
                    _inventoryNodeDTO = iivao.GetInventoryNodeNonRecursive(backupHost.InvNodeRefID);

                }

                if (_inventoryNodeDTO != null)
                {
                    using (var inventoryNode = InventoryFactory.CreateNewInventory(_inventoryNodeDTO, connection, false))
                    {
                        _userLogger.WriteMessage(String.Format(ixleVanCommonStrings.Retrievingvirtualmachinesforgroup, backupHost.NodeName));
                        // An entity without a VirtualizationObjectRefID is treated the same as one
                        // that could not be built.
                        if (inventoryNode == null || String.IsNullOrEmpty(inventoryNode.VirtualizationObjectRefID))
                        {
                            Logger.Get().WriteError("The inventory node {0} could not generate a business entity.", backupHost.NodeName);
                        }
                        else
                        {
                            var currentvms = inventoryNode.FindAllVirtualMachines();
                            if (currentvms != null)
                            {
                                // The first member's list is adopted as-is and later lists are
                                // appended into it.
                                if (vms != null)
                                {
                                    vms.AddRange(currentvms);
                                }
                                else
                                {
                                    vms = currentvms;
                                }
                            }
                        }
                    }
                }
            }
            
            if (vms != null)
            {
                // Example: two hosts in the group that both report the same VM leave one entry,
                // per VirtualMachineNodeDTOComparer; the first occurrence is kept.
                vms = vms.Distinct(new VirtualMachineNodeDTOComparer()).ToList();
                
            }
            return vms;
        }
        /// <summary>
        /// Sets the cancel flag, then cancels only tasks that have not started (StartedOn is still
        /// MinValue). Running tasks are left to finish. The return value is the flag that was just
        /// set.
        /// </summary>
        public override bool Cancel()
        {
            _userLogger.WriteMessage(ixleVanCommonStrings.Cancelingjob);

            lock (_cancelLock)
            {
                _cancel = true;
            }

            var queued = new List<IBackupJobTaskBE>();
            lock (_tasks)
            {
                foreach (var task in _tasks)
                {
                    if (task.StartedOn == DateTime.MinValue) // not started yet: queued, or held by the scheduler's pass
                    {
                        _userLogger.WriteMessage(String.Format(ixleVanCommonStrings.Canceling, task.ID));
                        queued.Add(task);
                    }
                }
            }
            // as the resource manager cancels a queued task (its notice goes to the job service: outside the task list's lock)
            queued.ForEach(task => task.Cancel(false, "User canceled"));

            return _cancel;
        }

        /// <summary>
        /// Returns a snapshot copy so callers can iterate it without holding the _tasks lock.
        /// </summary>
        public override List<Guid> GetTaskIDs()
        {
            var retval = new List<Guid>();
            lock (_tasks)
            {
                retval.AddRange(_tasks.Select(task => task.ID));
            }
            return retval;
        }

        /// <summary>
        /// Replaces the base copy's JobTasks with fresh copies taken from the live tasks under the
        /// lock.
        /// </summary>
        public override JobDTO GetDTOCopy()
        {
            var copy = base.GetDTOCopy();
            copy.JobTasks = new List<JobTaskDTO>();
            lock (_tasks)
            {
                foreach (var task in _tasks)
                    copy.JobTasks.Add(task.GetDTOCopy());
            }
            return copy;
        }

        /// <summary>
        /// Persists through the base class and then through the job data manager, and writes a
        /// user-log line on every save; Run alone saves at least twice.
        /// </summary>
        public override void Save()
        {
            base.Save();
            _jobData.Save(DTO);
            _userLogger.WriteMessage(ixleVanCommonStrings.Thejobhasbeensaved);
        }

        protected virtual void SaveJobTasks()
        {
            foreach (var task in _tasks) task.Save();
        }

        /// <summary>
        /// Only a sender of the concrete BackupJobTaskBE type has its handler removed. Completion
        /// is decided under the _tasks lock, while logging, saving, notification and OnJobCompleted
        /// run after the lock is released.
        /// </summary>
        protected virtual void OnTaskFinished(object sender, EventArgs e)
        {
            // Remove handler (it's not even that important, but may as well be safe with it)
            var task = sender as BackupJobTaskBE;
            if (task != null)
                task.OnTaskFinished -= OnTaskFinished;

            lock (_tasks)
            {
                // Example: with three tasks where two are Completed and done running and one is
                // still Running, this call returns. The job completes only on the call that finds
                // all three finished.
                bool shouldfinish = _tasks.Any(task1 => task1.Status.State != TaskStateTypes.Completed || !task1.CompletedRunning);

                if (shouldfinish)
                    return;

                // If two last tasks finish together, they serialize on the lock; once the job is
                // in the Completed state, the later call returns here and does not complete or
                // notify again.
                if (State.Equals(JobStateTypes.Completed))
                    return;

                lock (_cancelLock)
                {
                    // The final status depends only on the cancel flag: Canceled or Success,
                    // regardless of individual task outcomes.
                    SetCompleted(_cancel ? JobStatusTypes.Canceled : JobStatusTypes.Success);
                }
            }
            _userLogger.WriteMessage(ixleVanCommonStrings.Alltaskshavecompletedfor);

            Save();

            var args = new JobChangedEventArgs(NotificationTypes.TaskCompleted, GetDTOCopy());
            DomainEvents.OnJobChanged(args);

            // 60 sec is a lot, but just in case it's really really busy..
            args.EmailProcessingDone.WaitOne(60000);

            OnJobCompleted();
        }

        /// <summary>
        /// Opens a User Log
        /// </summary>
        protected virtual void OpenUserLogForJob()
        {
            _userLogger = new UserLogger("Jobs", "Backup", ValidatedName, ID, null);

            // Row 1
            var ranger = Assembly.GetExecutingAssembly();
            Version assemblyVersion = ranger.GetName().Version;
            _userLogger.WriteSeparator();
            _userLogger.WriteMessage(ixleVanCommonStrings.UserLogLine1, ixleVanCommonStrings.ixleVanLongName, assemblyVersion, Name);

            // Row 2
            _userLogger.WriteMessage(ixleVanCommonStrings.UserLogLine2, _baseConvertedDTO.InventoryNodeName);
            // Row 2-3
            if (ExcludedVMs != null && ExcludedVMs.Count > 0)
            {
                _userLogger.WriteMessage(ixleVanCommonStrings.logExcludedVMUuids, ExcludedVMs.ToString("; "));
            }
            // Row 3
            var stf = ixleVanCommonStrings.ResourceManager.GetString(SpaceSavingTechnologyType.ToString());
            stf = stf ?? SpaceSavingTechnologyType.ToString();
            _userLogger.WriteMessage(ixleVanCommonStrings.UserLogLine3, BackupFlagType.GetFriendlyName(), stf);

            _userLogger.WriteSeparator();
        }

        /// <summary>
        /// If any task is not yet disposable, waits up to 120000 ms for _doneEvent, then disposes
        /// every task whether or not the signal came. The _tasks lock is held for the whole wait,
        /// so other users of the list block until it ends.
        /// </summary>
        protected override void DisposeTasks()
        {
            lock (_tasks)
            {
                if(NonDisposableTasks > 0)
                {
                    Logger.Get().WriteDebug("Waiting for all tasks to be disposable for the job '{0}'", Name);
                    _doneEvent.WaitOne(120000);
                }

                Logger.Get().WriteDebug("Disposing all tasks for the job '{0}'", Name);
                _tasks.ForEach(task => task.Dispose());
            }
        }

        #endregion
        #region Implementation of IJobBE
        /// <summary>
        /// The explicit IJobBE members forward to the inherited members of the same names.
        /// </summary>
        Type IJobBE.DTOType
        {
            get { return DTOType; }
        }
        bool IJobBE.IsEmpty
        {
            get { return IsEmpty; }
        }
        object IJobBE.SyncRoot
        {
            get { return SyncRoot; }
        }
        #endregion
    }
}
