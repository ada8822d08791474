/*
 * A HostException whose message is the localized missing-or-invalid-credentials text with the host
 * filled in.
 */
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    public class HostCredentialsMissingException : HostException
    {
        public HostCredentialsMissingException(string host) : base(string.Format(ixleVanCommonStrings.MissingOrInvalidCredentials, host)){}
    }
}
