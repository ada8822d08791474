/*
 * Sends one request per pipeline record asking the appliance service to drop the given savepoint
 * ids from its catalog, and reports either a false result or any exception as a non-terminating
 * error, so later records still run. The service client comes from VAPIHostClientFactory and is
 * released in the finally block on every path, including the early return when ShouldProcess
 * declines.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;

namespace ixleVan.API.PowerShell.CatalogSupport
{
    /// <summary>
    /// Removes the specified index from the Catalog on the VA
    /// </summary>
    [Cmdlet(VerbsCommon.Remove, "Catalog", SupportsShouldProcess = true)]
    public class DeleteCatalog : Cmdlet
    {
        /// <summary> List of savepoints to remove from the catalog. </summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "List of Savepoint Ids")]
        public Guid[] Savepoints
        {
            get;
            set;
        }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("DeleteCatalog::ProcessRecord");

                // Checked before the client is created, so -WhatIf or a declined -Confirm makes no
                // service call at all.
                if (!ShouldProcess("Catalog", "Remove"))
                {
                    return;
                }

                ixleVan.API.PowerShell.vAPIService.IVAPIHost apiImpl = VAPIHostClientFactory.Create();

                PSLogger.Instance.Logger.WriteDebug("Issuing DeleteCatalog Call.");
                bool success = apiImpl.DeleteCatalog(this.Savepoints);

                // A false return is not an exception, so without this check a failed delete would
                // pass silently.
                if (!success)
                {
                    PSLogger.Instance.Logger.WriteDebug("Cannot delete catalog.");
                    WriteError(new ErrorRecord(new InvalidOperationException("Cannot delete catalog."), "0", ErrorCategory.InvalidOperation, this));
                }

            }
            catch (Exception e)
            {
                PSLogger.Instance.Logger.WriteDebug(e.Message);
                WriteError(new ErrorRecord(e, "0", ErrorCategory.InvalidOperation, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("DeleteCatalog::ProcessRecord");
            }
        }
    }
}
