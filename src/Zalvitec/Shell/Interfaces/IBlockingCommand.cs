/*
 * Declares a command that exposes a settable Abort flag.
 */
namespace Zalvitec.Shell.Interfaces
{
	public interface IBlockingCommand
	{
	    bool Abort { get; set; }
	}
}
