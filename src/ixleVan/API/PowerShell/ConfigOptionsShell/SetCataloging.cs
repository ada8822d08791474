/*
 * Turns global cataloging on or off on the service host with one SetCataloging call guarded by
 * ShouldProcess. The proxy is created before the confirmation check and released in finally
 * whether or not the call is made.
 */
using System;
using System.Management.Automation;
using Zalvitec.ixleVan.Facade.Enumerations;
using ixleVan.API.PowerShell.vAPIService;

namespace ixleVan.API.PowerShell.ConfigOptionsShell
{
    [Cmdlet("Set", "Cataloging", SupportsShouldProcess = true)]
    public class SetCatalog : Cmdlet
    {
        /// <summary>
        /// Mandatory even though it is a bool, so the caller must give $true or $false explicitly.
        /// </summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true,
         HelpMessage = "Enable/Disable global cataloging")]
        public bool Catalog { get; set; }
     
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("SetCataloging::ProcessRecord");
                IVAPIHost proxy = VAPIHostClientFactory.Create();
                PSLogger.Instance.Logger.WriteDebug("Issuing SetCataloging Call.");
                // The action text includes the requested value, so a -WhatIf message reads "Set to
                // False" or "Set to True" and shows which way the setting would go.
                if (ShouldProcess("Global cataloging", "Set to " + Catalog))
                    proxy.SetCataloging(Catalog);
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.NotSpecified, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("SetCataloging::ProcessRecord");
            }
        }
    }
}
