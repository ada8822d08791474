/*
 * Kinds of VMFS file; RegularFile, at zero, is the default value.
 */
namespace Zalvitec.Vmware
{
	public enum VmfsFileTypes
	{
		RegularFile = 0,
		SwapFile = 1,
		DiskFile = 2,
		RedoLogFile = 3,
	}
}
