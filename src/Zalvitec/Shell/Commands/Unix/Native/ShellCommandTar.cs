/*
 * Base for `tar` commands. It builds "tar -f" with either the archive path or "-", plus `-O` when
 * output goes to standard output, and subclasses append the mode and members.
 */
using System;
using System.Text;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    [Serializable]
	public abstract class ShellCommandTar : ShellCommand
	{
		string _TarPath;
		/// <summary>
		/// Null becomes empty, which `Build` treats as "no archive path".
		/// </summary>
		public string TarPath { get { return _TarPath; } set { _TarPath = (value == null ? string.Empty : value); } }

		protected ShellCommandTar () : this(string.Empty) { }

		protected ShellCommandTar(string tarPath)
		{
			TarPath = tarPath;
		}

		public override string Build(IShellEscaper escaper)
		{
			StringBuilder builder = new StringBuilder(base.Build(escaper));
            builder.Append("tar -f");
            // "-" makes `tar` read the archive from standard input. It is chosen when `StdIn` is
            // set or the path is blank or whitespace.
            if (StdIn || _TarPath == null || _TarPath.Trim().Length == 0)
                builder.Append(" -");
            else
                builder.AppendFormat(" {0}", UnixPath.Prepare(_TarPath, escaper));
            // `-O` writes extracted file contents to standard output instead of to disk.
            if (StdOut)
                builder.Append(" -O");
			return builder.ToString();
		}
	}
}
