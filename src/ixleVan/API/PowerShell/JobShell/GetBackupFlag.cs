/*
 * Builds a BackupFlags bit set from optional bool parameters and writes it to the pipeline as one
 * value. Each setter ORs its flag into a shared private field when given true, so a flag can be
 * added but never removed. The three deprecated parameters have empty setters: they still bind but
 * change nothing. Non-pipeline parameters are bound before ProcessRecord runs, so ProcessRecord
 * only has to emit the finished value. If no parameter is passed, the enum's default value is
 * written. For example, -UseCompression $true -UpdateNotes $true yields UseCompression |
 * UpdateNotes.
 */
using System;
using System.Management.Automation;
using ixleVan.API.PowerShell.vAPIService;
using Zalvitec.Logging;

namespace ixleVan.API.PowerShell.JobShell
{
    /// <summary>
    /// The New-BackupFlag cmdlet creates a backup flag
    /// </summary>
    [Cmdlet(VerbsCommon.New, "BackupFlag", SupportsShouldProcess=true)]
    public class GetBackupFlag : Cmdlet
    {
        /// <summary>
        /// Accumulator that every setter shares. It starts at the enum's default for each cmdlet
        /// instance and only ever gains bits, because each setter uses |= and there is no getter or
        /// reset.
        /// </summary>
        private BackupFlags flags;

        /// <summary>
        /// Backup Powered on VMs only
        /// </summary>
        [Parameter(Position = 0, Mandatory = false,
            ValueFromPipelineByPropertyName = false,
            HelpMessage = "Whether to backup only virtual machines that are powered on")]
        public bool BackupPoweredOnOnly
        {
            // Write-only property: the caller's bool is not stored, only its effect on flags, so
            // the parameter cannot be read back.
            set
            {
                // Only true changes anything. Passing false is a no-op, not a clear, so -AllFlags
                // $true -BackupPoweredOnOnly $false still keeps every bit that AllFlags carries.
                if (value)
                {
                    flags |= BackupFlags.BackupPoweredOnOnly;
                }
            }
        }

        /// <summary>
        /// Check destination free space
        /// </summary>
        [Parameter(Position = 1, Mandatory = false,
            ValueFromPipelineByPropertyName = false,
            HelpMessage = "Whether to check repository free space before backup")]
        public bool CheckDestinationFreeSpace
        {
            set
            {
                if (value)
                {
                    flags|= BackupFlags.CheckDestinationFreeSpace;
                }
            }
        }

        /// <summary>
        /// Use compression
        /// </summary>
        [Parameter(Position = 2, Mandatory = false,
            ValueFromPipelineByPropertyName = false,
            HelpMessage = "Whether to use compression for backup")]
        public bool UseCompression
        {
            set
            {
                if (value)
                {
                    flags |= BackupFlags.UseCompression;
                }
            }
        }


        /// <summary>
        /// Update notes on VM
        /// </summary>
        [Parameter(Position = 3, Mandatory = false,
            ValueFromPipelineByPropertyName = false,
            HelpMessage = "Whether to update notes on VM after backup")]
        public bool UpdateNotes
        {
            set
            {
                if (value)
                {
                    flags|= BackupFlags.UpdateNotes;
                }
            }
        }

        /// <summary>
        /// Enable VSS Enabled Guest Quiescing
        /// </summary>
        [Parameter(Position = 4, Mandatory = false,
            ValueFromPipelineByPropertyName = false,
            HelpMessage = "Whether guest quiescing is enabled")]
        public bool EnableGuestQuiescing
        {
            set
            {
                if (value)
                {
                    flags|= BackupFlags.EnableGuestQuiescing;
                }
            }
        }

        /// <summary>
        /// Enable Active block mapping
        /// </summary>
        [Parameter(Position = 5, Mandatory = false,
            ValueFromPipelineByPropertyName = false,
            HelpMessage = "Whether to enable active block mapping")]
        public bool EnableABM
        {
            set
            {
                if (value)
                {
                    flags|= BackupFlags.EnableABM;
                }
            }
        }

