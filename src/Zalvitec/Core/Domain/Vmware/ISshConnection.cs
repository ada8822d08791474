/*
 * SSH settings for reaching an appliance: address, port, user, password and root password.
 */
namespace Zalvitec.Core.Domain.Vmware
{
    public interface ISshConnection
    {
        string IpAddress { get; set; }

        string SshUser { get; set; }

        string SshPassword { get; set; }

        string SshRootPassword { get; set; }

        int SshPort { get; set; }
    }
}
