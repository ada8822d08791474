/*
 * Deletes a backup group identified by its Guid. Each record creates a client, asks ShouldProcess
 * with the Guid text as the target, calls RemoveBackupGroup only on approval, and disposes the
 * client in finally.
 */
using System;
using System.Collections.Generic;

namespace ixleVan.API.PowerShell.InventoryShell
{
    using System;
    using System.Collections.Generic;
    using System.Management.Automation;
    using ixleVan.API.PowerShell.vAPIService;
    using ixleVan;

    [Cmdlet(VerbsCommon.Remove, "BackupGroupEntity", SupportsShouldProcess = true)]
    public class RemoveBackupGroup : Cmdlet
    {
        /// <summary>
        /// Backing field for BackupGroupId; as a Guid it defaults to Guid.Empty, not null.
        /// </summary>
        private Guid Id;

        /// <summary>
        /// Back Up Group ID
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The BackupGroup Id")]
        public Guid BackupGroupId
        {
            get { return Id; }   // get method
            set { Id = value; }  // set method
        }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("RemoveBackupGroup::ProcessRecord");

                vAPIService.IVAPIHost invManager = VAPIHostClientFactory.Create();

                PSLogger.Instance.Logger.WriteDebug("Issuing RemoveBackupGroup Call.");

                // The confirmation target is the Guid in its default string form, 32 hex digits in
                // hyphenated groups, not the group's name.
                if (ShouldProcess(BackupGroupId.ToString(), "Remove BackupGroup"))
                {
                    invManager.RemoveBackupGroup(BackupGroupId);
                }
            }
            catch (Exception ex)
            {
                 
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // Failures are non-terminating, so further group IDs from the pipeline are still
                // processed.
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.InvalidOperation, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("RemoveBackupGroup::ProcessRecord");
            }
        }
    }
}
