/*
 * Implements Remove-VirtualAppliance, which passes a list of appliance IDs to the host service's
 * RemoveVirtualAppliance call in one request. Each record creates a client, confirms through
 * ShouldProcess with the IDs joined by commas, and reports any failure as a non-terminating error.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.ServiceModel;
using ixleVan.API.PowerShell.vAPIService;

namespace ixleVan.API.PowerShell.VirtualApplianceConfigShell
{
    [Cmdlet(VerbsCommon.Remove, "VirtualAppliance", SupportsShouldProcess = true)]
    public class RemoveVirtualAppliance : Cmdlet
    {
        /// <summary>
        /// Mandatory and validated, so by the time ProcessRecord runs the list is non-null and
        /// non-empty. A piped object must carry a VAId property to bind.
        /// </summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "VA entity")]
        [ValidateNotNullOrEmpty]
        
        public List<string> VAId { get; set; }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("RemoveVirtualAppliance::ProcessRecord");
                IVAPIHost s = VAPIHostClientFactory.Create();

                PSLogger.Instance.Logger.WriteDebug("Issuing RemoveVirtualAppliance Call.");

                // Unlike Remove-VirtualApplianceConfiguration, no action text is given to
                // ShouldProcess and no DeleteVM flag is sent; declining skips the call.
                if (ShouldProcess(string.Join(", ", VAId.ToArray())))
                    s.RemoveVirtualAppliance(VAId.ToArray());
               
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                
                // Reported with error id "0" and category InvalidOperation, so the next pipeline
                // record is still processed.
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.InvalidOperation, this));
                
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("RemoveVirtualAppliance::ProcessRecord");
            }
        }
    }
}
