/*
 * Builds a `sort` command, mapping each boolean to its short option in a fixed order, and names
 * the file unless input comes from standard input.
 */
using System.Text;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
	class ShellCommandSort : ShellCommand
	{
		public bool IgnoreLeadingBlanks { get; set; }
		public bool DictionaryOrder { get; set; }
		public bool IgnoreCase { get; set; }
		public bool GeneralNumericSort { get; set; }
		public bool IgnoreNonprinting { get; set; }
		public bool MonthSort { get; set; }
		public bool NumericSort { get; set; }
		public bool Reverse { get; set; }
		public bool Check { get; set; }
		public bool Merge { get; set; }
		public bool Stable { get; set; }
		public bool Unique { get; set; }
		public bool ZeroTerminated { get; set; }

		public string File { get; set; }

		public ShellCommandSort(string file)
		{
			File = file;
		}

		public override string Build(IShellEscaper escaper)
		{
			StringBuilder builder = new StringBuilder(base.Build(escaper));
			builder.Append("sort");
			if (IgnoreLeadingBlanks) builder.Append(" -b");
			if (DictionaryOrder) builder.Append(" -d");
			if (IgnoreCase) builder.Append(" -f");
			if (GeneralNumericSort) builder.Append(" -g");
			if (IgnoreNonprinting) builder.Append(" -i");
			if (MonthSort) builder.Append(" -M");
			if (NumericSort) builder.Append(" -n");
			if (Reverse) builder.Append(" -r");
			if (Check) builder.Append(" -c");
			if (Merge) builder.Append(" -m");
			if (Stable) builder.Append(" -s");
			if (Unique) builder.Append(" -u");
			if (ZeroTerminated) builder.Append(" -z");

			// When `StdIn` is set, as `ShellCommandSsh` does for the command it wraps, the file is
			// left out and `sort` reads standard input. An empty `File` is also left out.
			if (!StdIn && !string.IsNullOrEmpty(File))
				builder.AppendFormat(" {0}", UnixPath.Prepare(File, escaper));

			return builder.ToString();
		}
	}
}
