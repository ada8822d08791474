/*
 * Implements Get-VirtualApplianceDeploymentStatus, a single lookup: the Guid given as DeploymentId
 * is sent to the host service, and the returned status object is written to the pipeline. It is
 * the one-shot form of the polling that Install-VirtualAppliance does with -VADeployStatus.
 */
using System;
using System.Management.Automation;
using ixleVan.API.PowerShell.vAPIService;
using VirtualApplianceDeploymentStatus = ixleVan.API.Services.VirtualApplianceService.VirtualApplianceDeploymentStatus;

namespace ixleVan.API.PowerShell.VirtualApplianceConfigShell
{
    [Cmdlet(VerbsCommon.Get, "VirtualApplianceDeploymentStatus", SupportsShouldProcess = true)]
    public class GetVirtualApplianceDeploymentStatus : Cmdlet
    {
        /// <summary>
        /// The value must convert to a Guid during binding; otherwise PowerShell reports a binding
        /// error before ProcessRecord runs.
        /// </summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Deployment Id for VA")]
        [ValidateNotNullOrEmpty]
        public Guid DeploymentId { get; set; }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetVirtualApplianceDeploymentStatus::ProcessRecord");
                IVAPIHost s = VAPIHostClientFactory.Create();

                PSLogger.Instance.Logger.WriteDebug("Issuing GetVirtualApplianceDeploymentStatus Call.");

                // The status is written as returned, with no check of its Status field. An "error"
                // status is therefore output as a normal object rather than as an error record.
                VirtualApplianceDeploymentStatus outval = s.GetVirtualApplianceDeploymentStatus(DeploymentId);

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
