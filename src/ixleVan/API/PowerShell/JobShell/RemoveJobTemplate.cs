/*
 * Deletes one job template per processed record by its Guid through the service client from
 * VAPIHostClientFactory. ID binds from piped objects' ID property, so each piped object triggers
 * its own ProcessRecord. Each of those records creates a client, asks ShouldProcess (which honours
 * -WhatIf and -Confirm), calls RemoveJobTemplate, and disposes the factory in finally.
 */
using System;
using System.Management.Automation;
using ixleVan.API.PowerShell.vAPIService;
using Zalvitec.Logging;

namespace ixleVan.API.PowerShell.JobShell
{
    /// <summary>
    /// The Remove-JobTemplate cmdlet removes a job template
    /// </summary>
    [Cmdlet(VerbsCommon.Remove, "JobTemplate", SupportsShouldProcess = true)]
    public class RemoveJobTemplate : Cmdlet
    {
        private Guid id = new Guid();

        /// <summary>
        /// Gets or sets the jobID to delete
        /// </summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true,
             HelpMessage = "Job template IDs for which to retrieve jobs")]
        [ValidateNotNullOrEmpty]
        public Guid ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("RemoveJobTemplate::ProcessRecord");
                IVAPIHost repository = VAPIHostClientFactory.Create();

                PSLogger.Instance.Logger.WriteDebug("Issuing RemoveJobTemplate Call.");

                // With -WhatIf, or a declined -Confirm, ShouldProcess returns false, so nothing is
                // removed but the client is still created and disposed.
                if (ShouldProcess(ID.ToString(), "Remove job template"))
                {
                    repository.RemoveJobTemplate(ID);
                }
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // Service or client failures become a terminating error whose target object is the
                // ID being removed, which identifies the failing template.
                ThrowTerminatingError(new ErrorRecord(ex, "2", ErrorCategory.InvalidOperation, ID));
            }
            finally
            {
                // Disposes the factory after every record, even on failure, so the next piped ID
                // gets a fresh client from Create.
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("RemoveJobTemplate::ProcessRecord");
            }
        }
    }
}
