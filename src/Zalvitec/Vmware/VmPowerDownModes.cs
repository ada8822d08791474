/*
 * Ways to power a VM down, numbered zero to two.
 */
namespace Zalvitec.Vmware
{
	public enum VmPowerDownModes
	{
		Soft = 0,
		Hard = 1,
		TrySoft = 2,
	}
}
