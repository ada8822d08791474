 using System.Text;
 using Zalvitec.Common;
 using Zalvitec.Common.ErrorHandler;
 using Zalvitec.Common.Exceptions.Shell;
 using Zalvitec.Common.FileSystem;

namespace Zalvitec.BET.Windows
{
	/// <summary>
	/// Checks that the repository (or a folder in it) can be reached and written: the tool touches the target.
	/// </summary>
	public class CommandTouch : RepositoryCommand
	{
		public CommandTouch(bool isRepositoryBlackboxed)
			: base(isRepositoryBlackboxed, "touch.exe")
		{
		}

		public override object Parse(string output)
		{
			if (ErrorHandlerBase.IsFatal(output))
			{
				throw new TouchCommandException(output);
			}

			return output;
		}

		public override string RetrieveArguments(IShellEscaper escaper)
		{
			StringBuilder sb = new StringBuilder(base.RetrieveArguments(escaper));
			sb.AppendFormat(" -o {0}", escaper.Escape(TargetPath));
			return sb.ToString();
		}
	}
}
