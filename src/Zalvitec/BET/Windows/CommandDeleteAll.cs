 /*
  * Builds the deleteall.exe command line and passes its output back unchanged unless it is fatal,
  * in which case DeleteAllCommandException carries the raw output.
  */
 using System.Text;
 using Zalvitec.Common;
 using Zalvitec.Common.ErrorHandler;
 using Zalvitec.Common.ErrorHandler.BET;
 using Zalvitec.Common.Exceptions.Shell;
 using Zalvitec.Common.FileSystem;
 using Zalvitec.Shell.Commands.Unix;

namespace Zalvitec.BET.Windows
{
	public class CommandDeleteAll : RepositoryCommand
	{
		public CommandDeleteAll(bool isRepositoryBlackboxed)
			: base(isRepositoryBlackboxed, "deleteall.exe")
		{
		}

		public override object Parse(string output)
		{
			if (ErrorHandlerBase.IsFatal(output))
			{
				throw new DeleteAllCommandException(output);
			}
			return output;
		}

		public override string RetrieveArguments(IShellEscaper escaper)
		{
			StringBuilder sb = new StringBuilder(base.RetrieveArguments(escaper));
			sb.AppendFormat(" -o {0}", escaper.Escape(TargetPath));

			// The -e option is added only when the repository is not blackboxed and a friendly
			// path is set; otherwise it is left out and no error is raised.
			if ((!IsRepositoryBlackboxed) && (!string.IsNullOrEmpty(FriendlyRepoFilePath)))
			{
				sb.AppendFormat(" -e {0}", escaper.Escape(FriendlyRepoFilePath));
			}

			return sb.ToString();
		}
	}
}
