/*
 * A HostException raised when a named virtual machine's host cannot be identified; the name leads
 * the message.
 */
namespace Zalvitec.ixleVan.Exceptions.Domain
{
    public class HostForVirtualMachineNotFoundException : HostException
    {
        public HostForVirtualMachineNotFoundException(string virtualMachineName) : base(string.Format("{0}'s host could not be identified", virtualMachineName)) { }
    }
}
