/*
 * Fetches the address book entries from the service host and writes each one to the pipeline. It
 * takes no parameters, so each record makes one GetAddressBook call. The proxy is released in
 * finally, and any exception is logged and reported as a non-terminating error.
 */
using System;
using System.Management.Automation;
using Zalvitec.ixleVan.Facade.Enumerations;
using ixleVan.API.PowerShell.vAPIService;

namespace ixleVan.API.PowerShell.ConfigOptionsShell
{
    [Cmdlet("Get", "AddressBook", SupportsShouldProcess = true)]
    public class GetAddressBook : Cmdlet
    {
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetAddressBook::ProcessRecord");
                IVAPIHost proxy = VAPIHostClientFactory.Create();
                PSLogger.Instance.Logger.WriteDebug("Issuing GetAddressBook Call.");
                vAPIService.ConfigOptionsAddressBook[] results = proxy.GetAddressBook();

                // An empty array writes nothing to the pipeline.
                foreach (vAPIService.ConfigOptionsAddressBook p in results)
                {
                    WriteObject(p, true);
                }
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.NotSpecified, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("GetAddressBook::ProcessRecord");
            }
        }
    }
}
