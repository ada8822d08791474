/*
 * Periodically checks free space on datastores and writes throttled error and recovery entries to
 * the event log. Start reads the settings and arms a one-shot timer. Each CheckDatastores run
 * gathers datastores from every virtual connection, removes duplicates by UUID and hands them to
 * CheckForAlerts. The finally block re-arms the timer, so the next check starts one interval after
 * the previous one finished. Per-datastore failures and unexpected errors share two dictionaries,
 * keyed by datastore UUID or by an instance-wide Guid string. Those dictionaries hold the count of
 * events logged and the time of the last one. After a set number of events, further entries for a
 * key are only written after a configurable number of hours.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Timers;
using Zalvitec.Common;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Timer = System.Timers.Timer;
using Zalvitec.ixleVan.VirtualizationService;

using Zalvitec.Logging;
using Zalvitec.Loggers;

namespace Zalvitec.ixleVan.Domain.Monitoring
{
    public class DatastoreMonitoring : IDatastoreMonitor
    {
        /// <summary>
        /// Holds the number of failure events logged per key. A key's presence means it is
        /// currently failing, and removing it triggers one recovery event.
        /// </summary>
        private readonly Dictionary<string, int> _failureTracker = new Dictionary<string, int>();
        
        /// <summary>
        /// Maps host reference ids to inventory names. Only ids that resolved are added, and the
        /// code never removes entries.
        /// </summary>
        private readonly Dictionary<string, string> _hostNameCache = new Dictionary<string, string>();
        /// <summary>
        /// Holds the time of the last logged failure event per key, used for the hours-based
        /// re-logging after the count limit.
        /// </summary>
        private readonly Dictionary<string, DateTime> _failureTimeTracker = new Dictionary<string, DateTime>();
        /// <summary>
        /// Divides a KB figure into GB: 1024 × 1024 = 1,048,576, so 524,288,000 KB is 500 GB.
        /// </summary>
        private const double KB_PER_GB = 1024 * 1024;
        private const int FAILURE_MAX_DEFAULT = 7;
        private const double CHECK_INTERVAL_IN_MINUTES_DEFAULT = 30; //in minutes
        /// <summary>
        /// Threshold type 0 compares free space as a percentage of capacity, and type 1 compares
        /// free gigabytes. Any other value never raises an alert.
        /// </summary>
        private const int SPACE_THRESHOLDTPYE_DEFAULT = 0;
        private const double SPACE_THRESHOLD_VALUE_DEFAULT = 10;
        private const int CHECK_SECONDARY_INTERVAL_IN_HOURS_DEFAULT = 6;

        private const string DATASTORE_MONITORING_CHECKINTERVAL_IN_MINUTES = "DatastoreMonitorCheckIntervalInMinutes";
        private const string DATASTORE_MONITORING_ENABLED = "DatastoreMonitoringEnabled";
        private const string DATASTORE_MONITORING_EVENTLOG_FAILURE_MAX = "DatastoreMonitoringEventLogFailureLogMax";
        private const string DATASTORE_MONITORING_SPACE_THRESHOLD_TYPE = "DatastoreMonitoringSpaceThresholdType";
        private const string DATASTORE_MONITORING_SPACE_THRESHOLD_VALUE = "DatastoreMonitoringSpaceThresholdValue";
        private const string DATASTORE_MONITOR_SECONDARY_INTERVAL = "DatastoreMonitorSecondaryIntervalInHours";

        // ReSharper disable InconsistentNaming
        private readonly Timer _timerCheck;
        private readonly IConnectionService _connectionService;
        private readonly IInventoryService _inventoryService;
        
        // ReSharper restore InconsistentNaming
        private int _failureLogMax = FAILURE_MAX_DEFAULT;
        /// <summary>
        /// Keys unexpected-error tracking in the same dictionaries as datastore UUIDs. A new value
        /// is generated for each instance, so counts start fresh.
        /// </summary>
        private readonly string _generalDatastoreMonitorId = Guid.NewGuid().ToString();

        public DatastoreMonitoring(IConnectionService connectionService, IInventoryService inventoryService)
        {
            _connectionService = connectionService;
            _inventoryService = inventoryService;
            _timerCheck = new Timer();
        }

        /// <summary>
        /// Settings are read once per Start. A 30-minute interval becomes 30 × 60 × 1000 =
        /// 1,800,000 ms.
        /// </summary>
        public void Start()
        {
            _failureLogMax = AppConfigHelper.GetValue(DATASTORE_MONITORING_EVENTLOG_FAILURE_MAX, FAILURE_MAX_DEFAULT);
            double interval = AppConfigHelper.GetValue(DATASTORE_MONITORING_CHECKINTERVAL_IN_MINUTES, CHECK_INTERVAL_IN_MINUTES_DEFAULT);
            _timerCheck.Interval = interval * 60 * 1000; //(in milliseconds)
            _timerCheck.Elapsed += CheckDatastores;
            // The timer fires only once per Start. CheckDatastores calls Start again in its
            // finally block to schedule the next run.
            _timerCheck.AutoReset = false;
            _timerCheck.Start();
        }

        public void Stop()
        {
            _timerCheck.Elapsed -= CheckDatastores;
            _timerCheck.Stop();
        }

        void CheckDatastores(object sender, ElapsedEventArgs e)
        {
            // Read on every run, outside the try, so a changed secondary interval takes effect
            // without a restart.
            var failureHourCheck = AppConfigHelper.GetValue(DATASTORE_MONITOR_SECONDARY_INTERVAL, CHECK_SECONDARY_INTERVAL_IN_HOURS_DEFAULT);

            try
            {

                // When disabled, the finally block still re-arms the timer, so enabling the
                // setting later takes effect on a later tick.
                if (!AppConfigHelper.GetValue(DATASTORE_MONITORING_ENABLED, false))
                {
                   return;
                }

                var connections = _connectionService.GetAllVirtualConnections();
                var datastores = new List<Facade.DTO.DatastoreDTO>();

                foreach (var connection in connections)
                {
                    var dm = VirtualizationAccess.DatastoreManager(connection);

                    var foundStores = dm.GetAllDatastores();
                    foreach (var newDatastore in foundStores)
                    {
                        // A datastore reported by more than one connection is kept once; the first
                        // copy seen wins.
                        if (!datastores.Exists(d => d.UUID == newDatastore.UUID))
                        {
                            datastores.Add(newDatastore);
                        }
                    }
                }

                if (datastores.Count > 0)
                {
                    CheckForAlerts(datastores, failureHourCheck);
                }

                // A run that finishes without an exception ends a previous unexpected-error streak
                // with a single recovery event.
                if (_failureTracker.ContainsKey(_generalDatastoreMonitorId))
                {
                    _failureTracker.Remove(_generalDatastoreMonitorId);
                    EventLogger.Notify(Localization.Properties.ixleVanCommonStrings.DatastoreMonitorGeneralRecovery,
                                       EventLogEntryType.Information, 12098);
                    if (_failureTimeTracker.ContainsKey(_generalDatastoreMonitorId))
                    {
                        _failureTimeTracker.Remove(_generalDatastoreMonitorId);
                    }
                }
            }
            catch (Exception exception)
            {
                if (!_failureTracker.ContainsKey(_generalDatastoreMonitorId))
                {
                    _failureTracker.Add(_generalDatastoreMonitorId, 0);
                }
                // Uses <=, so with a maximum of 7 it logs at counts 0 through 7, which is eight
                // events. After that it logs only when more than failureHourCheck hours have
                // passed since the last logged event.
                if (_failureTracker[_generalDatastoreMonitorId] <= _failureLogMax)
                {
                    _failureTimeTracker[_generalDatastoreMonitorId] = DateTime.Now;
                    _failureTracker[_generalDatastoreMonitorId] += 1;
                    var unknownfailure = string.Format(Localization.Properties.ixleVanCommonStrings.DatastoreMonitoringUnknownFailure, exception.Message);
                    EventLogger.Notify(unknownfailure, EventLogEntryType.Error, 12099);
                }
                else if (_failureTimeTracker.ContainsKey(_generalDatastoreMonitorId))
                {
                    if (DateTime.Now.Subtract(_failureTimeTracker[_generalDatastoreMonitorId]).TotalHours > failureHourCheck)
                    {
                        _failureTimeTracker[_generalDatastoreMonitorId] = DateTime.Now;
                        var unknownfailure = string.Format(Localization.Properties.ixleVanCommonStrings.DatastoreMonitoringUnknownFailure, exception.Message);
                        EventLogger.Notify(unknownfailure, EventLogEntryType.Error, 12099);
                    }
                }
            }
            finally
            {
                // Runs after success, a disabled return or an exception, so the monitoring cycle
                // keeps going.
                _timerCheck.Start();
            }
        }

        /// <summary>
        /// Compares each NAS or VMFS datastore with the configured threshold. It logs failure
        /// events subject to the per-UUID count and time limits, and a recovery event when a
        /// tracked datastore is back within the threshold.
        /// </summary>
        private void CheckForAlerts(IEnumerable<Facade.DTO.DatastoreDTO> datastores, int failureHourCheck )
        {
            int thresholdType = AppConfigHelper.GetValue(DATASTORE_MONITORING_SPACE_THRESHOLD_TYPE, SPACE_THRESHOLDTPYE_DEFAULT);
            double thresholdValue = AppConfigHelper.GetValue(DATASTORE_MONITORING_SPACE_THRESHOLD_VALUE, SPACE_THRESHOLD_VALUE_DEFAULT);
            
            foreach (var datastore in datastores)
            {
                if (!datastore.IsNas && !datastore.IsVmfs)
                    continue;

                // Both figures are rounded to two decimals before the ratio is taken. A capacity
                // that rounds to 0 makes the decimal division throw, and the exception reaches
                // CheckDatastores' catch as a general failure.
                decimal datastoreSpace = Decimal.Round((decimal) (datastore.CapacityInKB/KB_PER_GB),2);
                decimal freeSpace = Decimal.Round((decimal)(datastore.FreeSpaceInKB / KB_PER_GB), 2);
                double freeSpaceInGb = (double) freeSpace;
                // Example: 500 GB capacity and 40 GB free give 0.08. With type 0 and value 10 the
                // test is 0.08 < 0.10, so the datastore fails.
                double freeSpaceInPercentage = (double) (freeSpace/datastoreSpace);
                StringBuilder failedResult = null;

                switch (thresholdType)
                {
                    case 0:
                        if (freeSpaceInPercentage < thresholdValue / 100)
                        {
                            failedResult =new StringBuilder(string.Format(Localization.Properties.ixleVanCommonStrings.DatastoreMonitorFail1, thresholdValue, Environment.NewLine));
                        }
                        break;

                    case 1:
                        if (freeSpaceInGb < thresholdValue)
                        {
                            failedResult = new StringBuilder(string.Format(Localization.Properties.ixleVanCommonStrings.DatastoreMonitorFail2, thresholdValue, Environment.NewLine));
                        }
                        break;
                }
                if (failedResult != null)
                {


                    // The first failure of a UUID is added with count 0 and logged as count 1.
                    // With a maximum of 7, the eighth and later failures log only if at least
                    // failureHourCheck hours have passed since the last logged event. Otherwise
                    // continue skips the datastore for this run.
                    if (_failureTracker.ContainsKey(datastore.UUID))
                    {
                        //failure limit is reached
                        //wait for "failureHourCheck" hours then log event again
                        if (_failureTracker[datastore.UUID] >= _failureLogMax && _failureTimeTracker.ContainsKey(datastore.UUID))
                        {
                            DateTime newFailureTime = DateTime.Now;
                            TimeSpan ts = newFailureTime.Subtract(_failureTimeTracker[datastore.UUID]);
                            if (ts.TotalHours >= failureHourCheck)
                            {
                                _failureTimeTracker[datastore.UUID] = newFailureTime;
                            }
                            else {
                                continue;
                            }
                        
                        }
                    }
                    else
                    {
                        _failureTracker.Add(datastore.UUID, 0);
                    }

                    // The count keeps rising past the maximum, so every later event also goes
                    // through the time check.
                    _failureTimeTracker[datastore.UUID] = DateTime.Now;
                    _failureTracker[datastore.UUID] += 1;

                    string host = FindHostNames(datastore);
                    // The percentage is multiplied by 100 and formatted with two leading digits,
                    // so 0.08 prints as "08.00 % free".
                    failedResult.AppendFormat(Localization.Properties.ixleVanCommonStrings.DatastoreMonitorFail3,
                                              datastore.Name, string.Format("{0:00.00} % free", freeSpaceInPercentage * 100),
                                              string.Format("{0:00.00} GB free", freeSpace), host, Environment.NewLine);
                    EventLogger.Notify(failedResult.ToString(), EventLogEntryType.Error, 12000);

                }
                else if (_failureTracker.ContainsKey(datastore.UUID))
                {
                    // Only datastores that were tracked as failing produce a recovery event; ones
                    // that never failed stay silent.
                    _failureTracker.Remove(datastore.UUID);
                    string recovered = string.Format(Localization.Properties.ixleVanCommonStrings.DatastoreMonitorRecovered, datastore.Name);
                    EventLogger.Notify(recovered, EventLogEntryType.Information, 12098);
                    if (_failureTimeTracker.ContainsKey(datastore.UUID))
                    {
                        _failureTimeTracker.Remove(datastore.UUID);
                    }

                }
            }
        }

        /// <summary>
        /// Builds a comma-separated list of the names of the hosts attached to the datastore, for
        /// example "esx1, esx2". Inventory lookups go through the cache. Ids with no inventory node
        /// are skipped, so the result can be empty.
        /// </summary>
        private string FindHostNames(Facade.DTO.DatastoreDTO store)
        {
            var hostRefIds = store.HostSystemVirtualizationObjectRefIDs;
            string result = string.Empty;

            foreach (var hostRefId in hostRefIds)
            {
                if (!_hostNameCache.ContainsKey(hostRefId))
                {
                    var node = _inventoryService.FindNodeInInventory(hostRefId);

                    if (node == null)
                        continue;

                    _hostNameCache.Add(hostRefId, node.Name);
                }

                var hostName = _hostNameCache[hostRefId];
                result += hostName + ", ";
            }

            // Removes the separator left after the last name; an empty result is returned
            // unchanged.
            if (result.EndsWith(", "))
            {
                result = result.Remove(result.Length - 2, 2);
            }
            return result;
        }
    }

}
