/*
 * Implements Get-VirtualApplianceReconfigStatus, which looks up a status by the ID that
 * Update-VirtualApplianceConfiguration writes. It makes the same
 * GetVirtualApplianceDeploymentStatus service call as Get-VirtualApplianceDeploymentStatus and
 * differs only in naming its parameter Id.
 */
using System;
using System.Management.Automation;
using ixleVan.API.PowerShell.vAPIService;
using VirtualApplianceDeploymentStatus = ixleVan.API.Services.VirtualApplianceService.VirtualApplianceDeploymentStatus;

namespace ixleVan.API.PowerShell.VirtualApplianceConfigShell
{
    [Cmdlet(VerbsCommon.Get, "VirtualApplianceReconfigStatus", SupportsShouldProcess = true)]
    public class GetVirtualApplianceReconfigStatus : Cmdlet
    {
        /// <summary>
        /// The value must convert to a Guid during binding, or the cmdlet fails before
        /// ProcessRecord.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Deployment Id for VA")]
        public Guid Id { get; set; }

        protected override void ProcessRecord()
        {
            try
            {
                // Log entries use the deployment-status cmdlet's label, so traces from both
                // cmdlets look the same.
                PSLogger.Instance.Logger.EnterMethod("GetVirtualApplianceDeploymentStatus::ProcessRecord");
                IVAPIHost s = VAPIHostClientFactory.Create();

                PSLogger.Instance.Logger.WriteDebug("Issuing GetVirtualApplianceDeploymentStatus Call.");

                // Reconfiguration results use the deployment status type and are fetched by the
                // same service call.
                VirtualApplianceDeploymentStatus outval = s.GetVirtualApplianceDeploymentStatus(Id);

                WriteObject(outval, true);
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);

                WriteError(new ErrorRecord(ex, "0", ErrorCategory.InvalidOperation, this));

            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("GetVirtualApplianceDeploymentStatus::ProcessRecord");
            }
        }
    }
}
