 using System;
 using System.Collections.Generic;
 using Zalvitec.BET.Windows;
 using Zalvitec.Common;
 using Zalvitec.Common.FileSystem;
 using Zalvitec.Common.Utilities;
 using Zalvitec.Shell;
 using Zalvitec.Shell.Commands.Unix;

namespace Zalvitec.BET.Windows
{
	public abstract class RepositoryCommand : CommandCustomTool
	{
		///<summary>
		/// The target file or folder that this repository command should act upon.
		///</summary>
		public string TargetPath
		{
			get { return _targetPath; }
			set { _targetPath = System.Uri.UnescapeDataString(value); }
		}

		///<summary>
		/// Should this repository command consider the repository blackboxed?  True if it should and false if it should not.
		///</summary>
		public bool IsRepositoryBlackboxed { get; set; }

		public string FriendlyRepoFilePath { get; set; }

		public string FriendlyRepoFileName { get; set; }

		private string _targetPath;

		protected RepositoryCommand(string relativePath) : base(false, relativePath) { }
		protected RepositoryCommand(bool isRepositoryBlackboxed, string relativePath) : base(false, relativePath)
		{
			IsRepositoryBlackboxed = isRepositoryBlackboxed;
		}
		protected RepositoryCommand(bool statusEnabled, bool isRepositoryBlackboxed, string relativePath)
			: base(statusEnabled, relativePath)
		{
			IsRepositoryBlackboxed = isRepositoryBlackboxed;
		}

        public virtual void UpdateRepositoryCredentials(ShellEnvironmentVariables envVars, string path)
        {
            var data = EnvironmentVariables["DATA"];

            EnvironmentVariables.Clear();

            EnvironmentVariables.Add("DATA", data);
            EnvironmentVariables.AddRange(envVars);

            TargetPath = path;
        }
	    public override string RetrieveArguments(IShellEscaper escaper)
		{
			return String.Empty;
		}
	}
}
