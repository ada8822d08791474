/*
 * Lists Windows flavors; All is fixed at 2, the next value in sequence rather than a combination.
 */
namespace Zalvitec.Shell.DependencyManagement
{
	public enum WindowsFlavors
		: int
	{
		Win32,
		Win64,
		All = 2
	}
}
