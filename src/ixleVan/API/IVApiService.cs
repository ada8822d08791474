using System;
using System.ServiceModel;

using ixleVan.API.Types.Common;
using ixleVan.API.Types.Inventory;
using ixleVan.API.Types.Job;
using ixleVan.API.Types.Storage;
using ixleVan.API.Services.VirtualApplianceService;
using System.Linq;


namespace ixleVan.API
{
    /// <summary>
    /// WCF exposes every OperationContract member below under its method name. Renaming a method or
    /// parameter changes the wire contract and breaks existing clients. Each FaultContract declares
    /// VAPIFaultContract as the typed fault a client can catch as
    /// FaultException&lt;VAPIFaultContract&gt;.
    /// </summary>
    [ServiceContract]
    public interface IVApiService
    {
        #region Backup

        //Backup jobs
        //Create a new backup job.
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        Guid AddBackupJobTemplate(
                string jobName,
                string description,
                string inventoryNodeMoRefIdToBackup,
                //Can be set to null or empty array.
                string[] excludedVmUuids,
                //Can be set to null or empty array.
                HardDisk[] includedDisks,
                Guid repositoryId,
                Schedule schedule,
                BackupFlags backupFlags,
                int retentionPolicySavePoints,
                SpaceSavingTechnologyType spaceSavingTechnologyType,
                int spaceSavingCountThreshold,
                int spaceSavingPercentSizeThreshold,
                //Can be set to null or empty array.
                string[] emailNotifications,
                //Run the job once Now, aside from any schedule.
                bool runJobNow,
                //Can be set to null or empty array.
                TransportConfiguration[] transportConfiguration
                );
        #endregion

        #region Replication

        //Replication jobs
        //Create a new replication job.
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        Guid AddReplicationJobTemplate(
                string jobName,
                string description,
                string sourceVirtualMachineUuid,
                string targetHostMoRefId,
                string targetHostConnectionName,
                string replicaVmName,
                string primaryTargetDatastoreUuid,
                //Can be set to null or empty array.
                string[] emailNotifications,
                ReplicationTypes typeOfReplication,
                //Can be set to null or empty array.
                NetworkMapping[] adapterNetworkMappings,
                //Can be set to null or empty array.
                DiskMapping[] diskDatastoreMappings,
                //Can be set to null or empty array.
                ReplicationTransportPriority[] transportPriority,
                Schedule schedule,
                ReplicationFlags replicationFlags,
                //Run the job once Now, aside from any schedule.
                bool runJobNow
                );
        #endregion

        #region Restore

        //Restore jobs
        //Create a new restore job.
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        Guid AddRestoreJobTemplate(
                string jobName,
                string description,
                string restoreAsVirtualMachineName,
                string targetHostMoRefId,
                string targetHostConnectionName,
                string primaryTargetDatastoreUuid,
                //Can be set to null or empty array.
                string[] emailNotifications,
                Guid savePointId,
                //Can be set to null or empty array.
                DiskMapping[] diskDatastoreMappings,
                //Can be set to null or empty array.
                NetworkMapping[] adapterNetworkMappings,
                Schedule schedule,
                RestoreFlags restoreFlags,
                //Run the job once Now, aside from any schedule.
                bool runJobNow,
                //Can be set to null or empty array.
                TransportConfiguration[] transportConfiguration
                );
        #endregion

        #region Inventory
        //Navigate inventory.
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        Entity[] GetInventoryByType(EntityType entityType);

        /// <summary>
        /// Reports whether an inventory refresh is in progress. A caller can poll this after
        /// RefreshInventory, which queries every Virtual Center.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        bool IsInventoryRefreshing();

        //Refreshes inventory with the latest information from all Virtual Centers.
        //This operation triggers a full inventory refresh. Every Virtual Center needs to be queried and object properties need to be fechted.
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void RefreshInventory();

        /// <summary>
        /// Blocking counterpart of RefreshInventory. It can take as long as the full refresh of all
        /// Virtual Centers.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void RefreshInventoryWaitUntilComplete();

        #endregion

        #region Storage
        //Repositories
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        Repository[] GetRepositoryAll();

        //Savepoints
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        SavePoint[] GetRepositorySavePoints(Guid repositoryId);
        #endregion

        #region Resoruces
        //Retrieve a inventory host by its moRefId and vCenter connection name.
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        HostEntity GetHostByMoRefId(string hostMoRefId, string hostConnectionName);

        //Returns all datastores that a especific host has access to
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        Datastore[] GetDatastoresForHost(string hostMoRefId, string hostConnectionName);

        //Retrieves all networks available on a given inventory host instance.
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        Network[] GetNetworksForHost(string hostMoRefId, string hostConnectionName);

        /// <summary>
        /// A VM is looked up by its UUID alone. Hosts and other inventory entities need a moRefId
        /// plus a connection name.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        VMEntity GetVirtualMachineByUuid(string vmUuid);

