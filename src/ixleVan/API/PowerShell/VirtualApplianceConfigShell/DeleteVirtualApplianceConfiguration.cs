/*
 * Implements Remove-VirtualApplianceConfiguration, which sends a list of appliance IDs to the host
 * service in one call, together with a flag for deleting the VM from the host. Each pipeline
 * record creates a service client, asks ShouldProcess with the joined IDs, and then makes that
 * single call for the whole list.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.ServiceModel;
using ixleVan.API.PowerShell.vAPIService;

namespace ixleVan.API.PowerShell.VirtualApplianceConfigShell
{
    [Cmdlet(VerbsCommon.Remove, "VirtualApplianceConfiguration", SupportsShouldProcess = true)]
    public class DeleteVirtualApplianceConfig : Cmdlet
    {
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "VA entity")]
        [ValidateNotNullOrEmpty]
        public List<string> VAId { get; set; }

        /// <summary>
        /// Not mandatory, so false is sent to the service unless -DeleteVM is given.
        /// </summary>
        [Parameter(Position = 1, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Delete VA from host")]
        [ValidateNotNullOrEmpty]
        public Boolean DeleteVM { get; set; }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("RemoveVirtualApplianceConfiguration::ProcessRecord");
                // The client is created before the ShouldProcess check, so even a -WhatIf run
                // needs a readable endpoint configuration.
                IVAPIHost s = VAPIHostClientFactory.Create();

                PSLogger.Instance.Logger.WriteDebug("Issuing RemoveVirtualApplianceConfiguration Call.");

                // The IDs are joined as the ShouldProcess target, e.g. "a1, b2"; when the user
                // declines or uses -WhatIf, no service call is made.
                if (ShouldProcess(string.Join(", ", VAId.ToArray()), "Remove virtual appliance configuration"))
                    s.RemoveVirtualApplianceConfiguration(VAId.ToArray(),DeleteVM);
               
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                
                // Any failure, including configuration errors from the factory, becomes a
                // non-terminating error, so the pipeline goes on to the next record.
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.InvalidOperation, this));
                
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("RemoveVirtualApplianceConfiguration::ProcessRecord");
            }
        }
    }
}
