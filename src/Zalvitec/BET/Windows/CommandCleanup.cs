 /*
  * Builds the cleanup.exe command line and checks its output. RetrieveArguments adds the target, a
  * flag chosen by CleanupMode and, for a repository that is not blackboxed, the friendly
  * repository path. Parse returns the output after CleanupSshWarnings, or throws if the unfiltered
  * output is fatal.
  */
 using System.ComponentModel;
 using System.Text;
 using Zalvitec.Common;
 using Zalvitec.Common.ErrorHandler;
 using Zalvitec.Common.ErrorHandler.BET;
 using Zalvitec.Common.Exceptions;
 using Zalvitec.Common.Exceptions.Shell;
 using Zalvitec.Common.FileSystem;
 using Zalvitec.Shell.Commands.Unix;

namespace Zalvitec.BET.Windows
{
	public class CommandCleanup : RepositoryCommand
	{
		public enum CleanupModes
		{
			DedupedCommit = 0,
			NonDedupedCommit = 1,
			PurgeAll = 2
		}

		/// <summary>
		/// The attribute does not set the property, so a new instance starts at DedupedCommit (0)
		/// until CleanupMode is assigned.
		/// </summary>
		[DefaultValue(CleanupModes.PurgeAll)]
		public CleanupModes CleanupMode { get; set; }

		public CommandCleanup(bool isRepositoryBlackboxed)
			: base(isRepositoryBlackboxed, "cleanup.exe")
		{
		}

		public override object Parse(string output)
		{
			string filteredOutput = CleanupSshWarnings(output);

			if (ErrorHandlerBase.IsFatal(output))
			{
				throw new CleanupCommandException(filteredOutput);
			}

			return filteredOutput;
		}

		public override string RetrieveArguments(IShellEscaper escaper)
		{
			StringBuilder sb = new StringBuilder(base.RetrieveArguments(escaper));

			sb.AppendFormat(" -o {0}", escaper.Escape(TargetPath));

			switch (CleanupMode)
			{
				case CleanupModes.NonDedupedCommit:
					sb.Append(" -y");
					break;

				case CleanupModes.DedupedCommit:
					break;

				// PurgeAll and any value outside the enum both produce -p.
				default:
					sb.Append(" -p");
					break;
			}

			if (!IsRepositoryBlackboxed)
			{
				// A repository that is not blackboxed requires the friendly path; the exception is
				// thrown while the arguments are being built.
				if (string.IsNullOrEmpty(FriendlyRepoFilePath))
				{
					throw new ArgumentBlankStringException("FriendlyRepoFilePath");
				}

				sb.AppendFormat(" -e {0}", escaper.Escape(FriendlyRepoFilePath));
			}

			return sb.ToString();
		}
	}
}
