 using System;
 using System.Text;
 using System.Text.RegularExpressions;
 using Zalvitec.BET.ReturnTypes;
 using Zalvitec.Common;
 using Zalvitec.Common.ErrorHandler;
 using Zalvitec.Common.ErrorHandler.BET;
 using Zalvitec.Common.FileSystem;

namespace Zalvitec.BET.Windows
{
	/// <summary>
	/// Verifies a save point file and its chain of ancestors in the repository; a missing ancestor is reported by its UUID.
	/// </summary>
	public class CommandVerify : RepositoryCommand
	{
		private static readonly Regex UuidPattern = new Regex(@"[0-9a-fA-F]{8}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{12}");

		public CommandVerify(string targetPath, Guid uuid)
			: base(true, "verify.exe")
		{
			TargetPath = targetPath;
			Uuid = uuid;
		}

		public CommandVerify(string targetPath, string friendlyPath, Guid uuid)
			: base(false, "verify.exe")
		{
			TargetPath = targetPath;
			FriendlyRepoFilePath = friendlyPath;
			Uuid = uuid;
		}

		public Guid Uuid { get; private set; }

		public override object Parse(string output)
		{
			if (!ErrorHandlerBase.IsFatal(output))
			{
				return new VerifyCommandResult(true);
			}

			Match missing = UuidPattern.Match(output.Replace(Uuid.ToString(), string.Empty));
			if (missing.Success)
			{
				return new VerifyCommandResult(false, new Guid(missing.Value));
			}

			return new VerifyCommandResult(false, BackEndToolsErrorHandler.Get().TranslateToError(output));
		}

		public override string RetrieveArguments(IShellEscaper escaper)
		{
			StringBuilder sb = new StringBuilder(base.RetrieveArguments(escaper));
			sb.AppendFormat(" -o {0} -u {1}", escaper.Escape(TargetPath), Uuid);
			if (!IsRepositoryBlackboxed)
			{
				sb.AppendFormat(" -e {0}", escaper.Escape(FriendlyRepoFilePath));
			}
			return sb.ToString();
		}
	}
}
