/*
 * Lists command status kinds numbered from zero; PROGRESS aliases Progress and Error is fixed at
 * 10.
 */
namespace Zalvitec.Shell.Arguments
{
	public enum CommandStatusType
	{
		Progress,
		Version,
		Message,
		CommandStatus,
		Current,
		Total,
		Informational,
		Output,
		Status,
		VixStdOut,
		PROGRESS = Progress,
		Error = 10
	}
}
