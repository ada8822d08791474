using System;
using System.Management.Automation;
using ixleVan.API.PowerShell.vAPIService;
using System.ServiceModel;
using System.Security.Principal;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using System.ServiceModel.Channels;
using System.Security.Cryptography.X509Certificates;
using Zalvitec.Logging;

namespace ixleVan.API.PowerShell.JobShell
{
    /// <summary>
    /// Get the current job template version ID.
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "CurrentTemplateVersionID", SupportsShouldProcess = true)]
    public class GetCurrentTemplateVersionID : Cmdlet
    {
        #region Private Members
        Guid jobTemplateVersionId;
        #endregion

        #region Parameters

        // Properties
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "JobTemplateVersionID")]
        public Guid TemplateVersionId
        {
            get { return jobTemplateVersionId; }
            set { jobTemplateVersionId = value; }
        }
        #endregion

        #region Cmdlet Members

        /// <summary>
        /// Calls the server to get the current version ID of the specified job template
        /// </summary>
        protected override void ProcessRecord()
        {
            IVAPIHost client = null;
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetCurrentTemplateVersionID::ProcessRecord");
                //get a client to the vAPIHost service
                client = VAPIHostClientFactory.Create();

                //call the vAPIHost service
                WriteObject(client.GetCurrentTemplateVersionId(jobTemplateVersionId));
                
            }
           // catch ArugumentException when replication job is not executed yet.
            catch (ArgumentException ae)
            {
                // The ArgumentException is only logged, so the cmdlet writes nothing to the
                // pipeline and raises no error; callers see empty output instead of a failure.
                PSLogger.Instance.Logger.WriteDebug(ae.Message);
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // A terminating error stops the whole pipeline, not just this record; the finally
                // block still runs first.
                ThrowTerminatingError(new ErrorRecord(ex, "1", ErrorCategory.InvalidOperation, null));
            }
            finally
            {
                // This runs on every path, including when Create failed, so the factory is
                // disposed rather than the local client.
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("GetCurrentTemplateVersionID::ProcessRecord");
            }

        }

        #endregion
    }
}
