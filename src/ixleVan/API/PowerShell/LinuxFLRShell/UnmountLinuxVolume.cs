/*
 * Defines the retired Remove-LinuxVolume cmdlet, which requires a FileUUID but only writes a
 * warning directing users to Dismount-LinuxVolume.
 */
using System.Management.Automation;
using ixleVan.API.PowerShell.vAPIService;

namespace ixleVan.API.PowerShell.LinuxFLRShell
{
    [Cmdlet(VerbsCommon.Remove, "LinuxVolume", SupportsShouldProcess = true)]
    public class UnmountLinuxVolume : Cmdlet
    {
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The VAR UUID")]
        public string FileUUID { get; set; }

        protected override void ProcessRecord()
        {
            WriteWarning("Remove-LinuxVolume is now obsolete and will not be processed. Please use the Dismount-LinuxVolume cmdlet.");
        }
    }
}
