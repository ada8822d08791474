/*
 * Lets a command receive the path of a shared library to use.
 */
namespace Zalvitec.Vmware.Shell.Interfaces
{
	public interface ISharedLibraryCommand
	{
		void SetSharedLibraryPath(string path);
	}
}
