/*
 * Implements Get-TransportFailover. For one template version ID it fetches the template transport
 * entries from the host service and writes each one to the pipeline. Because TemplateVersionID
 * binds by property name, piping objects that carry such a property runs one lookup per object.
 */
using System;
using System.Management.Automation;
using ixleVan.API.PowerShell.vAPIService;
using TemplateTransport = ixleVan.API.Services.VirtualApplianceService.TemplateTransport;

namespace ixleVan.API.PowerShell.VirtualApplianceConfigShell
{
    [Cmdlet(VerbsCommon.Get, "TransportFailover", SupportsShouldProcess = true)]
    public class GetTransportFailover : Cmdlet
    {
        
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Template Version Id for job")]
        public String TemplateVersionID { get; set; }
        
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetTransportFailover::ProcessRecord");
                IVAPIHost s = VAPIHostClientFactory.Create();

                PSLogger.Instance.Logger.WriteDebug("Issuing GetTransportFailover Call.");
                // The ID is passed as given; ValidateNotNullOrEmpty has already rejected null or
                // empty values at binding.
                TemplateTransport[] returnArray = s.GetTemplateTransportByTemplateVersionId(TemplateVersionID);

                // Each entry is emitted separately. A null result would throw here and be reported
                // through the catch block as an error record.
                foreach (TemplateTransport outval in returnArray)
                {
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
                PSLogger.Instance.Logger.LeaveMethod("GetTransportFailover::ProcessRecord");
            }
        }
    }
}
