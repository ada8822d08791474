/*
 * Disables the job templates whose IDs are given with a single DisableJobs service call, then
 * fetches each template again by ID and writes it to the pipeline. A false result from the service
 * only adds a message string to the output, and the templates are written either way. Any
 * exception becomes a terminating error, and the factory is disposed on every path.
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
    /// Disable selected jobs.
    /// </summary>
    [Cmdlet(VerbsLifecycle.Disable, "Job" , SupportsShouldProcess = true)]
    public class DisableJobs : Cmdlet 
    {
        #region Private members

        /// <summary>
        /// Backing field for JobTemplateIDs. ProcessRecord reads it directly for both the disable
        /// call and the lookups that follow.
        /// </summary>
        private Guid[] jobtemplateIds;
        #endregion

        #region Parameters

        // Properties
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Job template ID for which to disable jobs")]
        public Guid[] JobTemplateIDs
        {
            get { return jobtemplateIds; }
            set { jobtemplateIds = value; }
        }

        #endregion

        #region Cmdlet Members

        /// <summary>
        /// Call the vAPIHost service to disable the selected jobs
        /// and then return the job templates.  
        /// </summary>
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("DisableJobs::ProcessRecord");
                //get a client to the vAPIHost service
                ixleVan.API.PowerShell.vAPIService.IVAPIHost client = VAPIHostClientFactory.Create();

                // disable the selected jobs
                if (!ShouldProcess("Selected job(s)", "Disable"))
                    return;
                // Runs only after ShouldProcess approves, and here that check comes after the
                // client is created. A declined prompt still reaches the finally block, which
                // disposes the factory.
                bool result = client.DisableJobs(jobtemplateIds);
                if (result == false)
                    WriteObject("Selected job(s) could not be disabled.");

                // Return the disabled jobs to satisfy the ShouldProcess statement
                foreach (Guid jobtemplateId in jobtemplateIds)
                {
                    // GetJobTemplateById takes a string, so each Guid is passed in its default
                    // hyphenated text form. One template is written per ID, in input order.
                    WriteObject(client.GetJobTemplateById(jobtemplateId.ToString()));
                }
                    
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                ThrowTerminatingError(new ErrorRecord(ex, "1", ErrorCategory.InvalidOperation, null));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("DisableJobs::ProcessRecord");
            }
           
            

        }


        #endregion


    }
}
