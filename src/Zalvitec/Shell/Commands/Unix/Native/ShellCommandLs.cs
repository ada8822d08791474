/*
 * Builds an `ls` command line that prints one entry per line with inode, long format, quoted names
 * and full timestamps, then turns that output into `UnixDirectoryEntry` objects. `Build` picks
 * flags from the visibility, target, dereference and recursion properties and prefixes relative
 * paths with `$PWD/` so every printed name is a full path. `Parse` matches each output line with
 * the `Parser` regex and splits that path into parent directory and file name. `Parse` relies on
 * the line shape produced by `-li1Q --full-time`, which `DoNotUse_li1Q` turns off.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
	public class ShellCommandLs : ShellCommand
	{
		public enum VisibilityModes
		{
			Standard,
			AlmostAll,
			All,
		}

		public enum ListingTargets
		{
			Contents,
			Entry,
		}

		#region ShellCommand Overrides
		/// <summary>
		/// A line must hold the inode, a type character, nine permission characters, link count,
		/// owner, group, size, and a time. The time is either the `--full-time` form "YYYY-MM-DD
		/// hh:mm:ss" followed by nine fraction digits and a zone, which are matched but left out of
		/// the time group, or "Ddd Mmm dd hh:mm:ss YYYY". Then comes the quoted path and, for a
		/// link, "-&gt; " and the quoted target. A new `Regex` is built on each access.
		/// </summary>
		protected static Regex Parser { get { return new Regex(@"^ 
						\s*(?<inode>\d+)\s+
						(?<type>[-dbclps])
						(?<permissions>[rwxsStT-]{9})\s+
						(?<linkcount>\d+)\s+
						(?<owner>\S+)\s+
						(?<group>\S+)\s+
						(?<size>\d+)\s+
						(
							(?<time>[12]\d\d\d-[012]\d-[0123]\d\s+[012]\d:[0-5]\d:[0-5]\d)\.\d{9}\s+[-+]\d{4}|
							(?<time>(Mon|Tue|Wed|Thu|Fri|Sat|Sun)\s(Jan|Feb|Mar|Apr|May|Jun|Jul|Aug|Sep|Oct|Nov|Dec)\s[0123]\d\s[012]\d:[0-5]\d:[0-5]\d\s[12]\d\d\d)
						)\s+						
						""(?<filepath>[^""]+)""(?:\s->\s""(?<linkto>[^""]+)"")?\s*\s*
					$", RegexOptions.ExplicitCapture | RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline); } }

		public override object Parse(string output)
		{
			// Check for a missing path before a regex match is executed.
			if (output.IndexOf("No such file or directory") > -1) return null;

			string response = base.Parse(output) as string;
			MatchCollection matches = Parser.Matches(response);

			// Lines that do not match are skipped rather than failing, so the array length is the
			// number of matching lines, not the number of output lines.
			UnixDirectoryEntry[] listing = new UnixDirectoryEntry[matches.Count];

			for (int i = 0; i < matches.Count; i++)
			{
				Match match = matches[i];

				// Because `Build` prefixed relative names with `$PWD/`, this path is absolute,
				// which is what lets `GetDirectoryName` yield a real parent directory.
				string path = match.Groups["filepath"].Value;
				
				listing[i] = new UnixDirectoryEntry
							{
								ParentDirectory = UnixPath.GetDirectoryName(path),
								INode = int.Parse(match.Groups["inode"].Value),
								LinkCount = int.Parse(match.Groups["linkcount"].Value),
								Type = UnixFileInfo.ParseFileType(match.Groups["type"].Value),
								Security = new UnixFileSecurityInfo(match.Groups["permissions"].Value, match.Groups["owner"].Value, match.Groups["group"].Value),
								Size = long.Parse(match.Groups["size"].Value),
								Time = ParseUnixDateTime(match.Groups["time"].Value),
								FileName = UnixPath.GetFileName(path),
								LinkTo = match.Groups["linkto"] != null ? match.Groups["linkto"].Value : string.Empty
							};
			}

			return listing;
		}

		public override string Build(Common.FileSystem.IShellEscaper escaper)
		{
			StringBuilder builder = new StringBuilder(base.Build(escaper));
			builder.Append("ls");

			if (!DoNotUse_li1Q)
				builder.Append(" -li1Q --full-time");
			// `All` maps to `-a`, which includes `.` and `..`. `AlmostAll` maps to `-A`, which
			// leaves those two out. `Standard` adds no flag.
			if (Visibility == VisibilityModes.All) builder.Append(" -a");
			else if (Visibility == VisibilityModes.AlmostAll) builder.Append(" -A");
			if (IgnoreBackups) builder.Append(" -B");
			// `-d` lists the named entry itself instead of the contents of a directory.
			if (Target == ListingTargets.Entry) builder.Append(" -d");
			if (Dereference) builder.Append(" -L");
			if (DereferenceCommandLine) builder.Append(" -H");
			if (Recursive) builder.Append(" -R");

			foreach (string file in Files)
			{
				builder.Append(" ");
                // Relative names get `$PWD/` outside the prepared path, so the remote shell
                // expands it and `ls` prints absolute paths for `Parse` to split.
                if (!UnixPath.IsAbsolutePath(file)) builder.Append("$PWD/");
				builder.Append(UnixPath.Prepare(file, escaper));
				// The wildcard is appended unescaped after every path so the shell expands it as a
				// glob.
				if (!String.IsNullOrEmpty(WildcardToAppend)) builder.Append(WildcardToAppend);
			}

			return builder.ToString();
		}
		#endregion

		#region Ls Properties
		public VisibilityModes Visibility { get; set; }
		public bool IgnoreBackups { get; set; }
		public ListingTargets Target { get; set; }
		public bool Dereference { get; set; }
		public bool DereferenceCommandLine { get; set; }
		public bool Recursive { get; set; }
        public bool DoNotUse_li1Q
        {get;set;
        }

	    string[] _Files;
		public string[] Files
		{
			get { return _Files; }
			set
			{
                // A null array throws, while calling the constructor with no arguments passes an
                // empty params array, and `Build` then emits `ls` with no path.
                if (value == null) throw new ArgumentNullException("Files");
                _Files = value; 
            }
		}
		public string WildcardToAppend { get; set; }
		#endregion

		public ShellCommandLs(params string[] files)
		{
			Files = files;
			Visibility = VisibilityModes.Standard;
			Target = ListingTargets.Contents;
		}
	}
}
