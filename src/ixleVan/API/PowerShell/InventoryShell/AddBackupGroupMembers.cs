/*
 * Adds one inventory entity to an existing backup group identified by Guid. Each record creates a
 * client, asks ShouldProcess, passes the entity's name, reference ID and originating connection to
 * AddBackupGroupMembers, then pauses for one second before finishing; the client is disposed in
 * finally.
 */
using System;

namespace ixleVan.API.PowerShell.InventoryShell
{
    using System;
    using System.Management.Automation;
    using ixleVan.API.PowerShell.vAPIService;
    using ixleVan;
    using System.Threading;

    [Cmdlet(VerbsCommon.New, "BackupGroupMember", SupportsShouldProcess = true)]
    public class AddBackupGroupMembers : Cmdlet
    {
        /// <summary>
        /// Backing field for BackupGroupId; as a Guid it defaults to Guid.Empty rather than null.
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
        /// Member entity to add to backup group
        /// </summary>
        [Parameter(Position = 1, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Inventory  entity to add to Backup Group")]
        [ValidateNotNullOrEmpty]
        public Entity MemberEntity { get; set; }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("AddBackupGroup::ProcessRecord");
                vAPIService.IVAPIHost invManager = VAPIHostClientFactory.Create();
                // A null member is replaced with a blank Entity so that the property reads in the
                // add call do not throw.
                if (MemberEntity == null){
                    MemberEntity = new Entity();
                }

                PSLogger.Instance.Logger.WriteDebug("Issuing AddBackupGroup Call.");
                // Declining here returns early, but the finally block still disposes the client
                // and logs the exit.
                if (!ShouldProcess(BackupGroupId.ToString(), "Add BackupGroup member"))
                    return;
                // Only three fields of the entity are sent to the service. On success the
                // one-second sleep below follows, so piping ten members costs at least ten
                // seconds.
                invManager.AddBackupGroupMembers(BackupGroupId, MemberEntity.Name, MemberEntity.VirtualizationObjectRefID, MemberEntity.OriginatingConnection);

                // sleep before performing a next call, otherwise it's possible to break current executing sql statement and get SqlExceptions
                Thread.Sleep(1000);
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.InvalidOperation, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("AddBackupGroup::ProcessRecord");
            }
        }
    }
}
