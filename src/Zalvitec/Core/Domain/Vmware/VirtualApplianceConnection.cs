/*
 * Holds SSH settings for reaching a virtual appliance. SshPassword falls back to SshRootPassword
 * when no separate password is set or it is empty.
 */
namespace Zalvitec.Core.Domain.Vmware
{
    public class VirtualApplianceConnection : ISshConnection
    {
        private string _sshPassword;

        public string SshUser { get; set; }

        public string SshPassword
        {
            get
            {
                return string.IsNullOrEmpty(this._sshPassword) ? this.SshRootPassword : this._sshPassword;
            }
            set
            {
                this._sshPassword = value;
            }
        }

        public string SshRootPassword { get; set; }

        public int SshPort { get; set; }

        public string IpAddress { get; set; }
    }
}
