/*
 * Fetches disk information for a list of virtual machines in one service call and writes each
 * returned VMDisks item to the pipeline. The client comes from VAPIHostClientFactory.Create and is
 * disposed in finally on every path.
 */
using System;
using System.Collections.Generic;

namespace ixleVan.API.PowerShell.InventoryShell
{
    using System;
    using System.Collections.Generic;
    using System.Management.Automation;
    using ixleVan.API.PowerShell.vAPIService;
    using ixleVan;
    using VMDisks = ixleVan.API.Services.Common.VMDisks;

    [Cmdlet(VerbsCommon.Get, "VmDisk", SupportsShouldProcess = true)]
    public class GetVmDisksForVmList : Cmdlet
    {
        /// <summary>
        /// List of VMs to retrieve disks info for
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "List of virtual machines for which to get disk information")]
        public VMEntity[] VMList { get; set; }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetVmDisksForVmList::ProcessRecord");

                vAPIService.IVAPIHost invManager = VAPIHostClientFactory.Create();

                PSLogger.Instance.Logger.WriteDebug("Issuing GetVmDisksForVmList Call.");

                // The whole VMList array goes out in a single request rather than one call per VM.
                VMDisks[] vmdisks = invManager.GetVMDisksForVMList(VMList);
                foreach (VMDisks vmdisk in vmdisks)
                {
                    // Items are written in the order the service returns them; an empty array
                    // writes nothing.
                    WriteObject(vmdisk, true);
                }
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // A failure in the batch call means no disk items at all are written for this
                // record.
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.InvalidOperation, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("GetVmDisksForVmList::ProcessRecord");
            }
        }
    }
}
