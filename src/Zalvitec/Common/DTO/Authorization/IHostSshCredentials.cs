/*
 * Exposes a host string together with its SSH credentials, both read-only.
 */
namespace Zalvitec.Common.DTO.Authorization
{
    public interface IHostSshCredentials
    {
        string Host
        {
            get;
        }

        SshCredentialsDTO SshCredentials
        {
            get;
        }
    }
}
