namespace Zalvitec.Shell.Arguments
{
	public enum CommandStatusType
	{
		Progress,
		Version,
		Message
	}
}
