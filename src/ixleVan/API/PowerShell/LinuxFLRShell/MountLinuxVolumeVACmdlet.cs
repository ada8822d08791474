using System.Management.Automation;
using PSAPI = ixleVan.API.PowerShell.vAPIService;


namespace ixleVan.API.PowerShell.LinuxFLRShell
{
    /// <summary>
    /// Mounts a linux volume using a manifest file and a repository containing save points 
    /// </summary>
    [Cmdlet(VerbsData.Mount, "LinuxVolume", SupportsShouldProcess = true)]
    public class MountLinuxVolumeVA : Cmdlet
    {

        /// <summary>
        /// The savepoint manifest file maps to use for the file restore. 
        /// </summary>
        [Parameter(Position = 1, Mandatory = true, ValueFromPipelineByPropertyName = true,
            HelpMessage = "The savepoint manifest file map")]
        [ValidateNotNullOrEmpty]
        public ixleVan.API.Services.RepositoryService.FileMapEntryLine[] ManifestFileMaps { get; set; }

        /// <summary>
        /// The repository instance that contains the VAR which we are interested in.
        /// </summary>
        [Parameter(Position = 2, Mandatory = true, ValueFromPipelineByPropertyName = true,
            HelpMessage = "The repository containing the VAR")]
        [ValidateNotNullOrEmpty]
        public PSAPI.Repository Repository { get; set; }

        /// <summary>
        /// (Optional) The password of the repository, if needed.
        /// </summary>
        [Parameter(Position = 3, Mandatory = true, ValueFromPipelineByPropertyName = true,
            HelpMessage = "The password to the repository")]
        [ValidateNotNullOrEmpty]
        public string RepositoryPassword { get; set; }

        /// <summary>
        /// Attempts to mount the volume as defined by the save point manifest file of the save point.
        /// </summary>
        protected override void ProcessRecord()
        {
            // break the given file maps into two arrays: RelativeFilePath, and DestinationFileUuid
            string[] relativeFilePaths = new string[ManifestFileMaps.Length];
            string[] destinationFileUUIDs = new string[ManifestFileMaps.Length];

            for (int i = 0; i < ManifestFileMaps.Length; i++)
            {
                relativeFilePaths[i] = ManifestFileMaps[i].RelativeFilePath;
                destinationFileUUIDs[i] = ManifestFileMaps[i].DestinationFileUUID;
            }

            // Implementation is tightly coupled to what is happening on the VA.
            if (Repository.RepositoryType.ToString() == "CIFS")
            {
                try
                {
                    PSLogger.Instance.Logger.EnterMethod("MountLinuxVolume::ProcessRecord");

                    PSAPI.IVAPIHost apiImpl = VAPIHostClientFactory.Create();

                    if (!ShouldProcess(Repository.Name, "Mount Linux volume"))
                        return;
                    apiImpl.Mount(destinationFileUUIDs, relativeFilePaths, Repository, RepositoryPassword);
                    WriteObject(apiImpl.GetVirtualApplianceSharePath());
                }
                catch (System.Exception e)
                {
                    PSLogger.Instance.Logger.WriteDebug(e.Message);
                    WriteError(new ErrorRecord(e, "1", ErrorCategory.InvalidResult, this));
                }
                finally
                {
                    VAPIHostClientFactory.Dispose();
                    PSLogger.Instance.Logger.LeaveMethod("MountLinuxVolume::ProcessRecord");
                }
            }
            else
            {
                string msg = "CIFS is the only supported repository type for this operation.";
                PSLogger.Instance.Logger.WriteError(msg);
                WriteError(new ErrorRecord(new System.Exception(msg),
                    "1", ErrorCategory.InvalidType, this));
            }
        }
    }

    /// <summary>
    /// Dismounts the currently mounted volume.
    /// </summary>
    [Cmdlet(VerbsData.Dismount, "LinuxVolume", SupportsShouldProcess = true)]
    public class UnmountLinuxVolumeVA : Cmdlet
    {
        /// <summary>
        /// Dismounts all mounted volumes
        /// </summary>
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("UnmountLinuxVolume::ProcessRecord");

                PSAPI.IVAPIHost apiImpl = VAPIHostClientFactory.Create();
  
                if (ShouldProcess("all Linux volume mounts", "Dismount"))
                {
                    apiImpl.UnmountAll();
                    WriteObject("Volume unmounted.");
                }
            }
            catch (System.Exception e)
            {
                PSLogger.Instance.Logger.WriteDebug(e.Message);
                WriteError(new ErrorRecord(e, "1", ErrorCategory.InvalidResult, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("UnmountLinuxVolume::ProcessRecord");
            }
        }    
    }
}
