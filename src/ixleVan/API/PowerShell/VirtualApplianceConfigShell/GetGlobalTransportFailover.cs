/*
 * Implements Get-GlobalTransportFailover, which takes no parameters, fetches the global
 * TransportType array from the host service and writes each entry to the pipeline.
 */
using System;
using System.Management.Automation;
using ixleVan.API.PowerShell.vAPIService;

namespace ixleVan.API.PowerShell.VirtualApplianceConfigShell
{
    [Cmdlet(VerbsCommon.Get, "GlobalTransportFailover", SupportsShouldProcess = true)]
    public class GetGlobalTransportFailover : Cmdlet
    {   
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetGlobalTransportFailover::ProcessRecord");
                IVAPIHost s = VAPIHostClientFactory.Create();

                PSLogger.Instance.Logger.WriteDebug("Issuing GetGlobalTransportFailover Call.");
                TransportType[] returnArray = s.GetGlobalTransportFailover();

                // Each element is written separately. If the service returned a null array, it
                // would throw here and be reported through the catch block as an error record.
                foreach (TransportType outval in returnArray)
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
                PSLogger.Instance.Logger.LeaveMethod("GetGlobalTransportFailover::ProcessRecord");
            }
        }
    }
}
