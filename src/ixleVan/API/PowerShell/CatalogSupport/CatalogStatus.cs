/*
 * Asks the service host for a flag per savepoint id and writes the answers to the pipeline. Proxy
 * creation, logging and the factory Dispose in finally follow the same per-record pattern as the
 * other cmdlets here, and any exception becomes a non-terminating error record.
 */
using System;
using System.Management.Automation;
using System.Windows;
using System.Collections.Generic;

namespace ixleVan.API.PowerShell.CatalogSupport
{
    [Cmdlet("Get", "CatalogStatus", SupportsShouldProcess = true)]
    public class GetCatalogStatus : Cmdlet
    {
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "List of Savepoint Ids")]
        public Guid[] Savepoints { get; set; }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetcatalogStatus::ProcessRecord");
                vAPIService.IVAPIHost proxy = VAPIHostClientFactory.Create();
                PSLogger.Instance.Logger.WriteDebug("Issuing GetcatalogStatus Call.");
                // The result maps each savepoint Guid to a bool, so a Guid appears at most once in
                // the output however the request was built.
                Dictionary<Guid, bool> results = proxy.GetCatalogStatus(Savepoints);

                foreach (KeyValuePair<Guid, bool> p in results)
                {
                    // Each entry goes out as a KeyValuePair, so callers read .Key for the Guid and
                    // .Value for the flag.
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
                PSLogger.Instance.Logger.LeaveMethod("GetcatalogStatus::ProcessRecord");
            }
        }

    }
}
