/*
 * Creates a backup group with a given name unless a group with that exact name already exists. The
 * client comes from VAPIHostClientFactory.Create, the existing groups are scanned, and only then
 * is the user asked through ShouldProcess; VAPIHostClientFactory.Dispose runs in finally.
 */
using System;

namespace ixleVan.API.PowerShell.InventoryShell
{
    using System;
    using System.Management.Automation;
    using ixleVan.API.PowerShell.vAPIService;
    using ixleVan;

    [Cmdlet(VerbsCommon.Add, "BackupGroupEntity", SupportsShouldProcess = true)]
    public class AddBackupGroup : Cmdlet
    {
        private string name = string.Empty;


        /// <summary>
        /// Back Up Group Name
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The BackupGroup Name")]
        public string BackupGroupName
        {
            get { return name; }   // get method
            set { name = value; }  // set method
        }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("AddBackupGroup::ProcessRecord");

                vAPIService.IVAPIHost invManager = VAPIHostClientFactory.Create();
                // Because of short-circuit evaluation, a duplicate name skips both the
                // confirmation prompt and the add call, with no output or error; -WhatIf only
                // prevents the add itself, and the lookup still runs.
                if (!CheckDuplicateBackupGroupName(BackupGroupName, invManager) && ShouldProcess(BackupGroupName, "Add BackupGroup"))
                {
                    PSLogger.Instance.Logger.WriteDebug("Issuing AddBackupGroup Call.");
                    invManager.AddBackupGroup(BackupGroupName);
                }
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // Any failure, including one from the duplicate lookup, is a non-terminating
                // error, so the next pipeline record is still processed.
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.InvalidOperation, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("AddBackupGroup::ProcessRecord");
            }
        }

        /// <summary>
        /// Scans every group returned by GetBackupGroups in turn; the comparison is case-sensitive,
        /// so "Nightly" and "nightly" count as different names. An empty list yields false.
        /// </summary>
        private bool CheckDuplicateBackupGroupName(string groupName, vAPIService.IVAPIHost invManager)
        {
            bool duplicate = false;
            BackupGroupEntity[] backupGroups = invManager.GetBackupGroups();
            foreach (BackupGroupEntity backupGroup in backupGroups)
            {
                if (backupGroup.Name.Equals(groupName))
                {
                    duplicate = true;
                    break;
                }
            }

            return duplicate;
        }
    }
}
