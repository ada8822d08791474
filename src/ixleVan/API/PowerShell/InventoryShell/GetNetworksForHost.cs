/*
 * Writes the networks of one ESX host to the pipeline, one object per network. The host's
 * reference ID and originating connection go to GetNetworksForHostById on a client from
 * VAPIHostClientFactory.Create, and the client is disposed in finally whether or not the lookup
 * succeeds.
 */
using System;

namespace ixleVan.API.PowerShell.InventoryShell
{
    using System;
    using System.Management.Automation;
    using ixleVan.API.PowerShell.vAPIService;
    using ixleVan;

    [Cmdlet(VerbsCommon.Get, "Network", SupportsShouldProcess = true)]
    public class GetNetworksForHost : Cmdlet
    {
        /// <summary>
        /// ESX host to retrieve networks for
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The Esx host")]
        public HostEntity Host { get; set; }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetNetworksForHost::ProcessRecord");

                vAPIService.IVAPIHost invManager = VAPIHostClientFactory.Create();

                PSLogger.Instance.Logger.WriteDebug("Issuing GetNetworksForHost Call.");

                // The host's name and other fields are not sent; only the reference ID and
                // originating connection identify it.
                Network[] networks = invManager.GetNetworksForHostById(Host.VirtualizationObjectRefID, Host.OriginatingConnection);
                foreach (Network network in networks)
                {
                    WriteObject(network, true);
                }
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // Errors are non-terminating, and networks already written before a failure stay
                // in the output.
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.InvalidOperation, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("GetNetworksForHost::ProcessRecord");
            }
        }
    }
}
