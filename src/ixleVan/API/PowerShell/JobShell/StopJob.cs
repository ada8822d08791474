/*
 * Cancels one running job by ID through the vAPIHost CancelJob call once ShouldProcess approves,
 * then writes a text message chosen by the call's boolean result. Confirmation is asked before the
 * client is created. Any exception becomes a terminating error with no target object, and the
 * finally block disposes the factory on every path.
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
    /// Stop selected running job.
    /// </summary>
    [Cmdlet(VerbsLifecycle.Stop, "ixleVanJob", SupportsShouldProcess = true)]
    public class StopJob : Cmdlet 
    {
        #region Private members

        /// <summary>
        /// Backing field for JobID, read directly for the confirmation prompt, the cancel call and
        /// the output message.
        /// </summary>
        private Guid jobId;
        #endregion

        #region Parameters

        // Properties
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Job ID for which to cancel running job")]
        public Guid JobID
        {
            get { return jobId; }
            set { jobId = value; }
        }

        #endregion

        #region Cmdlet Members

        /// <summary>
        /// Call the vAPIHost service to cancel the running job
        /// and report the outcome.  
        /// </summary>
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("StopJob::ProcessRecord");
                // The Guid is concatenated in its default hyphenated form. A declined prompt
                // returns before any client is created or any service call is made.
                if (!ShouldProcess("Job " + jobId, "Cancel"))
                    return;
                //get a client to the vAPIHost service
                ixleVan.API.PowerShell.vAPIService.IVAPIHost client = VAPIHostClientFactory.Create();

                // cancel job
                bool result = client.CancelJob(jobId);
                if (result == false)
                    WriteObject("Job " + jobId + " was successfully cancelled.");
                else
                    WriteObject("Job " + jobId + " could not be cancelled.");

               
                    
            }
            catch (Exception ex)
            {
                // The message is logged at debug level only, then the exception is rethrown as
                // terminating, which stops the pipeline.
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                ThrowTerminatingError(new ErrorRecord(ex, "1", ErrorCategory.InvalidOperation, null));
            }
            finally
            {
                // Also runs after an early return from a declined prompt, even though no client
                // was created then.
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("StopJob::ProcessRecord");
            }
           
            

        }


        #endregion


    }
}
