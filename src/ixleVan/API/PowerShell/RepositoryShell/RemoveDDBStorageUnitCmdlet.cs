/*
 * Asks the appliance service to delete the storage unit behind a given repository entity, passing
 * the storage unit user's password along with the repository. One client is created per pipeline
 * record, the delete runs only when ShouldProcess approves the repository's name, and the client
 * is disposed in finally. Any exception is written as a non-terminating InvalidResult error so the
 * remaining records continue, and nothing is written to the pipeline on success.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using PSAPI = ixleVan.API.PowerShell.vAPIService;


namespace ixleVan.API.PowerShell.RepositoryShell
{
    /// <summary>
    /// Removes the ddb storage unit specified allowing the initiation of a new storage unit.
    /// </summary>
    [Cmdlet(VerbsCommon.Remove, "DdbStorageUnit", SupportsShouldProcess = true)]
    public class RemoveDDBStorageUnit : Cmdlet
    {
        #region ParametersDefinition

        /// <summary>
        /// The repository to remove from the VA
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The DDB repository entity to remove.")]
        public PSAPI.Repository Repository
        {
            get;
            set;
        }

        /// <summary>
        /// The user password for the DDB storage unit.
        /// </summary>
        [Parameter(Position = 1, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Password for DD Boost user.")]
        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }
        #endregion

        #region Cmdlet Overrides
        /// <summary>
        /// Backing field for Password; unlike Repository, it carries no ValidateNotNullOrEmpty
        /// attribute.
        /// </summary>
        private string password;

        /// <summary>
        /// Removes the DDB StorageUnit
        /// </summary>
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("RemoveDdbStorageUnit::ProcessRecord");

                // Created before the ShouldProcess check, so even a -WhatIf run opens a client,
                // which the finally block then disposes.
                PSAPI.IVAPIHost apiImpl = VAPIHostClientFactory.Create();

                // Repository must be bound and non-null because of its Mandatory and validation
                // attributes, so Name can be read here without a null check.
                if (ShouldProcess(this.Repository.Name, "Remove DDB storage unit"))
                {
                    PSLogger.Instance.Logger.WriteDebug("Issuing RemoveDdbStorageUnit Call.");
                    apiImpl.DeleteDDBStorageUnit(this.Repository, this.Password);
                }
            }
            catch (Exception e)
            {
                PSLogger.Instance.Logger.WriteDebug(e.Message);
                WriteError(new ErrorRecord(e, "1", ErrorCategory.InvalidResult, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("RemoveDdbStorageUnit::ProcessRecord");
            }
        }
        #endregion
    }
}
