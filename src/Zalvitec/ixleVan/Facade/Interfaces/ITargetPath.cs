/*
 * Describes a target with a host name and credentials held as SecureString. It supplies shell
 * environment variables and builds a command-line parameter string.
 */
using System.Security;
using Zalvitec.Shell;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface ITargetPath
    {
        string HostName { get; set; }
        SecureString UserName { get; set; }
        SecureString Password { get; set; }
        SecureString EncryptionKey { get; set; }
        SecureString HeartBeatRateInSeconds { get; set; }

        ShellEnvironmentVariables GetEnvironmentVariables();
        string BuildCommandParameter();
        /// <summary>
        /// This overload lets the caller choose whether the parameter is built using an IP address.
        /// </summary>
        string BuildCommandParameter(bool useIpAddress);
    }
}
