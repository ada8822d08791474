/*
 * Runs a catalog text search on the service host through a proxy and writes each match to the
 * pipeline. For every input record, ProcessRecord creates the proxy from VAPIHostClientFactory and
 * passes the search text and the optional repository and VM filters straight through. It then
 * calls the factory's Dispose in the finally block, whether the call succeeded or failed. Failures
 * are logged and reported as non-terminating errors, so later pipeline records are still
 * processed.
 */
using System;
using System.Management.Automation;
using System.Windows;
using ixleVan.API.PowerShell.vAPIService;
using CatalogSearch = ixleVan.API.Services.CatalogService.CatalogSearch;

namespace ixleVan.API.PowerShell.CatalogSupport
{
    [Cmdlet("Get", "CatalogSearchData", SupportsShouldProcess = true)]
    public class GetCatalogSearch : Cmdlet
    {
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "text to Search in catalog")]
        public string SearchText { get; set; }

        [Parameter(Position = 1, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Filter by Repositories. If not specified, all repositories will be searched.")]
        public Repository[] RepositoryList { get; set; }

        [Parameter(Position = 2, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Filter by VMs. If not specified, all VMs will be searched.")]
        public VMEntity[] VMList { get; set; }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetCatalogSearch::ProcessRecord");
                vAPIService.IVAPIHost proxy = VAPIHostClientFactory.Create();
                PSLogger.Instance.Logger.WriteDebug("Issuing GetCatalogSearch Call.");
                // RepositoryList and VMList stay null when not bound and are forwarded unchanged,
                // so searching everything is left to the service call.
                ixleVan.API.Services.CatalogService.CatalogSearch[] results = proxy.CatalogSearch(SearchText, RepositoryList, VMList);

                foreach (CatalogSearch p in results)
                {
                    // Passing true makes WriteObject enumerate p if it is a collection, so nothing
                    // arrives wrapped in an array.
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
                PSLogger.Instance.Logger.LeaveMethod("GetCatalogSearch::ProcessRecord");
            }
        }

    }
}
