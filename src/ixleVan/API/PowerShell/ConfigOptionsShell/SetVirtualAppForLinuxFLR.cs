/*
 * Keeps an older cmdlet name available but does no work: ProcessRecord only writes a warning
 * pointing to Add-VirtualAppforLinuxFLRVA. No proxy is created, and the host name and password are
 * never sent anywhere.
 */
using System.Management.Automation;
using Zalvitec.ixleVan.Facade.Enumerations;
using ixleVan.API.PowerShell.vAPIService;

namespace ixleVan.API.PowerShell.ConfigOptionsShell
{
    [Cmdlet("Add", "VirtualAppforLinuxFLR", SupportsShouldProcess = true)]
    public class SetVirtualAppforLinuxFLR : Cmdlet
    {
        /// <summary>
        /// Still mandatory, so PowerShell demands both values before the warning can be shown.
        /// </summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Host FQDN or IP Address")]
        public string HostNameOrIP { get; set; }
        [Parameter(Position = 1, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Password")]
        public string Password { get; set; }

        protected override void ProcessRecord()
        {
            WriteWarning("Add-VirtualAppforLinuxFLR is now obsolete and will not be processed. Please use the Add-VirtualAppforLinuxFLRVA cmdlet.");
        }
    }
}
