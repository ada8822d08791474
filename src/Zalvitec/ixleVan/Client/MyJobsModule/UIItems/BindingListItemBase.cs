/*
 * Builds one row of a bindable job list for a job, a job task or a job template, and derives
 * display text from the DTOs it holds: source, destination, technology type and formatted
 * duration. The constructors store the DTOs and providers and fix the item's BindingListType.
 * Derived strings are computed on first read and cached in fields, and the DTO setters leave those
 * caches untouched. Job-level source and destination pass every task of the job through the same
 * per-task helpers, collect the results into an ArrayList, and collapse it to empty, the single
 * entry, or the "more than one" text. DTO setters call virtual NotifyPropertiesChanged hooks that
 * subclasses can override to raise PropertyChanged through NotifyPropertyChanged.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Zalvitec.Common.DTO;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Utilities;
using Zalvitec.ixleVan.Localization;
using Zalvitec.Common.ExtensionMethods;
using Zalvitec.ixleVan.Client.MyJobsModule.Presenters;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Client.MyJobsModule.UIItems
{
    #region Interfaces
    public abstract partial class BindingListItemBase : INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// Joins a host or repository name to a machine name, e.g. "hostA-&gt;vm1". When the first
        /// part is empty the helpers strip the leading separator so only the machine name remains.
        /// </summary>
        private const string separator = "->";
        /// <summary>
        /// Resolves connection ids to host names for backup and replication tasks. It is set only
        /// by the constructors that take a connection provider.
        /// </summary>
        readonly IConnectionProvider _connectionService;
        /// <summary>
        /// Set only by the four-argument task constructor. When it is null, GetTaskSource skips the
        /// host-by-UUID fallback.
        /// </summary>
        readonly IInventoryProvider _inventoryService;
        /// <summary>
        /// Explicit backing delegate for PropertyChanged, so NotifyPropertyChanged can invoke the
        /// handlers directly.
        /// </summary>
        private PropertyChangedEventHandler _propertyChanged;
        private JobDTO _jobDTO;
        private JobTaskDTO _jobTaskDTO;
        private JobTemplateDTO _jobTemplateDTO;
        /// <summary>
        /// Fixed at construction to Job, Task or Template. The single-provider and parameterless
        /// constructors leave it at the enum default.
        /// </summary>
        private readonly BindingListType _bindingListType;
        /// <summary>
        /// _jobSource through _type are lazy caches. Each is filled on its first read and kept for
        /// the life of the item.
        /// </summary>
        private string _jobSource;
        private string _jobDestination;
        private string _jobTaskSource;
        private string _jobTaskDestination;
        private string _type;
        #endregion

        #region Events
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { this._propertyChanged += value; }
            remove { this._propertyChanged -= value; }
        }
        #endregion

        #region Constructors..
        /// <summary>
        /// Job row: only the job DTO is held, so task and template lookups see null.
        /// </summary>
        public BindingListItemBase(JobDTO jobDTO, IConnectionProvider connectionService)
            : this(connectionService)
        {
            this._jobDTO = jobDTO;
            this._bindingListType = BindingListType.Job;
        }

        /// <summary>
        /// Task row: the owning job is kept as well, because GetTaskSource reads the job's task
        /// count and job type.
        /// </summary>
        public BindingListItemBase(JobTaskDTO jobTaskDTO, JobDTO jobDTO, IConnectionProvider connectionService)
            : this(connectionService)
        {
            this._jobTaskDTO = jobTaskDTO;
            this._jobDTO = jobDTO;
            this._bindingListType = BindingListType.Task;
        }

        /// <summary>
        /// Adds the inventory provider, which lets a backup task with no known connection find its
        /// host by machine UUID.
        /// </summary>
        public BindingListItemBase(JobTaskDTO jobTaskDTO, JobDTO jobDTO, IConnectionProvider connectionService, IInventoryProvider inventoryService)
            :this(jobTaskDTO, jobDTO, connectionService)
        {
            this._inventoryService = inventoryService;
        }

        /// <summary>
        /// Template row: JobDTO and JobTaskDTO stay null, so JobId and JobTaskId both return
        /// Guid.Empty.
        /// </summary>
        public BindingListItemBase(JobTemplateDTO jobTemplateDTO, IConnectionProvider connectionService)
            : this(connectionService)
        {
            this._jobTemplateDTO = jobTemplateDTO;
            this._bindingListType = BindingListType.Template;
        }

        /// <summary>
        /// Base constructor that the DTO constructors chain to; it only stores the connection
        /// provider.
        /// </summary>
        public BindingListItemBase(IConnectionProvider connectionService)
        {
            this._connectionService = connectionService;
        }

        public BindingListItemBase()
        {
        }
        #endregion
        #region INotify Handlers..
        internal JobDTO JobDTO
        {
            get { return this._jobDTO; 
            }
            set
            {
                this._jobDTO = value;
                // Passes the new job to a NotifyPropertiesChanged overload, which does nothing
                // here unless a subclass overrides it.
                this.NotifyPropertiesChanged(_jobDTO);
            }
        }

        /// <summary>
        /// Template version/instance ID, only instances for Jobs for now
        /// </summary>
        public virtual Guid TemplateId
        {
            get { return JobDTO.TemplateVersionID; }
        }

        internal BindingListType BindingListType
        {
            get { return this._bindingListType; }
        }

        /// <summary>
        /// False for template rows, because no job is held.
        /// </summary>
        internal bool IsJobRunning
        {
            get
            {
                return this._jobDTO != null && this._jobDTO.State.Equals(JobStateTypes.Running);
            }
        }

        internal bool IsJobTaskRunningOrComplete
        {
            get
            {
                // Null task gives false; otherwise true only for the Running or Complete task
                // states.
                return this._jobTaskDTO != null && (this._jobTaskDTO.Status.State.Equals(TaskStateTypes.Running) || this._jobTaskDTO.Status.State.Equals(TaskStateTypes.Complete));
            }
        }

        internal DateTime JobStartTime
        {
            get {return JobDTO.StartedOn; }
        }

       internal string JobSource
        {
            get 
            {
                // The cache test is IsNullOrEmpty, so an empty result (no tasks or a null first
                // entry) is recomputed on every read. JobDestination tests only for null.
                if (string.IsNullOrEmpty(_jobSource))
                {
                    System.Collections.ArrayList list = GetJobSource(this._jobDTO);
                    // Two backup tasks each add the "more than one" text, so the count is 2 and
                    // that text is shown. Two restore tasks from the same repository add the
                    // repository name once, so that name is shown alone.
                    this._jobSource = list.Count.Equals(0) || list[0] == null ? string.Empty : (list.Count.Equals(1) ? list[0].ToString() : ixleVanCommonStrings.JobViewListMoreThanOne);
                }
                
                return this._jobSource;
            }
            set
            {
                // Overrides the computed value; assigning an empty string makes the next read
                // compute it again.
                this._jobSource = value;
            }
        }

        internal string JobDestination
        {
            get 
            {
                if (this._jobDestination == null)
                {
                    System.Collections.ArrayList list = GetJobDestination(this._jobDTO);
                    // Yields null when no task produced an entry. Replication destinations are
                    // added without de-duplication, so two replication tasks always show "more
                    // than one", even when their destinations match.
                    this._jobDestination = list.Count.Equals(0) ? null : (list.Count.Equals(1) ? (list[0] == null ? null : list[0].ToString()) : ixleVanCommonStrings.JobViewListMoreThanOne);
                }
                
                return this._jobDestination;
            }
        }

        internal string TemplateName
        {
            get { return _jobTemplateDTO.Name; }
        }

        internal string JobName
        {
            // Falls back to the template name when the job has no name.
            get { return JobDTO.Name ?? TemplateName; }
        }

        internal string TaskName
        {
            // Prefers the task's machine name and uses the task name only when the machine name is
            // null.
            get { return JobTaskDTO.MachineName ?? JobTaskDTO.TaskName; }
        }

        internal TaskTypes TaskType
        {
            get { return JobTaskDTO.TaskType; }
        }

        internal JobTypes JobType
        {
            get { return JobDTO.JobType; }
        }

        internal Guid JobId
        {
            // Guid.Empty when no job is held; Equals and GetHashCode rely on this value.
            get { return this._jobDTO == null ? Guid.Empty : this._jobDTO.ID; }
        }

        internal JobTaskDTO JobTaskDTO
        {
            get 
            {
                return this._jobTaskDTO; 
            }
            set
            {
                this._jobTaskDTO = value;
                // Notifies through the same hook as the job setter; the cached source and
                // destination strings are kept.
                this.NotifyPropertiesChanged(_jobTaskDTO);
            }
        }

        internal Guid JobTaskId
        {
            get
            {
                return this._jobTaskDTO == null ? Guid.Empty : this._jobTaskDTO.ID;
            }
        }

        internal JobTemplateDTO JobTemplateDTO
        {
            get
            {
                return this._jobTemplateDTO;
            }
            set
            {
                this._jobTemplateDTO = value;
                // Resolves to the JobTemplateDTO overload, because it is the more specific match
                // for this argument.
                this.NotifyPropertiesChanged(_jobTemplateDTO);
            }
        }

        internal Guid JobTemplateId
        {
            get
            {
                // Uses the template version id, not the template's own id, and is Guid.Empty for
                // rows without a template.
                return this._jobTemplateDTO == null ? Guid.Empty : this._jobTemplateDTO.TemplateVersionId;
            }
        }

        
        /// <summary>
        /// Default hook does nothing. Subclasses override it to raise PropertyChanged for the
        /// properties that depend on the given DTO.
        /// </summary>
        protected virtual void NotifyPropertiesChanged(DTOBase dto)
        {
        }

        internal virtual void NotifyPropertyChanged(string info)
        {
            // Raises nothing when no handler is attached.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Gets a short description of the technology type used by the job or task.
        /// </summary>
        /// <returns></returns>
        public string GetTypeDescription()
        {
            // Computed only while the cache is null. If no branch matches, the cache stays null,
            // so this block runs again on every call.
            if (this._type == null)
            {
                if (this.JobDTO != null && this.JobDTO is BackupJobDTO)
                {
                    this._type = ((BackupJobDTO)this.JobDTO).SpaceSavingTechnologyType.GetFriendlyName();
                }
                // This is a separate if, not an else if. A backup job therefore also reaches the
                // restore-task test, and that branch can replace the backup value when the row
                // holds a restore task with a save point.
                if (this.JobDTO != null && this.JobDTO is ReplicationJobDTO)
                {
                    this._type = ((ReplicationJobDTO)this.JobDTO).ReplicationTechnologyType.GetFriendlyName();
                }
                else if (this.JobTaskDTO != null && this.JobTaskDTO is RestoreJobTaskDTO && ((RestoreJobTaskDTO)this.JobTaskDTO).TargetVMSavePoint != null
                    && ((RestoreJobTaskDTO)this.JobTaskDTO).TargetVMSavePoint.SavePoint != null)
                {
                    this._type = ((RestoreJobTaskDTO)this.JobTaskDTO).TargetVMSavePoint.SavePoint.SpaceSavingTechTypeID.GetFriendlyName();
                }
            }

            if (this._type == null)
            {
                // An empty string is returned but not cached.
                return string.Empty;
            }
            else if (LanguageUtilities.isJapaneseOrChinese())
            {
                // For Japanese or Chinese UI the full friendly name is returned, since those
                // strings are not split on spaces.
                return this._type;
            }
            else
            {
                // Other languages keep only the first word, e.g. "Alpha Beta" becomes "Alpha"; a
                // name without a space is returned whole.
                int index = this._type.IndexOf(' ');
                if (index > -1)
                {
                    return this._type.Substring(0, index);
                }
                else
                {
                    return this._type;
                }
            }
        }

        /// <summary>
        /// Gets the job task source
        /// </summary>
        /// <returns></returns>
        public string GetJobTaskSource()
        {
            // The list is null, so no aggregation happens and the multi-task shortcut is skipped.
            // Unmatched task types return string.Empty, which is still cached because it is not
            // null.
            return this._jobTaskSource ?? (this._jobTaskSource = GetTaskSource(this._jobTaskDTO, this._jobDTO, null));
        }

        /// <summary>
        /// Gets the job task destination
        /// </summary>
        /// <returns></returns>
        public string GetJobTaskDestination()
        {
            if (this._jobTaskDestination != null)
            {
                return this._jobTaskDestination;
            }

            // A null result (possible for some destinations) is not cached and is recomputed on
            // the next call.
            this._jobTaskDestination = GetTaskDestination(this._jobTaskDTO, null);
            return this._jobTaskDestination;
        }

        /// <summary>
        /// Gets the job task source
        /// </summary>
        /// <param name="jobTaskDTO">Job task DTO</param>
        /// <param name="jobDTO">Generated job DTO DTO</param>
        /// <param name="sourceList">Array of sources</param>
        /// <returns>Source string</returns>
        private string GetTaskSource(JobTaskDTO jobTaskDTO, JobDTO jobDTO, System.Collections.ArrayList sourceList)
        {
           // The first matching runtime type test decides the branch. A task of none of the four
           // types returns string.Empty and adds nothing to the list.
           string source = string.Empty;
           if (jobTaskDTO is BackupJobTaskDTO)
           {
               BackupJobTaskDTO taskDTO = jobTaskDTO as BackupJobTaskDTO;

                     // Only when aggregating for a job with more than one task: it records "more
                     // than one" and returns without resolving connections. This reads the item's
                     // own job, not the jobDTO argument.
                     if(sourceList != null && this._jobDTO.JobTasks.Count > 1)
                     {
                        sourceList.Add(ixleVanCommonStrings.JobViewListMoreThanOne);
                        return ixleVanCommonStrings.JobViewListMoreThanOne;
                     }
               // A missing connection id becomes Guid.Empty. The template's inventory source is
               // then used, and that cast requires the template to be a BackupJobTemplateDTO.
               Guid sourceConnectionId = taskDTO.InventorySourceConnectionId.HasValue ? taskDTO.InventorySourceConnectionId.Value : Guid.Empty;
               if (sourceConnectionId == Guid.Empty && _jobTemplateDTO != null)
               {
                   sourceConnectionId = ((BackupJobTemplateDTO)_jobTemplateDTO).InventorySourceId;
               }
               var connection = this._connectionService.GetConnection(sourceConnectionId);

               // Without a connection the host stays at the NA text, which the later branches
               // treat as "host unknown".
               string sourceConnectionString = connection == null ? ixleVanCommonStrings.NA : connection.Host;

               //for physical machine the source on the connection will end up being null so it causes the display of the machine name only which is incorrect for addted phyiscal machines. In this case we try finding the host by UUID
               //(it will try finding in DB (FindMachinesForVM) if that fails then it will attempt to enumerate the virtualization hierarchy for the object and finds a match, this can be expensive
               if (sourceConnectionString == ixleVanCommonStrings.NA && this._inventoryService != null)
               {
                   // Reads the item's own task field, not the jobTaskDTO argument. If no host is
                   // found, the NA text remains; the else branch can set a null
                   // InventorySourceName.
                   if (_jobTaskDTO.MachineUUID != null)
                   {
                       var hostForVM = this._inventoryService.FindHostForVmByVmIdentifier(_jobTaskDTO.MachineUUID);
                       if ( hostForVM != null ) sourceConnectionString = hostForVM.Name;
                   }
                   else
                   {
                       sourceConnectionString = taskDTO.InventorySourceName;
                   }
               }

               // && binds tighter than ||. This branch is taken for a backup job whose node object
               // id is "PhysicalMachine", or for any physical-machine connection, and it shows the
               // machine name alone.
               if (jobDTO is BackupJobDTO && ((BackupJobDTO)jobDTO).InventoryNodeVirtualizationObjectId == "PhysicalMachine" || connection is PhysicalMachineConnectionDTO )
                   source = jobTaskDTO.MachineName;
               else if (sourceConnectionString != ixleVanCommonStrings.NA)
                   source = string.Format("{0}{1}{2}", sourceConnectionString, separator, jobTaskDTO.MachineName);
               else if (string.IsNullOrEmpty(jobTaskDTO.MachineName))
                   source = sourceConnectionString;
               else source = jobTaskDTO.MachineName;

               // Appended without de-duplication, so each backup task contributes one entry.
               if (sourceList != null) sourceList.Add(source);
           }

            #region Replication Source
           else if (jobTaskDTO is ReplicationJobTaskDTO)
           {
               // Uses the task's source connection and falls back to the template's only when the
               // lookup returns null. The cast requires a ReplicationJobTemplateDTO.
               var connection = this._connectionService.GetConnection(((ReplicationJobTaskDTO)jobTaskDTO).SourceConnectionId);
               if (this._jobTemplateDTO != null && connection == null)
               {
                   connection = this._connectionService.GetConnection(((ReplicationJobTemplateDTO)this._jobTemplateDTO).SourceConnectionId);
               }
               string machineType = jobTaskDTO.MachineName;
               if (this._jobTemplateDTO != null && string.IsNullOrEmpty(machineType))
               {
                   machineType = ((ReplicationJobTemplateDTO)this._jobTemplateDTO).InventoryNodeName;
               }
               // No connection and no name gives NA; a name only gives the name; a host only gives
               // the host; both give "host->name".
               if (connection == null)
               {
                   source = string.IsNullOrEmpty(machineType) ?
                       ixleVanCommonStrings.NA : machineType;
               }
               else
               {
                   source = string.IsNullOrEmpty(machineType) ?
                      connection.Host : string.Format("{0}{1}{2}",
                       connection.Host, separator, machineType);
               }
               if (sourceList != null) sourceList.Add(source);
           }
            #endregion
           else if (jobTaskDTO is RestoreJobTaskDTO)
           {
               // Needs both a save point and a repository; otherwise the source stays empty and
               // nothing is added to the list.
               if (((RestoreJobTaskDTO)jobTaskDTO).TargetVMSavePoint != null
                   && ((RestoreJobTaskDTO)jobTaskDTO).TargetVMSavePoint.Repository != null)
               {
                   source = string.Format("{0}{1}{2}",
                       ((RestoreJobTaskDTO)jobTaskDTO).TargetVMSavePoint.Repository.Name,
                       separator,
                       ((RestoreJobTaskDTO)jobTaskDTO).TargetVMSavePoint.SavePoint.MachineName);

                   // An empty repository name yields "->vm1", which is trimmed to "vm1".
                   if (source.StartsWith(separator))
                   {
                       source = source.Substring(source.IndexOf(separator) + separator.Length);
                   }
                   if (sourceList != null)
                   {
                       // Only the repository name is recorded, once, so restores from one
                       // repository collapse into a single list entry.
                       int index = sourceList.IndexOf(((RestoreJobTaskDTO)jobTaskDTO).TargetVMSavePoint.Repository.Name);
                       if (index.Equals(-1))
                       {
                           sourceList.Add(((RestoreJobTaskDTO)jobTaskDTO).TargetVMSavePoint.Repository.Name);
                       }
                   }
               }
           }
            else if (jobTaskDTO is PhysicalRestoreJobTaskDTO)
           {
               // No null checks here: the target save point and its repository must be present.
               PhysicalRestoreJobTaskDTO physicalRestoreJobTaskDTO = (PhysicalRestoreJobTaskDTO)jobTaskDTO;
               source = string.Format("{0}{1}{2}",
                              physicalRestoreJobTaskDTO.TargetSavePoint.Repository.Name,
                              separator,
                              physicalRestoreJobTaskDTO.MachineName);
               if (sourceList != null)
               {
                   int index = sourceList.IndexOf(physicalRestoreJobTaskDTO.TargetSavePoint.Repository.Name);
                   if (index.Equals(-1))
                   {
                       sourceList.Add(physicalRestoreJobTaskDTO.TargetSavePoint.Repository.Name);
                   }
               }
           }
           return source;
        }

        /// <summary>
        /// Gets the job task destination
        /// </summary>
        /// <param name="jobTaskDTO">job task DTO</param>
        /// <param name="destList">Array of destinations</param>
        /// <returns>Destination string</returns>
        private string GetTaskDestination(JobTaskDTO jobTaskDTO, System.Collections.ArrayList destList)
        {
            // Stays empty for a backup task with no repository name and for unmatched types.
            string destination = string.Empty;
            // if destination IS repository
            if (jobTaskDTO is BackupJobTaskDTO && ((BackupJobTaskDTO)jobTaskDTO).DestinationRepositoryName != null)
            {
                destination = ((BackupJobTaskDTO)jobTaskDTO).DestinationRepositoryName;
                // Strips a leading separator so a name such as "->repo" displays as "repo".
                if (destination.StartsWith(separator))
                {
                    destination = destination.Substring(destination.IndexOf(separator) + separator.Length);
                }

                if (destList != null)
                {
                    int index = destList.IndexOf(destination);
                    if (index.Equals(-1))
                    {
                        destList.Add(destination);
                    }
                }
            }

            #region Replication Destination
            // A plain if, not else if. A backup task is tested here and then against the restore
            // types, and none of these branches change its result.
            if (jobTaskDTO is ReplicationJobTaskDTO)
            {
                // Same fallback pattern as the replication source: the template's target host is
                // used only when the task's lookup returns null.
                var connection = this._connectionService.GetConnection(((ReplicationJobTaskDTO)jobTaskDTO).TargetHostConnectionId);
                if (this._jobTemplateDTO != null && connection == null)
                {
                    connection = this._connectionService.GetConnection(((ReplicationJobTemplateDTO)this._jobTemplateDTO).TargetHostConnectionId);
                }

                string replicaName = ((ReplicationJobTaskDTO)jobTaskDTO).ReplicaTemplateName;
                if (this._jobTemplateDTO != null && string.IsNullOrEmpty(replicaName))
                {
                    replicaName = ((ReplicationJobTemplateDTO)this._jobTemplateDTO).ReplicaTemplateName;
                }
                if (connection == null)
                {
                    destination = string.IsNullOrEmpty(replicaName) ? ixleVanCommonStrings.NA : replicaName;
                }
                else
                {
                    destination = string.IsNullOrEmpty(replicaName) ? connection.Host :
                        string.Format("{0}{1}{2}", connection.Host, separator, replicaName);
                }

                if (destList != null)
                {
                    destList.Add(destination);
                }
            }
            #endregion
            // if destination IS virtualization
            else if (jobTaskDTO is RestoreJobTaskDTO)
            {
                // This branch shows "targetHost->machine" using the save point's MachineName, but
                // records only the host name in the list, once.
                if (((RestoreJobTaskDTO)jobTaskDTO).TargetVMSavePoint != null
                    && ((RestoreJobTaskDTO)jobTaskDTO).TargetVMSavePoint.RestoreTargetHost != null)
                {
                    destination = string.Format("{0}{1}{2}",
                        ((RestoreJobTaskDTO)jobTaskDTO).TargetVMSavePoint.RestoreTargetHost.Name,
                        separator,
                        ((RestoreJobTaskDTO)jobTaskDTO).TargetVMSavePoint.MachineName);

                    if (destination.StartsWith(separator))
                    {
                        destination = destination.Substring(destination.IndexOf(separator) + separator.Length);
                    }

                    if (destList != null)
                    {
                        int index = destList.IndexOf(((RestoreJobTaskDTO)jobTaskDTO).TargetVMSavePoint.RestoreTargetHost.Name);
                        if (index.Equals(-1))
                        {
                            destList.Add(((RestoreJobTaskDTO)jobTaskDTO).TargetVMSavePoint.RestoreTargetHost.Name);
                        }
                    }
                }
                else if (((RestoreJobTaskDTO)jobTaskDTO).TargetVMSavePoint != null)
                {
                    // Without a target host, the host is taken from the task's inventory source
                    // name, or else from the save point's.
                    string _hostName =
                        !string.IsNullOrEmpty(((RestoreJobTaskDTO)jobTaskDTO).InventorySourceName) ?
                        ((RestoreJobTaskDTO)jobTaskDTO).InventorySourceName :
                        ((RestoreJobTaskDTO)jobTaskDTO).TargetVMSavePoint.SavePoint.InventorySourceName;

                    // A null host leaves the destination empty; that empty string is still added
                    // to the list, once.
                    if (_hostName != null)
                    {
                        // Prefers the task's machine name over the one stored on the save point.
                        if (((RestoreJobTaskDTO)jobTaskDTO).MachineName != null)
                        {
                            destination = string.Format("{0}{1}{2}",
                                _hostName,
                                separator,
                                ((RestoreJobTaskDTO)jobTaskDTO).MachineName);
                        }
                        else
                        {
                            destination = string.Format("{0}{1}{2}",
                                _hostName,
                                separator,
                                ((RestoreJobTaskDTO)jobTaskDTO).TargetVMSavePoint.SavePoint.MachineName);
                        }
                    }


                    if (destList != null)
                    {
                        int index = destList.IndexOf(destination);
                        if (index.Equals(-1))
                        {
                            destList.Add(destination);
                        }
                    }
                }
            }
            else if (jobTaskDTO is PhysicalRestoreJobTaskDTO)
            {
                // The destination is just the machine name, recorded once in the list.
                destination = ((PhysicalRestoreJobTaskDTO)jobTaskDTO).MachineName;
                if (destList != null)
                {
                    int index = destList.IndexOf(destination);
                    if (index.Equals(-1))
                    {
                        destList.Add(destination);
                    }
                }
            }
            return destination;
        }

        /// <summary>
        /// Calculate Job Source
        /// </summary>
        /// <param name="jobDTO">Job DTO</param>
        /// <returns>Array of sources</returns>
        private System.Collections.ArrayList GetJobSource(JobDTO jobDTO)
        {
            // A null job yields an empty list. Each task adds zero or more entries through
            // GetTaskSource, whose return values are ignored here.
            System.Collections.ArrayList sourceList = new System.Collections.ArrayList();
            if(jobDTO != null)
            {
                foreach (JobTaskDTO jobTaskDTO in jobDTO.JobTasks)
                {
                    GetTaskSource(jobTaskDTO, jobDTO, sourceList);
                }
            }

            return sourceList;
        }

        private System.Collections.ArrayList GetJobDestination(JobDTO jobDTO)
        {
            // Same pattern as GetJobSource, using GetTaskDestination.
            System.Collections.ArrayList destList = new System.Collections.ArrayList();
            if (jobDTO != null)
            {
                foreach (JobTaskDTO jobTaskDTO in jobDTO.JobTasks)
                {
                    GetTaskDestination(jobTaskDTO, destList);
                }
            }

            return destList;
        }

        /// <summary>
        /// Hook called by the JobTemplateDTO setter; it does nothing unless a subclass overrides
        /// it.
        /// </summary>
        protected virtual void NotifyPropertiesChanged(JobTemplateDTO jobTemplateDTO)
        {
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        public override Boolean Equals(Object obj)
        {
            // If parameter is null return false.
            BindingListItemBase biLI = obj as BindingListItemBase;
            // Items are equal when both JobId and JobTaskId match. Rows with neither a job nor a
            // task, such as template rows, all compare equal to each other.
            if (biLI == null)
                return false;
            else
                return
                  biLI.JobId == JobId
                  && biLI.JobTaskId == JobTaskId;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override Int32 GetHashCode()
        {
            // XOR of the same two ids keeps hash codes consistent with Equals.
            return JobId.GetHashCode() ^ JobTaskId.GetHashCode();
        }
        #endregion

        public string FormatDuration(TimeSpan _ts)
        {
            // Combines days and hours into total hours for the short format. For example, minus 1
            // day minus 2 hours gives 24 + 2 = 26.
            int m = Math.Abs(_ts.Days) * 24 + Math.Abs(_ts.Hours);
            String time;
            // Positive day counts use "d.hh:mm:ss", e.g. 1 day 2h 3m 4s gives "1.02:03:04".
            if (_ts.Days > 0) // abs accounts for negative timespans 
                time = String.Format("{0}.{1:00}:{2:00}:{3:00}",
                System.Math.Abs(_ts.Days), System.Math.Abs(_ts.Hours),
                System.Math.Abs(_ts.Minutes), System.Math.Abs(_ts.Seconds));
            else
                time = String.Format("{0:###00}:{1:00}:{2:00}",
                    m,
                    System.Math.Abs(_ts.Minutes),
                System.Math.Abs(_ts.Seconds));
            // Otherwise hours are padded to at least two digits: 5h 7m 9s gives "05:07:09", and
            // the negative span above gives "26:03:04".
            return time;
        }
    }
    #endregion
}
