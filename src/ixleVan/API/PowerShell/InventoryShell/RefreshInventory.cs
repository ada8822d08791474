/*
 * Asks the service to resynchronise its inventory, behind a ShouldProcess check so that -WhatIf or
 * -Confirm can stop it. The client is created and disposed around the call, and failures become
 * non-terminating errors.
 */
using System;

namespace ixleVan.API.PowerShell.InventoryShell
{
    using System;
    using System.Management.Automation;
    using ixleVan.API.PowerShell.vAPIService;
    using ixleVan;

    [Cmdlet(VerbsData.Update, "Inventory", SupportsShouldProcess = true)]
    public class RefreshInventory : Cmdlet
    {
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("ResetInventory::ProcessRecord");

                // The client is created before the confirmation check, so a declined or -WhatIf
                // run still creates and disposes a client.
                vAPIService.IVAPIHost invManager = VAPIHostClientFactory.Create();
 
                PSLogger.Instance.Logger.WriteDebug("Issuing ResetInventory Call.");

                //resyncs inventory
                if (ShouldProcess("Inventory", "Refresh"))
                    invManager.RefreshInventory();

            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // The error is logged first, then reported without stopping the pipeline.
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.InvalidOperation, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("ResetInventory::ProcessRecord");
            }
        }
    }
}
