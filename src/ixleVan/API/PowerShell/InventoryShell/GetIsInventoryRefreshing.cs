/*
 * Reports whether the service host is refreshing its inventory and writes one bool per record.
 * BeginProcessing runs once before any record and turns on SmartInspect logging. ProcessRecord
 * then creates the proxy, asks the host and releases the factory in finally.
 */
using System;
using System.Management.Automation;

namespace ixleVan.API.PowerShell.InventoryShell
{
    [Cmdlet("Get", "IsInventoryRefreshing", SupportsShouldProcess = true)]
    public class GetIsInventoryRefreshing : Cmdlet
    {
        protected override void BeginProcessing()
        {
            base.BeginProcessing();
            // SmartInspect is enabled with a "tcp()" connection, so its log output goes over TCP
            // with default settings; this runs once per command, not per record.
            Gurock.SmartInspect.SiAuto.Si.Enabled = true;
            Gurock.SmartInspect.SiAuto.Si.Connections = "tcp()";
        }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetIsInventoryRefreshing::ProcessRecord");
                vAPIService.IVAPIHost proxy = VAPIHostClientFactory.Create();
                PSLogger.Instance.Logger.WriteDebug("Issuing IsInventoryRefreshing Call.");
                bool isrefreshing = proxy.IsInventoryRefreshing();
                WriteObject(isrefreshing);
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // Failures here use error id "1", unlike the "0" used by the config cmdlets.
                WriteError(new ErrorRecord(ex, "1", ErrorCategory.NotSpecified, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("GetIsInventoryRefreshing::ProcessRecord");
            }
        }
    }
}
