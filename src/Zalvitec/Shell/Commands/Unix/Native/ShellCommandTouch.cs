/*
 * Builds a touch command for one file, with -c to avoid creating it and -a or -m to limit which
 * timestamp changes. Parse returns the raw output.
 */
using System;
using System.Text;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
	internal class ShellCommandTouch : ShellCommand
	{
		public ShellCommandTouch(String file)
		{
			this.File = file;
			this.Target = Targets.ModificationTime | Targets.AccessTime;
		}

		#region Properties

		public String File
		{
			get { return this.file; }
			set { this.file = EnsureNotNullOrEmpty(value, "File"); }
		}

		public Boolean NoCreate { get; set; }

		public Targets Target { get; set; }

		#endregion

		#region ShellCommand Overrides

		public override string Build(IShellEscaper escaper)
		{
			StringBuilder sb = new StringBuilder(base.Build(escaper));
			sb.Append("touch");
			sb.AppendFormat(" {0}", UnixPath.Prepare(this.File, escaper));

			if (this.NoCreate)
				sb.Append(" -c");

			// Only an exact single flag adds a switch. The default ModificationTime | AccessTime
			// (value 3) matches neither check, so touch updates both times.
			if (this.Target == Targets.AccessTime)
				sb.Append(" -a");

			if (this.Target == Targets.ModificationTime)
				sb.Append(" -m");

			return sb.ToString();
		}

		public override object Parse(string output)
		{
			return output;
		}

		#endregion

		#region Internal Storage

		private String file;

		#endregion
		#region Support Classes

		[Flags]
		public enum Targets
		{
			ModificationTime = 1,
			AccessTime = 2
		}

		#endregion
	}
}
