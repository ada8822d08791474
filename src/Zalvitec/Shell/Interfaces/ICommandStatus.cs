/*
 * Declares hooks for a command being sent and ending, a status-port reset and an enable flag.
 */
namespace Zalvitec.Shell.Interfaces
{
	public interface ICommandStatus
	{
		void OnCommandSent();
		void OnCommandEnded();
		void ResetStatusPort();

		bool StatusEnabled { get; set; }
	}
}
