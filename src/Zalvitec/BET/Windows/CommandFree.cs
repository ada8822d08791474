 /*
  * Builds the free.exe command line as " -o <escaped target>" only, with no repository-mode
  * options. It returns the tool's output unless that output is fatal, in which case
  * FreeCommandException carries the raw text.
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
	public class CommandFree : RepositoryCommand
	{

		public CommandFree(bool isRepositoryBlackboxed)
			: base(isRepositoryBlackboxed, "free.exe")
		{
		}

		public override object Parse(string output)
		{
			if (ErrorHandlerBase.IsFatal(output))
			{
				throw new FreeCommandException(output);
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
