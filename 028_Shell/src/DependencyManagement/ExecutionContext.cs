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
		RestoreOs
	}
}
