/*
 * Declares a command that carries a settable input string.
 */
namespace Zalvitec.Shell.Interfaces
{
	public interface IInputableCommand
	{
		string InputString { get; set; }
	}
}
