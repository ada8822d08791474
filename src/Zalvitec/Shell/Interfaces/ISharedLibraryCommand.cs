/*
 * Declares a command that accepts a shared library path.
 */
namespace Zalvitec.Shell.Interfaces
{
	public interface ISharedLibraryCommand
	{
		void SetSharedLibraryPath(string path);
	}
}
