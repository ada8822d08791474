/*
 * Builds a `mount` command with device, target folder and optional file system type each in single
 * quotes, plus `-r` for read-only. `Parse` treats any output as failure.
 */
using System.Text;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;

namespace Zalvitec.Shell.Commands.Unix.Native
{
	public class ShellCommandMount : ShellCommand
	{
		private readonly string _device;
		private readonly string _targetFolder;

		public string Type { get; set; }
		public bool ReadOnly { get; set; }

		public ShellCommandMount(string device, string targetFolder)
		{
			_device = device;
			_targetFolder = targetFolder;
            ReadOnly = false;
		}

		/// <summary>
		/// Each `'` becomes `'\''`, which closes the quoted string, adds a literal quote and
		/// reopens it. A null value becomes empty, giving `''` on the command line.
		/// </summary>
		private static string EscapeQuoted(string value)
		{
			return value == null ? string.Empty : value.Replace("'", "'\\''");
		}

		public override string Build(IShellEscaper escaper)
		{
            var builder = new StringBuilder(base.Build(escaper));
			builder.Append("mount");
            if (ReadOnly)
                builder.Append(" -r");
            if (!string.IsNullOrEmpty(Type))
				builder.AppendFormat(" -t '{0}'", EscapeQuoted(Type));
			builder.AppendFormat(" '{0}' '{1}'", EscapeQuoted(_device),
			                     EscapeQuoted(_targetFolder));
			return builder.ToString();
		}

		public override object Parse(string output)
		{
			// Any non-empty output, warnings included, is raised as `CommandException` carrying
			// that text. Empty output returns true.
			if (!string.IsNullOrEmpty(output))
			{
				throw new CommandException(output);
			}
			return true;
		}
	}
}
