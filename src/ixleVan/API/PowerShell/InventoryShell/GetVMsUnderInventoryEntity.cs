/*
 * Lists the virtual machines under one inventory node, given by its managed object reference id,
 * and writes each VMEntity to the pipeline. BeginProcessing turns on SmartInspect over TCP once
 * per command. ProcessRecord creates the proxy, makes the lookup and releases the factory in
 * finally. Argument errors and all other errors are reported separately, with different categories
 * and targets.
 */
using System;
using System.Management.Automation;
using ixleVan.API.PowerShell.vAPIService;

namespace ixleVan.API.PowerShell.InventoryShell
{
    [Cmdlet("Get", "VirtualMachinesUnderInventoryEntity", SupportsShouldProcess = true)]
    public class GetVirtualMachinesUnderInventoryEntity : Cmdlet
    {
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The managed object reference Id of an inventory entity node such as a esx host, or resource folder.")]
        public string InventoryEntityMoRefId { get; set; }

        protected override void BeginProcessing()
        {
            base.BeginProcessing();
            Gurock.SmartInspect.SiAuto.Si.Enabled = true;
            Gurock.SmartInspect.SiAuto.Si.Connections = "tcp()";
        }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetVirtualMachinesUnderInventoryEntity::ProcessRecord");
                vAPIService.IVAPIHost proxy = VAPIHostClientFactory.Create();
                PSLogger.Instance.Logger.WriteDebug("Issuing GetVirtualMachinesUnderInventoryEntity Call.");

                vAPIService.VMEntity[] result = proxy.GetVirtualMachinesUnderInventoryEntity(InventoryEntityMoRefId);

                // A null result is treated as no machines and writes nothing.
                if (result != null)
                {
                    foreach (VMEntity p in result)
                    {
                        WriteObject(p);
                    }
                }
            }
            catch (System.ArgumentException ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // An ArgumentException is reported as InvalidArgument with the MoRef id itself as
                // the error target; this catch must stay before the general one, because C#
                // rejects a catch whose type an earlier catch already covers.
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.InvalidArgument, InventoryEntityMoRefId));
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // Any other failure is reported with id "1", category NotSpecified and the cmdlet
                // as the target.
                WriteError(new ErrorRecord(ex, "1", ErrorCategory.NotSpecified, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("GetVirtualMachinesUnderInventoryEntity::ProcessRecord");
            }
        }
    }
}
