/*
 * Fixed sample SMTP host and sender address strings for the email settings.
 */
#region Using


#endregion

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Constants
{
    public class SampleText
    {
        public const string SMTP_SERVER = "smtpserver.company.com";
        public const string FROM_EMAIL_ADDRESS = "support@company.com";
    }
}
