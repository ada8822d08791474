using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Common.FileSystem.Windows
{
	/// <summary>
	/// Escapes text for the shell the tools run under on Windows (Cygwin's bash): as for UNIX, and the drive
	/// separator too.
	/// </summary>
	public class WindowsShellCommandEscaper : UnixShellCommandEscaper
	{
		public override string Escape(string shellCommandText)
		{
			return base.Escape(shellCommandText).Replace(":", "\\:");
		}
	}
}
