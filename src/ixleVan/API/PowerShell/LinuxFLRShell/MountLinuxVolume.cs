/*
 * Defines the retired Set-LinuxVolume cmdlet. It still declares four mandatory parameters, so
 * PowerShell must bind them before ProcessRecord runs, yet ProcessRecord only writes a warning
 * pointing to Mount-LinuxVolume and uses none of the supplied values, including the repository
 * password.
 */
using System.Management.Automation;
using ixleVan.API.PowerShell.vAPIService;
using FileMapEntryLine = ixleVan.API.Services.RepositoryService.FileMapEntryLine;

namespace ixleVan.API.PowerShell.LinuxFLRShell
{
    [Cmdlet(VerbsCommon.Set, "LinuxVolume", SupportsShouldProcess = true)]
    public class MountLinuxVolume : Cmdlet
    {
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The VAR UUID")]
        public string FileUUID { get; set; }

        [ValidateNotNullOrEmpty]
        [Parameter(Position = 1, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The savepoint manifest file map")]
        public FileMapEntryLine ManifestFileMap { get; set; }

        [ValidateNotNullOrEmpty]
        [Parameter(Position = 2, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The repository containing the VAR")]
        public Repository Repository { get; set; }

        [ValidateNotNullOrEmpty]
        [Parameter(Position = 3, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The password to the repository")]
        public string RepositoryPassword { get; set; }


        /// <summary>
        /// No host client is created and no error is raised, so a script calling this cmdlet
        /// continues after the warning.
        /// </summary>
        protected override void ProcessRecord()
        {
            WriteWarning("Set-LinuxVolume is now obsolete and will not be processed. Please use the Mount-LinuxVolume cmdlet.");
        }
    }
}
