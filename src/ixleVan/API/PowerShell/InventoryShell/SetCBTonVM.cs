/*
 * Turns change block tracking on or off for one virtual machine. Each record creates a client,
 * asks ShouldProcess with the VM name as the target, calls SetCBTonVM with the VMEntity and the
 * flag, and disposes the client in finally.
 */
using System;
namespace ixleVan.API.PowerShell.InventoryShell
{
    using System;
    using System.Management.Automation;
    using ixleVan.API.PowerShell.vAPIService;
    using ixleVan;

    [Cmdlet(VerbsCommon.Set, "CBTonVM", SupportsShouldProcess = true)]
    public class SetCBTonVM : Cmdlet
    {
        /// <summary>
        /// Virtual machine to change
        /// </summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Virtual machine for which to enable change block tracking")]
        [ValidateNotNullOrEmpty]
        public VMEntity VM { get; set; }

        /// <summary>
        /// Enable CBT
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 1, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Enable Change Block Tracking")]
        public bool CBT { get; set; }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("SetCBTonVM::ProcessRecord");

                vAPIService.IVAPIHost invManager = VAPIHostClientFactory.Create();

                PSLogger.Instance.Logger.WriteDebug("Issuing SetCBTonVM Call.");

                //enable/disable cbt on the specified VM
                if (ShouldProcess(VM.Name, "Set change block tracking to " + CBT))
                {
                    // Reached only after approval; the prompt text embeds the bool, for example
                    // "Set change block tracking to False" when -CBT is false.
                    invManager.SetCBTonVM(VM, CBT);
                }

            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // Unlike the other cmdlets, failures here carry error id "1" and category
                // InvalidResult; they are still non-terminating.
                WriteError(new ErrorRecord(ex, "1", ErrorCategory.InvalidResult, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("SetCBTonVM::ProcessRecord");
            }
        }
    }
}
