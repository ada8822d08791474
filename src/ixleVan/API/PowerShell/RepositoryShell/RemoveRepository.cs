/*
 * Implements Remove-Repository, which deletes one repository by GUID through the vAPI host,
 * optionally together with its save points. SupportsShouldProcess lets -WhatIf or a declined
 * confirmation skip the call. Errors from creating the client, parsing the Id or the removal
 * itself are written as InvalidResult error records.
 */
namespace ixleVan.API.PowerShell.RepositoryShell
{
    using System;
    using System.Management.Automation;
    using ixleVan.API.PowerShell.vAPIService;

    /// <summary>
    /// Remove repository
    /// </summary>
    [Cmdlet(VerbsCommon.Remove, "Repository", SupportsShouldProcess = true)]
    public class RemoveRepository : Cmdlet
    {
        private string id;
        /// <summary>
        /// Backing field for RemoveSavePoints. It stays false, and false is sent to the host,
        /// unless the parameter is set.
        /// </summary>
        private bool removeSavePoints;

        /// <summary>
        /// Gets or sets Repository Id.
        /// </summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The repository ID to remove.")]
        [ValidateNotNullOrEmpty]
        public string Id
        {
            get
            {
                return this.id;
            }

            set
            {
                this.id = value;
            }
        }

        /// <summary>
        /// Gets or sets RemoveSavePoints.
        /// </summary>
        [Parameter(Position = 1, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Whether to remove all savepoints along with the repository.")]
        public bool RemoveSavePoints
        {
            get
            {
                return this.removeSavePoints;
            }

            set
            {
                this.removeSavePoints = value;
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
                PSLogger.Instance.Logger.EnterMethod("RemoveRepository::ProcessRecord");

                // The client is created before the confirmation check, so it is created and
                // disposed even when -WhatIf skips the removal.
                IVAPIHost client = VAPIHostClientFactory.Create();

                // Returns false under -WhatIf or when the user declines confirmation; in that case
                // no request is sent.
                if (this.ShouldProcess(this.Id))
                {
                    PSLogger.Instance.Logger.WriteDebug("Issuing RemoveRepository Call.");
                    // A malformed Id throws FormatException here, before the request is sent.
                    client.RemoveRepository(new System.Guid(this.Id), this.removeSavePoints);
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
                PSLogger.Instance.Logger.LeaveMethod("RemoveRepository::ProcessRecord");
            }
        }
    }
}
