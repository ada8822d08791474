/*
 * Internal hooks run when a command is sent and ends, with switchable status.
 */
namespace Zalvitec.Vmware.Shell.Interfaces
{
	internal interface ICommandStatus
	{
		void OnCommandSent();
		void OnCommandEnded();

		void ResetStatusPort();

		bool StatusEnabled { get; set; }
	}
}
