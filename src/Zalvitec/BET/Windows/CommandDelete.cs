 /*
  * Builds the delete.exe command line for one item identified by UUID and turns fatal text into
  * DeleteCommandException. The text is checked at two points: Respond throws on a fatal challenge
  * before deferring to the base response, and Parse throws on fatal final output.
  */
 using System;
 using System.Text;
 using System.Text.RegularExpressions;
 using Zalvitec.Common;
 using Zalvitec.Common.ErrorHandler;
 using Zalvitec.Common.ErrorHandler.BET;
 using Zalvitec.Common.Exceptions;
 using Zalvitec.Common.Exceptions.Shell;
 using Zalvitec.Common.FileSystem;
 using Zalvitec.Shell.Commands.Unix;

namespace Zalvitec.BET.Windows
{
	public class CommandDelete : RepositoryCommand
	{
		/// <summary>
		/// Appended last in the Guid's default string form.
		/// </summary>
		public Guid UUID { get; set; }

		public CommandDelete(bool isRepositoryBlackboxed)
			: base(isRepositoryBlackboxed, "delete.exe")
		{

		}

		public override string Respond(string challenge)
		{
			if (ErrorHandlerBase.IsFatal(challenge))
			{
				throw new DeleteCommandException(challenge);
			}
			return base.Respond(challenge);
		}

		public override object Parse(string output)
		{
			if (ErrorHandlerBase.IsFatal(output))
			{
				string sshErrorMessage = string.Empty;
				// Lines mentioning ssh_no_fingerprint are dropped and the rest are joined, each
				// with a leading space, so "ssh_no_fingerprint x\nerror y" becomes " error y".
				if (output.Contains("ssh_no_fingerprint"))
				{
					Regex lineBreak = new Regex("\n");
					foreach (string errorLine in lineBreak.Split(output))
					{
						if (!(errorLine.Contains("ssh_no_fingerprint")))
						{
							sshErrorMessage = sshErrorMessage + " " + errorLine;
						}
					}
				}
				else
				{
					sshErrorMessage = output;
				}
				throw new DeleteCommandException(sshErrorMessage);
			}

			return output;
		}

		public override string RetrieveArguments(IShellEscaper escaper)
		{
			StringBuilder sb = new StringBuilder(base.RetrieveArguments(escaper));

			sb.AppendFormat(" -o {0}", escaper.Escape(TargetPath));

			if (!IsRepositoryBlackboxed)
			{
				// Unlike CommandDeleteAll, a missing friendly path here is an error rather than
				// being skipped.
				if (string.IsNullOrEmpty(FriendlyRepoFilePath))
				{
					throw new ArgumentBlankStringException("FriendlyRepoFilePath");
				}

				sb.AppendFormat(" -e {0}", escaper.Escape(FriendlyRepoFilePath));
			}

			sb.AppendFormat(" {0}", UUID);
			
			return sb.ToString();
		}
	}
}
