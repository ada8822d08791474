/*
 * Registers a virtual appliance with the service host and writes the returned appliance object.
 * ProcessRecord creates the proxy, asks ShouldProcess using the entity name as the target, then
 * forwards the entity, root password, optional IP override and cluster flag in one call. The
 * factory's Dispose runs in finally after success, refusal or failure, and exceptions are logged
 * and reported as non-terminating errors.
 */
using System;
using System.Management.Automation;

namespace ixleVan.API.PowerShell.ConfigOptionsShell
{
    [Cmdlet("New", "VirtualAppliance", SupportsShouldProcess = true )]
    public class AddVirtualAppliance : Cmdlet
    {
        /// <summary>
        /// ValidateNotNullOrEmpty makes PowerShell reject a null entity at binding, so
        /// VAEntity.Name can be read below without a null check.
        /// </summary>
        [ValidateNotNullOrEmptyAttribute]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The VM Entity where the VirtualAppliance is deployed.")]
        public vAPIService.Entity VAEntity { get; set; }

        [Parameter(Position = 1, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Root Password for the VirtualAppliance.")]
        public string RootPassword { get; set; }

        /// <summary>
        /// Left null when not given and forwarded as is to the service call.
        /// </summary>
        [Parameter(Position = 2, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "IP Address to use for the VirtualAppliance instead of the one retrieved from the Virtual Center API.")]
        public string IPAddressOverride { get; set; }

        /// <summary>
        /// False unless the caller passes a value.
        /// </summary>
        [Parameter(Position = 3, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Share the VirtualAppliance among all hosts in the cluster.")]
        public bool ClusterDefault { get; set; }


        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("AddVirtualAppliance::ProcessRecord");
                vAPIService.IVAPIHost proxy = VAPIHostClientFactory.Create();
                PSLogger.Instance.Logger.WriteDebug("Issuing AddVirtualAppliance Call.");

                // Under -WhatIf or a declined prompt no appliance is added and nothing is written
                // to the pipeline.
                if (ShouldProcess(VAEntity.Name, "New VirtualAppliance"))
                {
                    ixleVan.API.Services.VirtualApplianceService.VirtualAppliance results = proxy.AddVirtualAppliance(VAEntity, RootPassword, IPAddressOverride, ClusterDefault);
                    WriteObject(results, true);
                }

             }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.NotSpecified, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("AddVirtualAppliance::ProcessRecord");
            }
        }
    }
}
