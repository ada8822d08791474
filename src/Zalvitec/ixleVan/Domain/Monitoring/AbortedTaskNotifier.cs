/*
 * Reports tasks that were cut off by a forced shutdown of the service, as one error entry in the
 * event log. Check reads the general configuration options and asks the task store for aborted
 * tasks since the stored LastCrashNotification time. It waits until the inventory has finished
 * loading, then builds the message, adding one section per replication task through
 * NotifyOfReplicationTask. The finally block stamps LastCrashNotification with the current time
 * and saves it whenever the options were found. That happens after success, after an error and
 * after the early return for zero tasks, so the next Check only looks at tasks aborted after this
 * run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.Loggers;
using Zalvitec.ixleVan.Database.DataManager;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain.Monitoring
{
    /// <summary>
    /// Dependencies are injected through the constructor, and Check is the only public entry point.
    /// </summary>
    public class AbortedTaskNotifier
    {
        private readonly IVirtualApplianceDataManager _virtualApplianceDataManager;
        private readonly ITaskDataManager _taskDataManager;
        private readonly IConfigurationOptionsService _configurationOptionsService;
        private readonly IJobDataManager _jobDataManager;
        private readonly ITemplateDataManager _templateDataManager;
        private readonly IInventoryService _inventoryService;

        public AbortedTaskNotifier(
            ITaskDataManager taskDataManger,
            IConfigurationOptionsService configurationOptionsService,
            IVirtualApplianceDataManager virtualApplianceDataManager,
            IJobDataManager jobDataManager,
            ITemplateDataManager templateDataManager,
            IInventoryService inventoryService)
        {
            _virtualApplianceDataManager = virtualApplianceDataManager;
            _configurationOptionsService = configurationOptionsService;
            _taskDataManager = taskDataManger;
            _jobDataManager = jobDataManager;
            _templateDataManager = templateDataManager;
            _inventoryService = inventoryService;
        }

        /// <summary>
        /// The options lookup sits outside the try, so an exception thrown there reaches the caller
        /// and no timestamp is saved.
        /// </summary>
        public void Check()
        {
            var cfgVar =
                _configurationOptionsService.GetConfigOptionsDTO(ConfigOptionsTypes.GeneralConfigurationOptions) as
                ConfigOptionsGeneralDTO;
            try
            {
                // Returning here skips the save in finally as well, because the save is guarded by
                // the same null check.
                if (cfgVar == null)
                {
                    Logger.Get().WriteDebug("AbortedTaskNotifier::Check-> config var was null");
                    return;
                }

                // MinValue and MaxValue are treated like null, as an unset time. Example: an unset
                // value read at 10:00 becomes 10:00 the previous day, so the query covers the last
                // 24 hours.
                if (cfgVar.LastCrashNotification == null || cfgVar.LastCrashNotification == DateTime.MinValue ||
                    cfgVar.LastCrashNotification == DateTime.MaxValue)
                {
                    cfgVar.LastCrashNotification = DateTime.Now.Subtract(TimeSpan.FromDays(1)); //set to default
                }

                Logger.Get().WriteDebug("AbortedTaskNotifier::Check-> LastCrashNotification: {0}",
                                        cfgVar.LastCrashNotification);

                // Value is safe to read here because the block above replaced a null value.
                var tasksAborted = _taskDataManager.GetAbortedTaskIdsSince(cfgVar.LastCrashNotification.Value);

                // This return still runs the finally block, so the timestamp advances even when
                // nothing was aborted.
                if (tasksAborted.Count == 0)
                {
                    Logger.Get().WriteDebug("AbortedTaskNotifier::Check-> tasksAborted.Count was 0");
                    return;
                }

                Logger.Get().WriteDebug("AbortedTaskNotifier::Check-> tasksAborted.Count = {0}", tasksAborted.Count);

                // Spins without sleeping on the calling thread until IsLoading turns false. The
                // inventory lookups in NotifyOfReplicationTask rely on the loaded inventory.
                while (_inventoryService.IsLoading) { } // wait till inventory isn't loading anymore

                Logger.Get().WriteDebug("AbortedTaskNotifier::Check-> Inventory done loading");

                var sb = new StringBuilder();
                // {0} is the machine name and {1} is a newline, so the header ends with a blank
                // line before the task sections.
                sb.AppendFormat(
                    "The ixleVan service is back online, however a forced shutdown occurred while tasks were in progress. See the tasks below that were forcibly shutdown.{1}{1}ixleVan service machine name: {0}{1}{1}",
                    Environment.MachineName, Environment.NewLine);


                foreach (var task in tasksAborted)
                {
                    // Only replication tasks add text; Backup, VCB and any other type contribute
                    // nothing to the message.
                    switch (task.TaskType)
                    {
                        case TaskTypes.Replication:
                            // The as-cast yields null when the task object is not a
                            // ReplicationJobTaskDTO.
                            NotifyOfReplicationTask(sb, task as ReplicationJobTaskDTO);
                            break;
                        case TaskTypes.Backup:
                            break;
                        case TaskTypes.VCB:
                            break;
                    }
                }

                Logger.Get().WriteDebug("AbortedTaskNotifier::Check-> Built message: {0}", sb.ToString());

                // Notify is called even if only a header was built, for example when every aborted
                // task was a non-replication type.
                EventLogger.Notify(sb.ToString(), EventLogEntryType.Error, 1001);
            }
            catch (Exception err)
            {
                Logger.Get().WriteError("AbortedTaskNotifier::Check-> An error occurred, Error: {0}", err.Message);
                Logger.Get().WriteError(err);
            }
            finally
            {
                if (cfgVar != null)
                {
                    cfgVar.LastCrashNotification = DateTime.Now; 
                    _configurationOptionsService.SaveConfigOptions(cfgVar);
                    _configurationOptionsService.SaveConfigOptionsToDB();
                    Logger.Get().WriteDebug("AbortedTaskNotifier::Check-> LastCrashNotification set to {0} and saved.",
                                            cfgVar.LastCrashNotification);
                }
            }
        }

        /// <summary>
        /// Appends one section for a replication task to the shared builder, using resource string
        /// AbortTaskNotificationMessage1. Any exception while gathering details falls through to
        /// the catch, which appends the shorter AbortedTaskNotificationMessage2 with only the
        /// machine name. The task therefore still appears in the message and Check continues with
        /// the next task.
        /// </summary>
        private void NotifyOfReplicationTask(StringBuilder sb, ReplicationJobTaskDTO task)
        {
            try
            {
                // sourceHostname is the host of the source connection, with "N/A" if the
                // connection is not cached. It is separate from sourceHostName below, which comes
                // from the inventory.
                var srcConnection = Connection.ConnectionCache.Get().GetConnectionById(task.SourceConnectionId);
                var sourceHostname = (srcConnection == null)
                                        ? "N/A"
                                        : srcConnection.Host;
                
                var job = _jobDataManager.GetJob(task.ParentJobID);
                var template = _templateDataManager.GetReplicationJobTemplateByVersionID(job.TemplateVersionID);

                // Guid.Empty means the template has no vCenter connection, so the direct host
                // connection is used instead.
                var targetConnectionId = (template.TargetVcConnectionId == Guid.Empty)
                                             ? template.TargetHostConnectionId
                                             : template.TargetVcConnectionId;

                var targetConnection = Connection.ConnectionCache.Get().GetConnectionById(targetConnectionId);
                var targetHostname = targetConnection.Host;

                var sourceHostName = "N/A";
                var sourceVm = _inventoryService.GetVirtualMachineByUuid(template.SourceVirtualMachineUuid);
                List<Guid> sourceGuids = null;

                // Without a source VM or its parent host in the inventory, the source host and
                // appliance names stay "N/A".
                if (sourceVm != null &&
                    sourceVm.ParentHostSystemNodeDTO != null)
                {
                    sourceHostName = sourceVm.ParentHostSystemNodeDTO.Name;

                    // Active appliances are looked up by the host node name first. The host's
                    // connection name is tried as a second key only when that finds none.
                    sourceGuids = _virtualApplianceDataManager.GetAllActiveVirtualAppliancesByHostName(sourceVm.ParentHostSystemNodeDTO.Name);
                    if (sourceGuids == null || sourceGuids.Count == 0)
                    {
                        sourceGuids =
                            _virtualApplianceDataManager.GetAllActiveVirtualAppliancesByHostName(
                                sourceVm.ParentHostSystemNodeDTO.ConnectionName);
                    }
                }

                var sourceVaName = "N/A";

                if (sourceGuids != null && sourceGuids.Count > 0)
                {
                    // When several active appliances match, only the first one's name is reported.
                    sourceVaName = _virtualApplianceDataManager.GetVirtualApplianceById(sourceGuids[0]).Name;
                }

                var targetVaName = "N/A";
                // The target host is searched by the template's MoRef id together with the target
                // connection's Host value as the connection name.
                var targetHost = _inventoryService.FindHostByMoRefIdAndConnectionName(template.TargetHostMoRefId, targetConnection.Host);
                var targetHostName = "N/A";

                if (targetHost != null)
                {
                    targetHostName = targetHost.Name;
                    var vaGuids = _virtualApplianceDataManager.GetAllActiveVirtualAppliancesByHostName(targetHost.Name);
                    var vaGuid = vaGuids[0];

                    targetVaName = _virtualApplianceDataManager.GetVirtualApplianceById(vaGuid).Name;
                }

                // The resource format string depends on this argument order. Index 0 is the task
                // kind and 1 the template name, then 2 and 3 are the connection hosts and 4 and 5
                // the appliance names. Index 6 is the task machine, 7 the replica name, 8 a
                // newline, and 9 and 10 the inventory host names.
                sb.AppendFormat(
                    ixleVanCommonStrings.AbortTaskNotificationMessage1,
                    "Replication",
                    template.Name,
                    sourceHostname,
                    targetHostname,
                    sourceVaName,
                    targetVaName,
                    task.MachineName,
                    template.ReplicaTemplateName,
                    Environment.NewLine,
                    sourceHostName,
                    targetHostName
                    );

                Logger.Get().WriteDebug(
                    "AbortedTaskNotifier::NotifyOfReplicationTask-> Finished a task.");

            }
            catch (Exception err)
            {
                Logger.Get().WriteError("AbortedTaskNotifier::NotifyOfReplicationTask-> Error while building task string, Error: {0}", err.Message);
                sb.AppendFormat(
                            ixleVanCommonStrings.AbortedTaskNotificationMessage2,
                            task.MachineName, Environment.NewLine
                            );
            }
        }
    } 
}
