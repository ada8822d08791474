 /*
  * Builds the ddbquery.exe command line as " -o <escaped target> -S". Parse returns the tool's
  * output unchanged unless it is fatal, in which case it throws DdbQueryCommandException with the
  * raw output.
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
	public class CommandDdbQuery : RepositoryCommand
	{
		public CommandDdbQuery(bool isRepositoryBlackboxed)
			: base(isRepositoryBlackboxed, "ddbquery.exe")
		{
		}

		public override object Parse(string output)
		{
			if (ErrorHandlerBase.IsFatal(output))
			{
				throw new DdbQueryCommandException(output);
			}

			return output;
		}

		public override string RetrieveArguments(IShellEscaper escaper)
		{
			StringBuilder sb = new StringBuilder(base.RetrieveArguments(escaper));

			sb.AppendFormat(" -o {0}", escaper.Escape(TargetPath));

			// The -S flag is always appended, whatever the repository mode.
			sb.AppendFormat(" -S");
			
			return sb.ToString();
		}
	}
}
