/*
 * Resumes one replication test failover task, identified by its task ID, through a single
 * ResumeTestReplicationFailover call guarded by ShouldProcess. Nothing is written to the pipeline.
 * Any exception becomes a terminating error carrying the task ID, and the client factory is
 * disposed in the finally block on every path.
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
    /// Resume a replication test failover.
    /// </summary>
    [Cmdlet("Run", "ResumeReplicationFailover", SupportsShouldProcess = true)]
    public class RunResumeReplicationFailover : Cmdlet 
    {
        #region Parameters

        // Properties
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Replication test failover task ID.")]
        [ValidateNotNullOrEmpty]
        public Guid TaskId
        {
            get;
            set;
        }

        #endregion

        #region Cmdlet Members

        /// <summary>
        /// Call the vAPIHost service to resume the test failover task.  
        /// </summary>
        protected override void ProcessRecord()
        {
            // Client creation is inside the try, so a failure there is reported the same way as a
            // failure of the resume call.
            try
            {
                PSLogger.Instance.Logger.EnterMethod("TestReplicationFailover::ProcessRecord");
                //get a client to the vAPIHost service
                ixleVan.API.PowerShell.vAPIService.IVAPIHost client = VAPIHostClientFactory.Create();
                                                
                // call the vAPIHost service
                if (ShouldProcess(TaskId.ToString(), "Resume test replication failover"))
                    client.ResumeTestReplicationFailover(TaskId);
                
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                ThrowTerminatingError(new ErrorRecord(ex, "4", ErrorCategory.InvalidOperation, TaskId));
            }
            finally
            {
                // Runs whether the resume was called, declined by ShouldProcess, or failed.
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("TestReplicationFailover::ProcessRecord");
            }

        }

        #endregion
    }    
}