        //Available disks for a specified virtual machine.
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        VMDisk[] GetDisksForVirtualMachine(string vmUuid);

        /// <summary>
        /// The moRefId is only unique within one vCenter, so the connection name must accompany it
        /// to pick the right entity.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        VMEntity[] GetVirtualMachinesUnderInventoryEntity(string entityMoRefId, string entityConnectionName);

        /// <summary>
        /// Returns HardDisk items, the type AddBackupJobTemplate takes as includedDisks. The result
        /// can be passed to it directly.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        HardDisk[] GetDisksIncludedUnderInventoryEntity(string entityMoRefId, string entityConnectionName);

        //Available network adapters for specified virtual machine.
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        VMAdapter[] GetNetworkAdaptersForVirtualMachine(string vmUuid);
        #endregion

        #region Job management
        //Gets a specified job template.
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        JobTemplate GetJobTemplateById(Guid jobTemplateId);

        /// <summary>
        /// Returns backup, replication and restore templates alike, as the common JobTemplate type.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        JobTemplate[] GetJobTemplateAll();

        /// <summary>
        /// Takes the Guid returned by one of the Add*JobTemplate calls.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void RemoveJobTemplate(Guid jobTemplateId);

        /// <summary>
        /// Jobs are enabled and disabled per template, by the same Guid the Add*JobTemplate calls
        /// return.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void EnableJob(Guid jobTemplateId);

        /// <summary>
        /// Takes a template Guid, like EnableJob.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void DisableJob(Guid jobTemplateId);

        /// <summary>
        /// Batch form of RunJobNow. A WCF contract cannot expose two operations under one name
        /// without an explicit Name, so the batch form is named separately.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void RunJobsNow(Guid[] jobTemplateIds);

        /// <summary>
        /// Runs a job once, aside from its schedule, like the runJobNow flag on the Add calls.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void RunJobNow(Guid jobTemplateId);
        #endregion

        #region Scheduler helpers
        /// <summary>
        /// Each helper builds a Schedule for the schedule parameter of the Add*JobTemplate calls.
        /// WCF operation names must be unique, so each variant gets its own name instead of an
        /// overload.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        Schedule CreateIntervalSchedule(
                int intervalDays,
                int intervalHours,
                int intervalMinutes,
                DateTime startDateTime);

        /// <summary>
        /// Same interval as CreateIntervalSchedule, bounded by an end date.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        Schedule CreateIntervalScheduleWithDateEnd(
                int intervalDays,
                int intervalHours,
                int intervalMinutes,
                DateTime startDateTime,
                DateTime endDateTime);

        /// <summary>
        /// Same interval as CreateIntervalSchedule, bounded by a number of occurrences.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        Schedule CreateIntervalScheduleWithOccurenceEnd(
                int intervalDays,
                int intervalHours,
                int intervalMinutes,
                DateTime startDateTime,
                int numberOfOccurences);

        /// <summary>
        /// weekdaysOnly narrows a daily schedule to weekdays.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        Schedule CreateDailySchedule(
                DateTime startDateTime,
                bool weekdaysOnly);

        /// <summary>
        /// dayOfMonth chooses which day of each month the job runs.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        Schedule CreateMonthlySchedule(
                int dayOfMonth,
                DateTime startDateTime);

        /// <summary>
        /// Adds an interval to the monthly schedule.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        Schedule CreateMonthlyScheduleWithInterval(
                int dayOfMonth,
                DateTime startDateTime,
                int interval);

        /// <summary>
        /// Monthly schedule with interval, bounded by an end date.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        Schedule CreateMonthlyScheduleWithDateEnd(
                int dayOfMonth,
                DateTime startDateTime,
                int interval,
                DateTime endDateTime);

        /// <summary>
        /// Monthly schedule with interval, bounded by a number of occurrences.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        Schedule CreateMonthlyScheduleWithOccurenceEnd(
                int dayOfMonth,
                DateTime startDateTime,
                int interval,
                int numberOfOccurences);

        /// <summary>
        /// daysOfWeek is a DaysOfWeek value naming the days the job runs on.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        Schedule CreateWeeklySchedule(
                DaysOfWeek daysOfWeek,
                DateTime startDateTime);

        /// <summary>
        /// Adds an interval to the weekly schedule.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        Schedule CreateWeeklyScheduleWithInterval(
                DaysOfWeek daysOfWeek,
                DateTime startDateTime,
                int interval);

        /// <summary>
        /// Weekly schedule with interval, bounded by an end date.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        Schedule CreateWeeklyScheduleWithDateEnd(
                DaysOfWeek daysOfWeek,
                DateTime startDateTime,
                int interval,
                DateTime endDateTime);

        /// <summary>
        /// Weekly schedule with interval, bounded by a number of occurrences.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        Schedule CreateWeeklyScheduleWithOccurenceEnd(
                DaysOfWeek daysOfWeek,
                DateTime startDateTime,
                int interval,
                int numberOfOccurences);


        #endregion
    }
}
