/*
 * Marks an existing virtual appliance, given by UUID, for Linux file level restore by calling
 * SetLinuxFLR on the service host. The call is guarded by ShouldProcess. The proxy is created
 * before that check and released in finally on every path.
 */
using System;
using System.Management.Automation;
using Zalvitec.ixleVan.Facade.Enumerations;
using ixleVan.API.PowerShell.vAPIService;

namespace ixleVan.API.PowerShell.ConfigOptionsShell
{
    [Cmdlet("Add", "VirtualAppforLinuxFLRVA", SupportsShouldProcess = true)]
    public class SetVirtualAppforLinuxFLRVA : Cmdlet
    {
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Virtual Appliance UUID")]
        public string VirtualApplianceUUID { get; set; }




        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("AddVirtualAppforLinuxFLR::ProcessRecord");
                IVAPIHost proxy = VAPIHostClientFactory.Create();
                PSLogger.Instance.Logger.WriteDebug("Issuing AddVirtualAppforLinuxFLR Call.");

                // The UUID is passed as a plain string with no format check here, so a bad value
                // surfaces only as an error from the service call, reported as a non-terminating
                // error.
                if (ShouldProcess(VirtualApplianceUUID, "Use for Linux file level restore"))
                    proxy.SetLinuxFLR(VirtualApplianceUUID);
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.NotSpecified, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("AddVirtualAppforLinuxFLR::ProcessRecord");
            }
        }
    }
}
