/*
 * Polls every active virtual appliance on a one-shot timer and checks three things in turn: its VM
 * is in inventory, it is powered on, and it accepts an SSH session that identifies it as the
 * expected appliance. Start reads configuration and arms the timer, and CheckConnections runs one
 * pass and re-arms the timer in its finally block, so passes never overlap. Failures from all
 * three checks share one counter and one last-logged time per appliance in two dictionaries. These
 * throttle event-log errors and trigger a single recovery event once the appliance passes again.
 * Errors that abort a whole pass are tracked the same way under a separate key.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Timers;
using Zalvitec.BET.DependencyManagement;
using Zalvitec.Common;
using Zalvitec.Loggers;
using Zalvitec.Shell;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Localization;
using Zalvitec.ixleVan.Localization.Properties;
using Timer = System.Timers.Timer;

namespace Zalvitec.ixleVan.Domain.Monitoring
{
	public class VirtualApplianceMonitoring : IVirtualApplianceMonitor
	{
		#region Member Variables

		private IVirtualApplianceDataManager _dataManager;
		private IInventoryService _inventoryService;
		private Timer _timerCheck;
		/// <summary>
		/// Number of counted failures per key before repeat errors are limited to one per secondary
		/// interval; replaced from configuration on Start.
		/// </summary>
		private int _failureLogMax = FAILURE_MAX_DEFAULT;
		/// <summary>
		/// An entry exists only while its key is failing, and removing it is what produces the
		/// recovery event.
		/// </summary>
		private Dictionary<Guid, int> _failureTracker = new Dictionary<Guid, int>();
		/// <summary>
		/// Compared with the secondary interval in hours to decide whether a repeat error may be
		/// logged once the count has reached _failureLogMax.
		/// </summary>
		private Dictionary<Guid, DateTime> _failureTimeTracker = new Dictionary<Guid, DateTime>();
		/// <summary>
		/// Separate key in the same two dictionaries for exceptions that abort a whole pass, so
		/// they are counted apart from any appliance.
		/// </summary>
		private Guid _generalVAMonitorID = Guid.NewGuid();

		#endregion

		#region Consts

		private const int FAILURE_MAX_DEFAULT = 7;
		private const double CHECK_INTERVAL_IN_MINUTES_DEFAULT = 5d;
		private const int CHECK_SECONDARY_INTERVAL_IN_HOURS_DEFAULT = 6;
		private const string VIRTUALAPPLIANCES_CONNECTION_CHECKINTERVAL_IN_MINUTES = "VirtualAppliancesConnectionCheckIntervalInMinutes";
		private const string VIRTUALAPPLIANCE_MONITORING_ENABLED = "VirtualApplianceMonitoringEnabled";
		private const string VIRTUALAPPLIANCE_MONITORING_EVENTLOG_FAILURE_MAX = "VirtualApplianceMonitoringEventLogFailureLogMax";
		private const string VIRTUALAPPLIANCE_MONITOR_SECONDARY_INTERVAL = "VirtualApplianceMonitorSecondaryIntervalInHours";

		#endregion

		#region Contsructor

		public VirtualApplianceMonitoring(IVirtualApplianceDataManager dataManager, IInventoryService inventoryService )
		{ 
			_dataManager = dataManager;
            _inventoryService = inventoryService;
			_timerCheck = new Timer();
		}

		#endregion

		/// <summary>
		/// The failure limit and pass interval are read only here, while the enabled flag and
		/// secondary interval are reread on every pass.
		/// </summary>
		public void Start()
		{
			_failureLogMax = AppConfigHelper.GetValue(VIRTUALAPPLIANCE_MONITORING_EVENTLOG_FAILURE_MAX, FAILURE_MAX_DEFAULT);
			double cinm = AppConfigHelper.GetValue(VIRTUALAPPLIANCES_CONNECTION_CHECKINTERVAL_IN_MINUTES, CHECK_INTERVAL_IN_MINUTES_DEFAULT);
			// Minutes to milliseconds: the default 5 gives 5 * 60 * 1000 = 300000 ms.
			_timerCheck.Interval = cinm * 60 * 1000;
			_timerCheck.Elapsed += CheckConnections;
			// With AutoReset off the timer fires once, so the next pass is timed from the end of
			// the previous one when CheckConnections restarts it.
			_timerCheck.AutoReset = false;
			_timerCheck.Start();
		}

		/// <summary>
		/// Undoes both steps of Start, so a later Start does not attach CheckConnections twice.
		/// </summary>
		public void Stop()
		{
			_timerCheck.Elapsed -= CheckConnections;
			_timerCheck.Stop();
		}

        /// <summary>
        /// Each check that fails logs its error, subject to throttling, and moves on with continue.
        /// Only an appliance that passes every check reaches the recovery step at the end of the
        /// loop body.
        /// </summary>
        private void CheckConnections(object sender, ElapsedEventArgs e)
        {
            // Read before the try so the catch block can throttle with it too.
            int interval = AppConfigHelper.GetValue(VIRTUALAPPLIANCE_MONITOR_SECONDARY_INTERVAL, CHECK_SECONDARY_INTERVAL_IN_HOURS_DEFAULT);
            try
            {
                // An early return still runs the finally block, so the timer keeps running and
                // monitoring resumes once the setting turns true.
                if (!AppConfigHelper.GetValue(VIRTUALAPPLIANCE_MONITORING_ENABLED, false))
                    return;

                // Get instances
                List<VirtualApplianceDTO> vas = _dataManager.GetAllActiveVirtualAppliances();

                foreach (VirtualApplianceDTO va in vas)
                {
                    // The configured override wins, and the VM's guest IP is used only when the
                    // override is null.
                    string ipAddress = va.IPAddressOverride;
                    VirtualMachineNodeDTO vm = _inventoryService.GetVirtualMachineByUuid(va.VirtualApplianceUUID);
                    if (vm == null)
                        continue;
                    // This lookup through the parent host only supplies the host name in the
                    // message header.
                    VirtualMachineNodeDTO cachedVm = _inventoryService.GetVirtualMachineByUUID(vm.ParentHostSystemNodeDTO, va.VirtualApplianceUUID);
                    StringBuilder sb = CreateMessageHeader(va, vm, cachedVm);

                    if (!IsPowerStateValid(va, vm, sb, interval))
                        continue;

                    //let's use a server IP as opposed to the configuration "DNSname"
                    //as the DNSname could be pointing to a load balancer
                    if (ipAddress == null)
                        ipAddress = vm.GuestIpAddress;

                    //Test connection to VA
                    SshShellCommandContext context;
                    try
                    {
                        context = new SshShellCommandContext(ipAddress, "root", va.RootPassword);
                    }
                    catch (Exception x)
                    {
                        // If this appliance already has at least _failureLogMax failures and the
                        // last one was logged less than interval hours ago, it is skipped
                        // silently; otherwise the time is recorded, the count goes up by one and
                        // the error is logged. With the defaults 7 and 6, the first seven failures
                        // are logged at each pass, and after that roughly one error every 6 hours.
                        if (_failureTracker.ContainsKey(va.VirtualApplianceId))
                        {
                            if (_failureTracker[va.VirtualApplianceId] >= _failureLogMax)
                            {
                                if (_failureTimeTracker.ContainsKey(va.VirtualApplianceId))
                                {
                                    DateTime now = DateTime.Now;
                                    TimeSpan ts = now.Subtract(_failureTimeTracker[va.VirtualApplianceId]);
                                    if (ts.TotalHours < interval)
                                        continue;
                                }
                            }
                        }
                        else
                        {
                            _failureTracker.Add(va.VirtualApplianceId, 0);
                        }

                        _failureTimeTracker[va.VirtualApplianceId] = DateTime.Now;
                        _failureTracker[va.VirtualApplianceId] = _failureTracker[va.VirtualApplianceId] + 1;

                        sb.AppendFormat(ixleVanCommonStrings.VirtualApplianceCredentialContextInvalid, x.Message, Environment.NewLine);
                        EventLogger.Notify(sb.ToString(), EventLogEntryType.Error, 11003);
                        continue;
                    }

                    using (SshAdapter sshAdapter = new SshAdapter(context))
                    {
                        string output = "";
                        // A false result is logged with code 11002 under the same throttling as a
                        // failed SSH context.
                        if (!DependencyManagerFactory.IsVzVirtualAppliance(sshAdapter, out output))
                        {
                            if (_failureTracker.ContainsKey(va.VirtualApplianceId))
                            {
                                if (_failureTracker[va.VirtualApplianceId] >= _failureLogMax)
                                {
                                    if (_failureTimeTracker.ContainsKey(va.VirtualApplianceId))
                                    {
                                        DateTime now = DateTime.Now;
                                        TimeSpan ts = now.Subtract(_failureTimeTracker[va.VirtualApplianceId]);
                                        if (ts.TotalHours < interval)
                                            continue;
                                    }
                                }
                            }
                            else
                            {
                                _failureTracker.Add(va.VirtualApplianceId, 0);
                            }

                            _failureTimeTracker[va.VirtualApplianceId] = DateTime.Now;
                            _failureTracker[va.VirtualApplianceId] = _failureTracker[va.VirtualApplianceId] + 1;

                            sb.AppendLine(ixleVanCommonStrings.VirtualApplianceConnectionFailure);

                            EventLogger.Notify(sb.ToString(), EventLogEntryType.Error, 11002);
                            continue;
                        }
                    }

                    // Every check passed here, so a leftover entry means the appliance was
                    // failing; both entries are dropped, which resets the count, and one recovery
                    // event is logged.
                    if (_failureTracker.ContainsKey(va.VirtualApplianceId))
                    {
                        _failureTracker.Remove(va.VirtualApplianceId);
                        string recoveryMsg = string.Format(ixleVanCommonStrings.VirtualApplianceMonitorRecovered, va.Name);
                        EventLogger.Notify(recoveryMsg, EventLogEntryType.Information, 11998);

                        if (_failureTimeTracker.ContainsKey(va.VirtualApplianceId))
                            _failureTimeTracker.Remove(va.VirtualApplianceId);
                    }
                }

                if (_failureTracker.ContainsKey(_generalVAMonitorID))
                {
                    _failureTracker.Remove(_generalVAMonitorID);
                    EventLogger.Notify(ixleVanCommonStrings.VirtualApplianceMonitorGeneralRecovery, EventLogEntryType.Information, 11998);

                    if (_failureTimeTracker.ContainsKey(_generalVAMonitorID))
                        _failureTimeTracker.Remove(_generalVAMonitorID);
                }
            }
            catch (Exception x)
            {
                // While the count is at most _failureLogMax, each error is logged and counted, so
                // with the default 7 eight errors are logged. After that the count stops growing,
                // and an error is logged only when more than interval hours have passed since the
                // last logged one.
                if (!_failureTracker.ContainsKey(_generalVAMonitorID))
                {
                    _failureTracker.Add(_generalVAMonitorID, 0);
                }

                if (_failureTracker[_generalVAMonitorID] <= _failureLogMax)
                {
                    _failureTimeTracker[_generalVAMonitorID] = DateTime.Now;
                    _failureTracker[_generalVAMonitorID] = _failureTracker[_generalVAMonitorID] + 1;
                    string message = string.Format(ixleVanCommonStrings.VirtualApplianceMonitoringUnknownFailure, x.Message);
                    EventLogger.Notify(message, EventLogEntryType.Error, 11999);
                }
                else
                {
                    if (_failureTimeTracker.ContainsKey(_generalVAMonitorID))
                    {
                        DateTime now = DateTime.Now;
                        TimeSpan ts = now.Subtract(_failureTimeTracker[_generalVAMonitorID]);
                        if (ts.TotalHours > interval)
                        {
                            _failureTimeTracker[_generalVAMonitorID] = DateTime.Now;
                            string emsg = string.Format(ixleVanCommonStrings.VirtualApplianceMonitoringUnknownFailure, x.Message);
                            EventLogger.Notify(emsg, EventLogEntryType.Error, 11999);
                        }
                    }
                }
            }
            finally
            {
                _timerCheck.Start();
            }
        }

		/// <summary>
		/// Assembles the start of each failure message from the name, the parent host name or
		/// "N/A", the tested address (override first), ClusterDefault, the power state's friendly
		/// name and a newline, and callers append the specific failure text.
		/// </summary>
		private static StringBuilder CreateMessageHeader(VirtualApplianceDTO va, VirtualMachineNodeDTO vm, VirtualMachineNodeDTO cachedVm)
		{
            string esxHost = "N/A";
		    if (cachedVm!=null&&cachedVm.ParentHostSystemNodeDTO != null && !string.IsNullOrEmpty(cachedVm.ParentHostSystemNodeDTO.Name))
		    {
		        esxHost = cachedVm.ParentHostSystemNodeDTO.Name;
		    }

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(ixleVanCommonStrings.VirtualApplianceMonitorMessageHeader, va.Name, 
                esxHost, (va.IPAddressOverride ?? vm.GuestIpAddress), va.ClusterDefault, 
                ReadableDescriptionAttribute.GetFriendlyName(vm.PowerState), Environment.NewLine);
			return sb;
		}
		/// <summary>
		/// Returns true at once for a powered-on VM and false otherwise. Before returning false it
		/// applies the same per-appliance throttling and logs event 11001 unless the limit is
		/// reached and the last logged failure is less than failureHourCheck hours old.
		/// </summary>
		private bool IsPowerStateValid(VirtualApplianceDTO va, VirtualMachineNodeDTO vm, StringBuilder sb, int failureHourCheck)
		{
            if (vm.PowerState == PowerStateTypes.poweredOn)
                return true;

            if (_failureTracker.ContainsKey(va.VirtualApplianceId))
            {
                if (_failureTracker[va.VirtualApplianceId] >= _failureLogMax)
                {
                    if (_failureTimeTracker.ContainsKey(va.VirtualApplianceId))
                    {
                        DateTime now = DateTime.Now;
                        TimeSpan ts = now.Subtract(_failureTimeTracker[va.VirtualApplianceId]);
                        if (ts.TotalHours < failureHourCheck)
                            return false;
                    }
                }
            }
            else
            {
                _failureTracker.Add(va.VirtualApplianceId, 0);
            }

            _failureTimeTracker[va.VirtualApplianceId] = DateTime.Now;
            _failureTracker[va.VirtualApplianceId] = _failureTracker[va.VirtualApplianceId] + 1;

            sb.AppendLine(ixleVanCommonStrings.VirtualApplianceNotPoweredOnMonitorMsg);

            EventLogger.Notify(sb.ToString(), EventLogEntryType.Error, 11001);
            return false;
		}
	}
}
