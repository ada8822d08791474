/*
 * Implements the Run-JobsNow cmdlet, which asks the host service to start the jobs for the given
 * template IDs immediately. ShouldProcess gates the call, so -WhatIf or a declined -Confirm skips
 * it, and every failure is a terminating error that carries the template IDs as its target.
 */
using System;
using System.Management.Automation;
using ixleVan.API.PowerShell.vAPIService;

namespace ixleVan.API.PowerShell.JobShell
{
    [Cmdlet("Run", "JobsNow", SupportsShouldProcess = true)]
    public class RunJobsNow: Cmdlet
    {
        private Guid[] templateIds;

        /// <summary>
        /// PowerShell rejects a missing, null or empty array before ProcessRecord runs, so
        /// TemplateIds always holds at least one ID inside it.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The JobDescriptor describing the job to execute.")]
        public Guid[] TemplateIds 
        {
            get
            {
                return templateIds;
            }
            set
            {
                templateIds = value;
            }
        }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("RunJobsNow::ProcessRecord");
                IVAPIHost _iVAPIHost = VAPIHostClientFactory.Create();
                PSLogger.Instance.Logger.WriteDebug("Issuing RunJobNow Call.");
                // The ShouldProcess target is the IDs joined with a comma and space, so two IDs
                // appear as "id1, id2" in the confirmation prompt.
                if (ShouldProcess(string.Join(", ", TemplateIds), "RunJobNow"))
                    _iVAPIHost.RunJobNow(TemplateIds);
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                ThrowTerminatingError(
                        new ErrorRecord(ex,
                        "4",
                        ErrorCategory.InvalidOperation, TemplateIds)
                 );
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("RunJobsNow::ProcessRecord");
            }
        }
    }
}
