/*
 * Lists every backup group as pipeline output. BeginProcessing turns on SmartInspect logging over
 * a TCP connection once per invocation; then each record creates a client, fetches all groups and
 * writes them one by one, disposing the client in finally.
 */
using System;

namespace ixleVan.API.PowerShell.InventoryShell
{
    using System;
    using System.Management.Automation;
    using ixleVan.API.PowerShell.vAPIService;
    using ixleVan;
    using Gurock.SmartInspect;

    [Cmdlet(VerbsCommon.Get, "BackupGroupEntity", SupportsShouldProcess = true)]
    public class GetBackupGroupEntities : Cmdlet
    {
        /// <summary>
        /// Runs once before any record, so these logging settings apply to every ProcessRecord call
        /// in the same invocation.
        /// </summary>
        protected override void BeginProcessing()
        {
            base.BeginProcessing();

            SiAuto.Si.Enabled = true;
            SiAuto.Si.Connections = "tcp()";
        }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetBackupGroupEntities::ProcessRecord");

                vAPIService.IVAPIHost invManager = VAPIHostClientFactory.Create();

                PSLogger.Instance.Logger.WriteDebug("Issuing GetBackupGroupEntities Call.");

                BackupGroupEntity[] backupGroups = invManager.GetBackupGroups();
                foreach (BackupGroupEntity backupGroup in backupGroups)
                {
                    // An empty result writes nothing and raises no error.
                    WriteObject(backupGroup, true);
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
                PSLogger.Instance.Logger.LeaveMethod("GetBackupGroupEntities::ProcessRecord");
            }
        }
    }
}
