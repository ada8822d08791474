/*
 * Builds a ReplicationFlags value from optional bool parameters and writes it to the pipeline,
 * using the same OR-only setter pattern as the backup flag cmdlet. Only five properties carry
 * [Parameter]. ReplicatePoweredOnOnly and UseCompression are private and cannot be bound from
 * PowerShell. ProcessRecord assigns false to those two before emitting. Because the setters only
 * add bits on true, that step leaves flags exactly as the public parameters set it, including any
 * bits that come from AllFlags.
 */
using System;
using System.Management.Automation;
using ixleVan.API.PowerShell.vAPIService;
using Zalvitec.Logging;
using ReplicationFlags = ixleVan.API.Types.Job.ReplicationFlags;

namespace ixleVan.API.PowerShell.JobShell
{
    /// <summary>
    /// The New-ReplicationFlag cmdlet creates a replication flag
    /// </summary>
    [Cmdlet(VerbsCommon.New, "ReplicationFlag", SupportsShouldProcess=true)]
    public class GetReplicationFlag : Cmdlet
    {
        /// <summary>
        /// Shared accumulator for every setter in this class. It starts at the enum default and
        /// grows only through |=.
        /// </summary>
        private ReplicationFlags flags;

        /// <summary>
        /// Check destination free space
        /// </summary>
        [Parameter(Position = 0, Mandatory = false,
            ValueFromPipelineByPropertyName = false,
            HelpMessage = "Whether to check datastore free space before replication")]
        public bool CheckDestinationFreeSpace
        {
            set
            {
                if (value)
                {
                    flags |= ReplicationFlags.CheckDestinationFreeSpace;

                }
            }
        }

        /// <summary>
        /// Update notes on VM
        /// </summary>
        [Parameter(Position = 1, Mandatory = false,
            ValueFromPipelineByPropertyName = false,
            HelpMessage = "Whether to update notes on VM after replication")]
        public bool UpdateNotes
        {
            set
            {
                if (value)
                {
                    flags |= ReplicationFlags.UpdateNotes;

                }
            }
        }

        /// <summary>
        /// Replicate Powered on VMs only
        /// </summary>
        private bool ReplicatePoweredOnOnly
        {
            // Private and without a [Parameter] attribute, so only code inside this class can
            // reach this setter.
            set
            {
                if (value)
                {
                    flags |= ReplicationFlags.ReplicatePoweredOnOnly;
                }
            }
        }

        /// <summary>
        /// Use compression
        /// </summary>
        private bool UseCompression
        {
            set
            {
                if (value)
                {
                    flags |= ReplicationFlags.UseCompression;
                }
            }
        }

        /// <summary>
        /// Enable VSS Enabled gues Quiescing
        /// </summary>
        [Parameter(Position = 2, Mandatory = false,
            ValueFromPipelineByPropertyName = false,
            HelpMessage = "Whether guest quiescing is enabled")]
        public bool EnableGuestQuiescing
        {
            set
            {
                if (value)
                {
                    flags |= ReplicationFlags.EnableGuestQuiescing;
                }
            }
        }
        /// <summary>
        /// Enable Active block mapping
        /// </summary>
        [Parameter(Position = 3, Mandatory = false,
            ValueFromPipelineByPropertyName = false,
            HelpMessage = "Whether to enable active block mapping")]
        public bool EnableABM
        {
            set
            {
                if (value)
                {
                    flags |= ReplicationFlags.EnableABM;
                }
            }
        }


        /// <summary>
        /// use all flags
        /// </summary>
        [Parameter(Position = 4, Mandatory = false,
            ValueFromPipelineByPropertyName = false,
            HelpMessage = "Whether to use all available flags for the replication")]
        public bool AllFlags
        {
            set
            {
                if (value)
                {
                    // Merges the combined value with any bits already set by the other parameters.
                    // Later false values cannot strip bits from it.
                    flags |= ReplicationFlags.AllFlags;
                }
            }
        }

        
        /// <summary>
        /// Emits the accumulated flags once. There is no service call and no input validation.
        /// </summary>
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetReplicationFlag::ProcessRecord");

                // These assignments go through the guarded setters, so false adds no bits and
                // clears none that were already set.
                ReplicatePoweredOnOnly = false;
                UseCompression = false;

                WriteObject(flags);
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // Logs the message, then stops the pipeline with error id "2". The target object
                // is null because there is nothing to point at.
                ThrowTerminatingError(new ErrorRecord(ex, "2", ErrorCategory.InvalidOperation, null));
            }
            finally
            {
                PSLogger.Instance.Logger.LeaveMethod("GetReplicationFlag::ProcessRecord");
            }
        }
    }
}
