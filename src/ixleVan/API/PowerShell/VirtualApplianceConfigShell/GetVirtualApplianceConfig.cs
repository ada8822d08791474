/*
 * Implements Get-VirtualApplianceConfig, which lists virtual appliance configurations from the
 * host service, optionally filtered by appliance name and host name. Both filters are optional and
 * are turned from null into empty strings before the single service call. The results are then
 * written one by one.
 */
using System.Management.Automation;
using ixleVan.API.PowerShell.vAPIService;
using System;
using VirtualApplianceConfig = ixleVan.API.Services.VirtualApplianceService.VirtualApplianceConfig;

namespace ixleVan.API.PowerShell.VirtualApplianceConfigShell
{
    [Cmdlet(VerbsCommon.Get, "VirtualApplianceConfig", SupportsShouldProcess = true)]
    public class GetVirtualApplianceConfig : Cmdlet
    {
        /// <summary>
        /// ValidateNotNullOrEmpty rejects an explicit empty name. Leaving the parameter out keeps
        /// it null, which is handled below.
        /// </summary>
        [Parameter(Position = 0, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "VA Name")]
        [ValidateNotNullOrEmpty]
        public string VAName { get; set; }

        [Parameter(Position = 1, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Host Name")]
        public string HostName { get; set; }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetVirtualApplianceConfig::ProcessRecord");
                IVAPIHost s = VAPIHostClientFactory.Create();

                PSLogger.Instance.Logger.WriteDebug("Issuing GetVirtualApplianceConfig Call.");

                // Null filters become string.Empty so the service call always receives strings;
                // the value is written back into the parameter properties.
                if (VAName == null) VAName = string.Empty;
                if (HostName == null) HostName = string.Empty;

                VirtualApplianceConfig[] returnArray = s.GetVirtualApplianceConfigs(VAName, HostName);

                foreach (var outval in returnArray)
                {
                    // Each configuration object is emitted as its own pipeline item.
                    WriteObject(outval, true);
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
                PSLogger.Instance.Logger.LeaveMethod("GetVirtualApplianceConfig::ProcessRecord");
            }
        }
    }
}
