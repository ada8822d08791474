/*
 * Enables the job templates whose IDs are given with a single EnableJobs service call, then
 * fetches each template again by ID and writes it to the pipeline. ShouldProcess is asked first,
 * before any client exists. A false result only adds a message string, any exception becomes a
 * terminating error, and the finally block disposes the factory on every path.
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
    /// Enable selected jobs.
    /// </summary>
    [Cmdlet(VerbsLifecycle.Enable, "Job" , SupportsShouldProcess = true)]
    public class EnableJobs : Cmdlet 
    {
        #region Private members

        /// <summary>
        /// Backing field for JobTemplateIDs, used by both the enable call and the lookups that
        /// follow.
        /// </summary>
        private Guid[] jobtemplateIds;
        #endregion

        #region Parameters

        // Properties
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Job template ID for which to enable jobs")]
        public Guid[] JobTemplateIDs
        {
            get { return jobtemplateIds; }
            set { jobtemplateIds = value; }
        }

        #endregion

        #region Cmdlet Members

        /// <summary>
        /// Call the vAPIHost service to enable the selected jobs
        /// and then return the job templates.  
        /// </summary>
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("EnableJobs::ProcessRecord");
                // Asked before the client is created, so a declined or -WhatIf run makes no
                // client. The finally block still calls VAPIHostClientFactory.Dispose.
                if (!ShouldProcess("Selected job template(s)", "Enable jobs"))
                    return;
                //get a client to the vAPIHost service
                ixleVan.API.PowerShell.vAPIService.IVAPIHost client = VAPIHostClientFactory.Create();

                // enable the selected jobs
                bool result = client.EnableJobs(jobtemplateIds);
                // A false result produces only an informational string in the output, not an error
                // record, and the loop below still runs.
                if (result == false)
                    WriteObject("Selected job(s) could not be enabled.");

                // Return the enabled jobs to satisfy the ShouldProcess statement
                foreach (Guid jobtemplateId in jobtemplateIds)
                {
                    // Each Guid is passed in its default hyphenated text form because
                    // GetJobTemplateById takes a string. Templates are written in input order.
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
                PSLogger.Instance.Logger.LeaveMethod("EnableJobs::ProcessRecord");
            }
           
            

        }


        #endregion


    }
}
