/*
 * Lists the disks recorded in a save point's manifest. The Id text is parsed as a GUID, the
 * manifest is fetched through the IVAPIHost client, and each file map entry is written to the
 * pipeline as a SavePointDisk that pairs the source file name with the destination file's GUID.
 */
using System;
using System.IO;
using System.Management.Automation;

using ixleVan.API.PowerShell.vAPIService;
using ManifestFile = ixleVan.API.Services.RepositoryService.ManifestFile;

namespace ixleVan.API.PowerShell.RepositoryShell
{
    /// <summary>
    /// This cmdlet should get the disks of a backup save point
    /// </summary>
    /// <example>
    ///   <code>Get-SavepointDisk -Id 51202c9e-09eb-445e-ae29-4882aeef3644</code>
    /// </example>
    [Cmdlet(VerbsCommon.Get, "SavepointDisk", SupportsShouldProcess = true)]
    public class GetSavepointDisk : Cmdlet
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
                PSLogger.Instance.Logger.EnterMethod("GetSavepointDisk::ProcessRecord");
                IVAPIHost mgr = VAPIHostClientFactory.Create();
                PSLogger.Instance.Logger.WriteDebug("Issuing GetSavePointManifest Call.");
                // new Guid throws FormatException for text that is not a GUID, such as "abc". The
                // catch reports it before any manifest is fetched.
                ManifestFile manifest = mgr.GetSavePointManifest(new Guid(Id));
                SavePointDisk item;
                foreach (ixleVan.API.Services.RepositoryService.FileMapEntryLine file in manifest.FileMaps)
                {
                    // A DestinationFileUUID that does not parse throws here. Disks already written
                    // stay in the pipeline, and the remaining entries are skipped.
                    item = new SavePointDisk() { FlatFileName = file.SourceFile, UUID = new Guid(file.DestinationFileUUID) };
                    WriteObject(item, true);
                }
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                WriteError(new ErrorRecord(ex, "1", ErrorCategory.NotSpecified, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("GetSavepointDisk::ProcessRecord");
            }
        }
    }

    /// <summary>
    /// This is the output shape for Get-SavepointDisk: one object per manifest file map entry, with
    /// UUID already parsed from its text form.
    /// </summary>
    public class SavePointDisk
    {
        public string FlatFileName
        {
            get;
            set;
        }
        public Guid UUID
        {
            get;
            set;
        }
    }
}
