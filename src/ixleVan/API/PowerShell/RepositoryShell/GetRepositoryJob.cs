/*
 * Implements Get-RepositoryJob, which asks the vAPI host for the job templates belonging to one
 * repository GUID and writes each template to the pipeline. A client is created for each input
 * record and Dispose is called in the finally block. Every failure, including a malformed GUID, is
 * turned into an InvalidResult error record instead of being thrown.
 */
namespace ixleVan.API.PowerShell.RepositoryShell
{
    using System;
    using System.Management.Automation;
    using ixleVan.API.PowerShell.Properties;
    using ixleVan.API.PowerShell.vAPIService;

    /// <summary>
    /// Get Repository Jobs from SavePoint from vAPI.
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "RepositoryJob", SupportsShouldProcess = true)]
    public class GetGetRepositoryJobs : Cmdlet
    {
        /// <summary>
        /// Backing field for RepositoryID. The parameter is mandatory and marked
        /// ValidateNotNullOrEmpty, so PowerShell rejects null or empty values before ProcessRecord
        /// runs.
        /// </summary>
        private string repositoryId;

        /// <summary>
        /// Gets or sets Repository Id.
        /// </summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The repository Id to Retrieve information for.")]
        [ValidateNotNullOrEmpty]
        public string RepositoryID
        {
            get
            {
                return this.repositoryId;
            }

            set
            {
                this.repositoryId = value;
            }
        }

        /// <summary>
        ///  Process commandlet
        /// </summary>
        /// <remarks>
        ///  ProcessRecord is called once for each input record that is received by the cmdlet.
        /// </remarks>
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetGetRepositoryJobs::ProcessRecord");

                IVAPIHost client = VAPIHostClientFactory.Create();

                PSLogger.Instance.Logger.WriteDebug("Issuing GetRepositoryJobs Call.");
                // new Guid throws FormatException when the string is not a GUID; that exception is
                // reported by the catch below.
                JobTemplate[] jobList = client.GetRepositoryJobs(new System.Guid(this.RepositoryID));

                // publish the result values
                foreach (JobTemplate job in jobList)
                {
                    this.WriteObject(job, true);
                }
            }
            catch (Exception exception)
            {
                PSLogger.Instance.Logger.WriteDebug(exception.Message);
                this.WriteError(
                    new System.Management.Automation.ErrorRecord(
                        exception, "1", ErrorCategory.InvalidResult, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("GetGetRepositoryJobs::ProcessRecord");
            }
        }
    }
}
