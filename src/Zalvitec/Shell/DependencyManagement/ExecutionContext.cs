/*
 * Lists execution contexts numbered from zero in declaration order through BinarySet at 19.
 * LocalMachine aliases Local, and va and Remote both alias VirtualAppliance at 3. The entries from
 * VirtualCenterServer onward are fixed at 26 through 32.
 */
namespace Zalvitec.Shell.DependencyManagement
{
	public enum ExecutionContext
		: int
	{
		Local,
		Linux24,
		Linux26_64bit,
		VirtualAppliance,
		Physical,
		RestoreOs,
		Unknown,
		Default,
		Service,
		Client,
		Console,
		Cli,
		VeeamZip,
		Windows2003,
		PhysicalHost,
		PhysicalAppliance,
		DdreClient,
		ProxyVa,
		DiskOnly,
		BinarySet,
		LocalMachine = Local,
		va = VirtualAppliance,
		Remote = VirtualAppliance,
		VirtualCenterServer = 26,
		gui = 27,
		replicate = 28,
		target = 29,
		AdapterContext = 30,
		ESX = 31,
		VMA = 32
	}
}
