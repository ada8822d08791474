/*
 * VM power states; Unknown is zero, so it is the default value.
 */
namespace Zalvitec.Vmware
{
	public enum VmStates
	{
		Unknown = 0,
		On = 1,
		Off = 2,
		Suspended = 3,
		Stuck = 4,
	}
}
