/*
 * Builds a `mkdir` command for one path with optional mode and parent creation, and turns the
 * "cannot create directory" message into an exception.
 */
using System;
using System.Text;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
	public class ShellCommandMkdir : ShellCommand
	{
		#region ShellCommand Overrides
		public override object Parse(string output)
		{
			// This is the only error check: output containing "cannot create directory" raises
			// `CommandException`, and any other text is returned unchanged.
			if (output.IndexOf("cannot create directory") > -1)
				throw new CommandException(output);

			return output;
		}

		public override string Build(IShellEscaper escaper)
		{
			StringBuilder builder = new StringBuilder(base.Build(escaper));
			builder.Append("mkdir");
			// -1 means no mode. The value is written in decimal digits, so `Mode` 755 becomes
			// `--mode=755`.
			if (Mode != -1) builder.AppendFormat(" --mode={0}", Mode);
			if (_MakeParentDirectories) builder.Append(" -p");
			builder.Append(" ");
			builder.Append(UnixPath.Prepare(Path, escaper));
			return builder.ToString();
		}
		#endregion

		#region Mkdir Properties
		public string Path { get; set; }
		public int Mode { get; set; }

		bool _MakeParentDirectories;
		public bool MakeParentDirectories { get { return _MakeParentDirectories; } set { _MakeParentDirectories = value; } }
		#endregion

		public ShellCommandMkdir(string path)
		{
			Path = path;
			// -1 is the "not set" marker that `Build` tests for.
			Mode = -1;
		}
	}
}
