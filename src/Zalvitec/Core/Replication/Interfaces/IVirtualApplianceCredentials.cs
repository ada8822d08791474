/*
 * Declares read-only shell login, root password, shell port and IP override settings for a virtual
 * appliance.
 */
namespace Zalvitec.Core.Replication.Interfaces
{
	public interface IVirtualApplianceCredentials
	{
		string ShellUserName { get; }
		string ShellPassword { get; }		
		string RootPassword { get; }
		int ShellPort { get; }
		string IPAddressOverride { get; }
	}
}
