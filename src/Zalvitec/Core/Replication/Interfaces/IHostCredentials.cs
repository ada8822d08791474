/*
 * Extends API credentials with a host's SSH user, SSH port, SSH password and root password.
 */
namespace Zalvitec.Core.Replication.Interfaces
{
    public interface IHostCredentials : IApiCredentials
    {
        string SshUser { get; set; }
        int SshPort { get; set; }
        string SshPassword { get; set; }
        string SshRootPassword { get; set; }
    }
}
