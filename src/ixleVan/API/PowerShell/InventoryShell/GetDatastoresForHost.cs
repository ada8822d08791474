/*
 * Writes the datastores of one ESX host to the pipeline. The host's reference ID and originating
 * connection go to GetDatastoresForHostById on a freshly created client, each returned datastore
 * is written separately, and the client is disposed in finally.
 */
using System;

namespace ixleVan.API.PowerShell.InventoryShell
{
    using System;
    using System.Management.Automation;
    using ixleVan.API.PowerShell.vAPIService;
    using ixleVan;

    [Cmdlet(VerbsCommon.Get, "Datastore", SupportsShouldProcess = true)]
    public class GetDatastoresForHost : Cmdlet
    {
        /// <summary>
        /// ESX host to retrieve datastores for
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The Esx host")]
        public HostEntity Host { get; set; }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetDatastoresForHost::ProcessRecord");

                vAPIService.IVAPIHost invManager = VAPIHostClientFactory.Create();

                PSLogger.Instance.Logger.WriteDebug("Issuing GetDatastoresForHost Call.");

                // Only these two fields of Host are read, so a HostEntity carrying the right ID
                // and connection is enough.
                Datastore[] datastores = invManager.GetDatastoresForHostById(Host.VirtualizationObjectRefID, Host.OriginatingConnection);
                foreach (Datastore datastore in datastores)
                {
                    WriteObject(datastore, true);
                }
                // Logged only after every datastore has been written; a failure midway skips it
                // and goes to the catch.
                PSLogger.Instance.Logger.WriteDebug("OK");
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // Non-terminating, so piping several hosts continues past one that fails.
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.InvalidOperation, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("GetDatastoresForHost::ProcessRecord");
            }
        }
    }
}
