/*
 * Removes one inventory entity from a backup group identified by Guid. Each record creates a
 * client, substitutes a blank Entity if none was bound, asks ShouldProcess with the group Guid as
 * the target, then passes the whole entity to RemoveBackupGroupMembers; the client is disposed in
 * finally on every path.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ixleVan.API.PowerShell.InventoryShell
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Management.Automation;
    using ixleVan.API.PowerShell.vAPIService;
    using ixleVan;

    [Cmdlet(VerbsCommon.Remove, "BackupGroupMember", SupportsShouldProcess = true)]
    public class RemoveBackupGroupMember : Cmdlet
    {
        /// <summary>
        /// Backing field for BackupGroupId; it holds Guid.Empty until the parameter is bound.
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

        /// <summary>
        /// Member entity to remove from backup group
        /// </summary>
        [Parameter(Position = 1, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Inventory  entity to remove from Backup Group")]
        [ValidateNotNullOrEmpty]
        public Entity MemberEntity { get; set; }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("RemoveBackupGroup::ProcessRecord");

                vAPIService.IVAPIHost invManager = VAPIHostClientFactory.Create();
                // Guards against a null entity so that the call below always receives an object.
                if (MemberEntity == null){
                    MemberEntity = new Entity();
                }

                PSLogger.Instance.Logger.WriteDebug("Issuing RemoveBackupGroup Call.");

                // The prompt names only the group Guid, not the member being removed.
                if (ShouldProcess(BackupGroupId.ToString(), "Remove BackupGroup member"))
                {
                    // Unlike the add cmdlet, this passes the entity object itself rather than its
                    // name, reference ID and connection, and no pause follows.
                    invManager.RemoveBackupGroupMembers(BackupGroupId, MemberEntity);
                }
            }
            catch (Exception ex)
            {

                PSLogger.Instance.Logger.WriteDebug(ex.Message);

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