        /// <summary>
        /// Deprecated; has no effect
        /// </summary>
        [Parameter(Position = 6, Mandatory = false,
            ValueFromPipelineByPropertyName = false,
            HelpMessage = "[Deprecated] Formerly, Whether to perform the backup using the network if there is a problem during the fiber or iSCSI backup")]
        public bool PerformNetworkBackupOnFailure
        {
            // Empty setter, so binding still succeeds for callers that pass this parameter, but
            // the emitted value ignores it.
            set
            {
            }
        }

        /// <summary>
        /// Deprecated; has no effect
        /// </summary>
        [Parameter(Position = 7, Mandatory = false,
            ValueFromPipelineByPropertyName = false,
            HelpMessage = "[Deprecated] Formerly, whether to use fiber or iSCSI to perform this backup.  Currently, whether to perform a LanFree backup.  Use LanFree instead.")]
        public bool UseFiber
        {
            set
            {
            }
        }

        /// <summary>
        /// cataloging
        /// </summary>
        [Parameter(Position = 8, Mandatory = false,
            ValueFromPipelineByPropertyName = false,
            HelpMessage = "Whether to perform cataloging for this backup")]
        public bool UseCataloging
        {
            set
            {
                if (value)
                {
                    flags|= BackupFlags.UseCataloging;
                }
            }
        }

        /// <summary>
        /// VSS App Level Quiescing
        /// </summary>
        [Parameter(Position = 9, Mandatory = false,
            ValueFromPipelineByPropertyName = false,
            HelpMessage = "Whether to enable VSS Application Level Quiescing for this backup")]
        public bool EnableVSSApplicationLevelQuiescing
        {
            set
            {
                if (value)
                {
                    flags|= BackupFlags.EnableVSSApplicationLevelQuiescing;
                }
            }
        }
        /// <summary>
        /// VSS Log truncation
        /// </summary>
        [Parameter(Position = 10, Mandatory = false,
            ValueFromPipelineByPropertyName = false,
            HelpMessage = "Whether to enable VSS log truncation for this backup")]
        public bool EnableVSSLogTruncation
        {
            set
            {
                if (value)
                {
                    flags|= BackupFlags.EnableVSSLogTruncation;
                }
            }
        }

        /// <summary>
        /// Deprecated; has no effect
        /// </summary>
        [Parameter(Position = 11, Mandatory = false,
            ValueFromPipelineByPropertyName = false,
            HelpMessage = "[Deprecated] Formerly, Whether to perform a LanFree backup")]
        public bool LanFree
        {
            set
            {
            }
        }

        /// <summary>
        /// Perform All flags
        /// </summary>
        [Parameter(Position = 12, Mandatory = false,
            ValueFromPipelineByPropertyName = false,
            HelpMessage = "Whether to use all available flags for the backup")]
        public bool AllFlags
        {
            set
            {
                if (value)
                {
                    // ORs in the combined AllFlags value. Because OR is order-independent, the
                    // result is the same whichever order PowerShell binds this and the other flag
                    // parameters.
                    flags|= BackupFlags.AllFlags;
                }
            }
        }

        /// <summary>
        /// Emits flags exactly as the setters left it. No service call is made and nothing is
        /// validated here.
        /// </summary>
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetBackupFlag::ProcessRecord");

                WriteObject(flags);
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // Any failure is logged at debug level and then raised as a terminating error with
                // id "2" and category InvalidOperation, which stops the pipeline.
                ThrowTerminatingError(new ErrorRecord(ex, "2", ErrorCategory.InvalidOperation, null));
            }
            finally
            {
                // Runs even when ThrowTerminatingError throws, so every EnterMethod log entry gets
                // a matching LeaveMethod entry.
                PSLogger.Instance.Logger.LeaveMethod("GetBackupFlag::ProcessRecord");
            }
        }
    }
}
