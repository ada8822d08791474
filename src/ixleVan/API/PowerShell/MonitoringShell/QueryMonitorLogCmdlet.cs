/*
 * Queries the appliance service for monitoring log entries filtered by an event id and a creation
 * date range, and writes each returned entry to the pipeline. All three filters are optional; an
 * omitted one is passed with its type default, 0 for EventId and DateTime.MinValue for the dates,
 * and the service decides how it treats those values. Argument errors are reported as
 * non-terminating, while any other failure ends the pipeline.
 */
using System;
using System.Management.Automation;
using PSAPI = ixleVan.API.PowerShell.vAPIService;

namespace ixleVan.API.PowerShell.MonitoringShell
{
    [Cmdlet("Get", "MonitorLog", SupportsShouldProcess=true)]
    public class QueryMonitorLog : Cmdlet
    {
        #region Properties

        [Parameter(
            Position=0,
            Mandatory=false,
            ValueFromPipelineByPropertyName=true,
            HelpMessage="The event id to search for. Current event id's available: " +
                "Replication task failure=10001" +
                ", VA monitoring unknown failure=11999" +
                ", VA not powered on=11001" +
                ", VA connection failure=11002" +
                ", VA credential context failure=11003" +
                ", Datastore monitor unknown failure = 12099" +
                ", Datastore monitor threshold exceeded = 12000."
        )]
        public int EventId
        {
            get;
            set;
        }

        [Parameter(
            Position = 1,
            Mandatory = false,
            ValueFromPipelineByPropertyName = true,
            HelpMessage = "The starting date/time for the event log's creation range."
        )]
        public DateTime StartDateTime
        {
            get;
            set;
        }

        [Parameter(
            Position = 2,
            Mandatory = false,
            ValueFromPipelineByPropertyName = true,
            HelpMessage = "The ending date/time for the event log's creation range."
        )]
        public DateTime EndDateTime
        {
            get;
            set;
        }

        #endregion

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("QueryMonitorLog::ProcessRecord");

                // get a reference to the core api impl object
                PSAPI.IVAPIHost apiImpl = VAPIHostClientFactory.Create();

                // make the call
                PSAPI.MonitoringLogEntry[] logEntries =
                        apiImpl.GetMonitoringEntries(this.EventId, this.StartDateTime, this.EndDateTime);

                // Reads Length before the loop, so a null array would throw here and fall to the
                // general catch as a terminating error.
                PSLogger.Instance.Logger.WriteDebug(string.Format("Retrieved {0} monitoring event logs.",
                    logEntries.Length));

                // return the monitoring entries to the pipeline
                foreach (PSAPI.MonitoringLogEntry entry in logEntries)
                {
                    // Writes entries one at a time; the true flag enumerates an entry only if it
                    // is itself a collection, so a plain entry reaches the pipeline as a single
                    // object.
                    WriteObject(entry, true);
                }
            }
            catch (ArgumentException aex)
            {
                PSLogger.Instance.Logger.WriteDebug(aex.Message);
                // Caught before the general handler, so bad filter values leave the pipeline
                // running.
                WriteError(new ErrorRecord(aex, "0", ErrorCategory.InvalidArgument, this));
            }
            catch (Exception e)
            {
                PSLogger.Instance.Logger.WriteDebug(e.Message);
                ThrowTerminatingError(new ErrorRecord(e, "1", ErrorCategory.InvalidOperation, this));
            }
            finally
            {
                // Still runs after ThrowTerminatingError, since that works by throwing, so the
                // client is disposed on every path.
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("QueryMonitorLog::ProcessRecord");
            }
        }
    }
}
