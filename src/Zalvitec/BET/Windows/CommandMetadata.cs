 /*
  * Base for metadata.exe commands that differ only in the operation letter they pass for each kind
  * of repository. RetrieveArguments always starts with the target path. RepositoryPath then picks
  * one layout: global when IsGlobal is set, otherwise blackboxed or explicit according to
  * IsRepositoryBlackboxed. Subclasses choose the letters in their constructor call and supply
  * Parse.
  */
 using System.Text;
 using Zalvitec.Common;
 using Zalvitec.Common.Exceptions.Shell;
 using Zalvitec.Common.FileSystem;

namespace Zalvitec.BET.Windows
{
	public abstract class CommandMetadata : RepositoryCommand
	{
		protected const string GlobalRepository_Write = "w";
		protected const string GlobalRepository_Read = "r";
		protected const string GlobalRepository_Delete = "x";

		/// <summary>
		/// Blackboxed repositories have no delete letter, so a subclass must pass one of these two.
		/// </summary>
		protected const string BlackBoxedRepository_Write = "w";
		protected const string BlackBoxedRepository_Read = "r";

		protected const string ExplicitRepository_Write = "w";
		protected const string ExplicitRepository_Read = "r";
		protected const string ExplicitRepository_Delete = "x";

		public string Key { get; set; }

		public string Uuid { get; set; }

		public bool IsGlobal { get; set; }

		public string GlobalFilename { get; set; }

		private readonly string globalRepositoryOperation;
		private readonly string blackBoxedRepositoryOperation;
		private readonly string explicitRepositoryOperation;

		protected CommandMetadata(bool isRepositoryBlackboxed, string globalRepositoryOperation, string blackBoxedRepositoryOperation, string explicitRepositoryOperation)
			: base(isRepositoryBlackboxed, "metadata.exe")
		{
			this.globalRepositoryOperation = globalRepositoryOperation;
			this.blackBoxedRepositoryOperation = blackBoxedRepositoryOperation;
			this.explicitRepositoryOperation = explicitRepositoryOperation;
		}

		public override string RetrieveArguments(IShellEscaper escaper)
		{
			StringBuilder commandBuilder = new StringBuilder(base.RetrieveArguments(escaper));

			commandBuilder.Append(OutputPath(escaper));
			commandBuilder.Append(RepositoryPath(escaper));

			return commandBuilder.ToString();
		}

		private string OutputPath(IShellEscaper escaper)
		{
			return string.Format(" -o {0}", escaper.Escape(TargetPath));
		}

		private string RepositoryPath(IShellEscaper escaper)
		{
			// IsGlobal takes precedence over IsRepositoryBlackboxed.
			if(IsGlobal)
			{
				return GlobalRepositoryPath(escaper);
			}

			return (IsRepositoryBlackboxed) ? BlackBoxedRepositoryPath(escaper) : ExplicitRepositoryPath(escaper);
		}

		private string GlobalRepositoryPath(IShellEscaper escaper)
		{
			// Example: operation "r" with GlobalFilename "a.db" gives " -g -r a.db", with the file
			// name in whatever form the escaper produces.
			return string.Format(" -g -{0} {1}", globalRepositoryOperation, EscapeValue(escaper, GlobalFilename));
		}

		private string BlackBoxedRepositoryPath(IShellEscaper escaper)
		{
			return string.Format(" -u {0} -{1} {2}", EscapeValue(escaper, Uuid), blackBoxedRepositoryOperation, EscapeValue(escaper, Key));
		}

		private string ExplicitRepositoryPath(IShellEscaper escaper)
		{
			// The explicit layout is the UUID, the operation, the friendly path after -e, the
			// friendly name after -n, then the key. Path and name go straight to the escaper, even
			// when empty.
			return string.Format(" -u {0} -{1} -e {2} -n {3} {4}", EscapeValue(escaper, Uuid), explicitRepositoryOperation, escaper.Escape(FriendlyRepoFilePath), escaper.Escape(FriendlyRepoFileName), EscapeValue(escaper, Key));
		}

		/// <summary>
		/// Null or empty values are left unescaped, so string.Format writes nothing for them and
		/// the option is followed only by a space.
		/// </summary>
		private static string EscapeValue(IShellEscaper escaper, string value)
		{
			return string.IsNullOrEmpty(value) ? value : escaper.Escape(value);
		}

	}
}
