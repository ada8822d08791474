/*
 * Fails over one replication job, identified by its template ID, through a single
 * ReplicationFailover call on the vAPIHost service. The call is guarded by ShouldProcess. Nothing
 * is written to the pipeline on success. Any exception becomes a terminating error whose target
 * object is the template ID, and the client factory is disposed on every path.
 */
using System;
using System.Management.Automation;
using System.Security.Principal;
using System.IO;
using ixleVan.API.PowerShell.vAPIService;
using ixleVan.API.PowerShell.vAPIService;
using System.Security.Cryptography.X509Certificates;

namespace ixleVan.API.PowerShell.JobShell
{
    /// <summary>
    /// Fail over a replication job.
    /// </summary>
    [Cmdlet("Run", "ReplicationFailover", SupportsShouldProcess = true)]
    public class RunReplicationFailover : Cmdlet 
    {
        #region Parameters

        // Properties
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Replication job template ID.")]
        [ValidateNotNullOrEmpty]
        public Guid TemplateId
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike TemplateId, this is not bound from pipeline properties, so it must be given on
        /// the command line. It defaults to false and is forwarded as the sync argument.
        /// </summary>
        [Parameter(Position = 1, Mandatory = false, ValueFromPipelineByPropertyName = false, HelpMessage = "Whether to sync replica before failing over.")]
        public bool Sync
        {
            get;
            set;
        }

        #endregion

        #region Cmdlet Members

        /// <summary>
        /// Call the vAPIHost service to fail over the replication job.  
        /// </summary>
        protected override void ProcessRecord()
        {
            // Client creation is inside the try, so a failure to create the client also ends as a
            // terminating error and still reaches the finally block.
            try
            {
                PSLogger.Instance.Logger.EnterMethod("ReplicationFailover::ProcessRecord");
                //get a client to the vAPIHost service
                ixleVan.API.PowerShell.vAPIService.IVAPIHost client = VAPIHostClientFactory.Create();
                                                
                // call the vAPIHost service
                if (ShouldProcess(TemplateId.ToString(), "Run replication failover"))
                    client.ReplicationFailover(TemplateId, Sync);
                
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                ThrowTerminatingError(new ErrorRecord(ex, "4", ErrorCategory.InvalidOperation, TemplateId));
            }
            finally
            {
                // Runs whether the failover was called, declined by ShouldProcess, or failed.
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("ReplicationFailover::ProcessRecord");
            }

        }

        #endregion
    }    
}
