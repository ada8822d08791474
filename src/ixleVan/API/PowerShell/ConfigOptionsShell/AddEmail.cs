/*
 * Sends a person's name and email address to the service host's AddEmail call, guarded by
 * ShouldProcess. The proxy is created before the confirmation check, so it is created and then
 * released in finally even under -WhatIf. Errors are logged and become non-terminating error
 * records.
 */
using System;
using System.Management.Automation;
using Zalvitec.ixleVan.Facade.Enumerations;
using ixleVan.API.PowerShell.vAPIService;


namespace ixleVan.API.PowerShell.ConfigOptionsShell
{
    [Cmdlet("New", "EmailAddress", SupportsShouldProcess = true)]
    public class AddEmailAddress : Cmdlet
    {
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Name of Person")]
        public string Name { get; set; }

        [Parameter(Position = 1, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Email Address")]
        public string Email { get; set; }



        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("NewEmailAddress::ProcessRecord");
                IVAPIHost proxy = VAPIHostClientFactory.Create();
                PSLogger.Instance.Logger.WriteDebug("Issuing NewEmailAddress Call.");

                // ShouldProcess returns false under -WhatIf or when the user declines the prompt,
                // and then nothing is sent; the email string is the target shown to the user.
                if (ShouldProcess(Email, "New-EmailAddress"))
                    proxy.AddEmail(Name, Email);
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.NotSpecified, this)); 
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("NewEmailAddress::ProcessRecord");
            }
        }
    }
}
