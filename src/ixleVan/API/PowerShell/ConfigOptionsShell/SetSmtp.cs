/*
 * Sets the mail server the service host uses: server address, port, sender address and whether
 * notifications are limited to jobs with failed tasks. ProcessRecord fills in a default port and
 * asks ShouldProcess with the server as the target. It then sends all four values in one
 * SetMailServer call. The factory's Dispose runs in finally, and errors are reported as
 * non-terminating.
 */
using System;
using System.Management.Automation;
using Zalvitec.ixleVan.Facade.Enumerations;
using ixleVan.API.PowerShell.vAPIService;

namespace ixleVan.API.PowerShell.ConfigOptionsShell
{
    [Cmdlet("New", "SMTPServer", SupportsShouldProcess = true)]
    public class AddSMTPServer : Cmdlet
    {
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "SMTP server address")]
        public string SMTPServer { get; set; }

        /// <summary>
        /// An omitted value is 0, which is replaced by 25 below; any other value, including a
        /// negative one, is forwarded unchecked.
        /// </summary>
        [Parameter(Position = 1, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Port number for SMTP server")]
        public int Port { get; set; }

        [Parameter(Position = 2, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "From email address")]
        public string FromEmail { get; set; }

        [Parameter(Position = 3, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Only send notifications for jobs with failed tasks")]
        public bool LimitEmailNotifications { get; set; }


        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("NewSMTPServer::ProcessRecord");
                IVAPIHost proxy = VAPIHostClientFactory.Create();
                PSLogger.Instance.Logger.WriteDebug("Issuing NewSMTPServer Call.");

                // Example: with no -Port the value is 0 and becomes 25; -Port 587 is sent as 587.
                if (Port == 0)
                {
                    Port = 25;
                }
                if (ShouldProcess(SMTPServer, "Set mail server"))
                {
                    // LimitEmailNotifications is false when not passed.
                    proxy.SetMailServer(SMTPServer, Port, FromEmail, LimitEmailNotifications);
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
                PSLogger.Instance.Logger.LeaveMethod("NewSMTPServer::ProcessRecord");
            }
        }
    }
}
