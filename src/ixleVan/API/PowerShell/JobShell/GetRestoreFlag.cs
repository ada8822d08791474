/*
 * Builds a RestoreFlags value from optional bool parameters and writes it to the pipeline for
 * later use by restore job cmdlets. ForceOverwrite, ForcePowerOn and AllFlags each OR their bit
 * into a shared field when passed true. UseFiber, PerformNetworkRestoreOnFailure and LanFree have
 * empty setters, so they bind but are ignored. ProcessRecord emits the field as it stands after
 * binding. With no parameters, the enum's default value is written.
 */
using System;
using System.Management.Automation;
using ixleVan.API.PowerShell.vAPIService;
using Zalvitec.Logging;
using RestoreFlags = ixleVan.API.Types.Job.RestoreFlags;

namespace ixleVan.API.PowerShell.JobShell
{
    /// <summary>
    /// The New-RestoreFlag cmdlet creates a restore flag
    /// </summary>
    [Cmdlet(VerbsCommon.New, "RestoreFlag", SupportsShouldProcess=true)]
    public class GetRestoreFlag : Cmdlet
    {
        /// <summary>
        /// Accumulator shared by the setters. It can only gain bits during one cmdlet invocation.
        /// </summary>
        private RestoreFlags flags;

        /// <summary>
        /// Force overwrite
        /// </summary>
        [Parameter(Position = 0, Mandatory = false,
            ValueFromPipelineByPropertyName = false,
            HelpMessage = "Whether to force overwrite of existing VM with same name")]
        public bool ForceOverwrite
        {
            set
            {
                // A false value leaves the field unchanged. It does not clear a bit already added
                // by AllFlags.
                if (value)
                {

                    flags |= RestoreFlags.ForceOverwrite;

                }
            }
        }

        /// <summary>
        /// Force power on the VM after restore
        /// </summary>
        [Parameter(Position = 1, Mandatory = false,
            ValueFromPipelineByPropertyName = false,
            HelpMessage = "Whether to power on the VM for restore")]
        public bool ForcePowerOn
        {
            set
            {
                if (value)
                {
                    flags |= RestoreFlags.ForcePowerOn;
                }
            }
        }

        /// <summary>
        /// Deprecated; has no effect
        /// </summary>
        [Parameter(Position = 2, Mandatory = false,
            ValueFromPipelineByPropertyName = false,
            HelpMessage = "[Deprecated] Formerly, whether to use fiber or iSCSI to perform this restore.  Currently, whether to perform a Lan-free Restore.  Use LanFree instead.")]
        public bool UseFiber
        {
            // Deprecated parameter with an empty body: accepted so binding succeeds, with no
            // effect on the result.
            set
            {
            }
        }

        /// <summary>
        /// Deprecated; has no effect
        /// </summary>
        [Parameter(Position = 3, Mandatory = false,
            ValueFromPipelineByPropertyName = false,
            HelpMessage = "[Deprecated] Formerly, Whether to perform the restore using the network if there is a problem during the fiber or iSCSI restore")]
        public bool PerformNetworkRestoreOnFailure
        {
            set
            {
            }
        }

        /// <summary>
        /// Deprecated; has no effect
        /// </summary>
        [Parameter(Position = 4, Mandatory = false,
            ValueFromPipelineByPropertyName = false,
            HelpMessage = "[Deprecated] Formerly, Whether to perform Lan-free Restore")]
        public bool LanFree
        {
            set
            {
            }
        }

        /// <summary>
        /// Use all flags
        /// </summary>
        [Parameter(Position = 5, Mandatory = false,
            ValueFromPipelineByPropertyName = false,
            HelpMessage = "Whether to use all available flags for the restore")]
        public bool AllFlags
        {
            set
            {
                if (value)
                {
                    // The result is the union of AllFlags and any individually set flags, the same
                    // in any binding order.
                    flags |= RestoreFlags.AllFlags;
                }
            }
        }

  
        /// <summary>
        /// Writes the finished flag set. No work happens here beyond logging.
        /// </summary>
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetRestoreFlag::ProcessRecord");

                WriteObject(flags);
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // Turns any exception into a terminating error with id "2" after logging its
                // message.
                ThrowTerminatingError(new ErrorRecord(ex, "2", ErrorCategory.InvalidOperation, null));
            }
            finally
            {
                // Keeps the Enter/Leave log entries paired on both success and failure paths.
                PSLogger.Instance.Logger.LeaveMethod("GetRestoreFlag::ProcessRecord");
            }
        }
    }
}
