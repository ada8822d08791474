/*
 * Fetches the manifest of one save point, identified by its GUID, through the IVAPIHost client. It
 * writes the manifest to the pipeline as a single object and reports parse or service failures as
 * non-terminating errors.
 */
using System;
using System.Management.Automation;
using System.ServiceModel;
using System.IO;

using ixleVan.API.PowerShell.vAPIService;
using ManifestFile = ixleVan.API.Services.RepositoryService.ManifestFile;

namespace ixleVan.API.PowerShell.RepositoryShell
{
    /// <summary>
    /// This cmdlet should get the manifest file of a backup save point
    /// </summary>
    /// <example>
    ///   <code>Get-SavepointManifest -Id 51202c9e-09eb-445e-ae29-4882aeef3644</code>
    /// </example>
    [Cmdlet(VerbsCommon.Get, "SavepointManifest", SupportsShouldProcess = true)]
    public class GetSavepointManifest : Cmdlet
    {
        /// <summary>The save point ID</summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The savepiont ID")]
        [ValidateNotNullOrEmpty]
        public string Id
        {
            get;
            set;
        }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetSavepointManifest::ProcessRecord");
                IVAPIHost mgr = VAPIHostClientFactory.Create();
                PSLogger.Instance.Logger.WriteDebug("Issuing GetSavepointManifest Call.");
                // The Id must be GUID text such as "51202c9e-09eb-445e-ae29-4882aeef3644". Any
                // other text throws FormatException here and goes to the catch.
                ManifestFile manifest = mgr.GetSavePointManifest(new Guid(Id));
                // The ManifestFile is emitted as one object with its FileMaps inside it.
                // Get-SavepointDisk instead flattens the same manifest into one object per entry.
                WriteObject(manifest);
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                WriteError(new ErrorRecord(ex, "1", ErrorCategory.NotSpecified, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("GetSavepointManifest::ProcessRecord");
            }
        }
    }
}
