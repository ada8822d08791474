/*
 * Builds a df command for a path from a set of flags and parses its table into an array of
 * FileSystemUsage entries. Build appends one option per enabled flag, then a space and the
 * prepared path. Parse runs the line regex over the whole output and creates one entry per
 * matching row, so header lines and rows that don't fit the pattern are left out. Size columns are
 * converted to bytes using the Megabytes flag, so that flag must match the one used when the
 * command ran.
 */
using System.Text;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    /// <summary>
    /// A UNIX command to report file system disk space usage for the specified path.
    /// This command returns an array of usage entries, one per file system listed.
    /// </summary>
	class ShellCommandDf : ShellCommand
    {
        private string _Path;
		private bool _IncludeZeroByteFileSystems;
		private bool _OnlyLocalFileSystems;
        private bool _NoSync;
        private bool _HumanReadabable;
        private bool _Megabytes;
        private bool _Portability;

        /// <summary>
		/// Initializes a new instance of the <see cref="ShellCommandDf"/> class.
		/// </summary>
		public ShellCommandDf()
			: this(string.Empty)
		{
		}

		/// <summary>
		/// The default constructor passes an empty path here, and Build still appends a space and
		/// the prepared empty path.
		/// </summary>
		public ShellCommandDf(string path) : base()
		{
            _Path = path;
		}
		
		#region ShellCommand Overriden Members
		
		public override object Parse(string output)
		{
			// Parser creates a new Regex on every access, so each call to Parse compiles it again.
			System.Text.RegularExpressions.MatchCollection matches = Parser.Matches(output);
			FileSystemUsage[] sizes = new FileSystemUsage[matches.Count];

			// The array has one slot for each match, so each slot is filled and no entry is null.
			for (int i = 0; i < matches.Count; i++)
			{
                System.Text.RegularExpressions.Match match = matches[i];

                // df reports 1K blocks by default and megabytes with -m, so each size is scaled to
                // bytes, e.g. total "2048" becomes 2097152 without -m and 2147483648 with it. The
                // long multiplier keeps the product from overflowing int.
                FileSystemUsage info = new FileSystemUsage(match.Groups["filesystem"].Value)
				{
                    Total = long.Parse(match.Groups["total"].Value) * (_Megabytes ? 1024L * 1024 : 1024),
                    Available = long.Parse(match.Groups["available"].Value) * (_Megabytes ? 1024L * 1024 : 1024),
                    Used = long.Parse(match.Groups["used"].Value) * (_Megabytes ? 1024L * 1024 : 1024),
                    UsePercent = double.Parse(match.Groups["use"].Value),
                    MountedOn = match.Groups["mountedon"].Value
				};
				sizes[i] = info;
			}
			return sizes;
		}		
		
		public override string Build(IShellEscaper escaper)
		{
            StringBuilder b = new StringBuilder(base.Build(escaper));

			b.Append("df");
			if(_IncludeZeroByteFileSystems)
			{
				b.Append(" -a");
			}
			if(_OnlyLocalFileSystems)
			{
				b.Append(" -l");
			}
            if(_NoSync)
            {
                b.Append(" --no-sync");
            }
            if(_Megabytes)
            {
                b.Append(" -m");
            }
            if(_Portability)
            {
                b.Append(" -P");
            }
            if(_HumanReadabable)
            {
                b.Append(" -h");
            }
            
            b.Append(" ");
            b.Append(UnixPath.Prepare(_Path, escaper));
            
			return b.ToString();

		}
		
		#endregion		
		
		#region DF Parsing
		
		protected static System.Text.RegularExpressions.Regex Parser
		{
			get 
			{
				// Multiline makes ^ and $ match at each line, IgnorePatternWhitespace lets the
				// pattern span several lines, and ExplicitCapture keeps only the named groups. A
				// row must have five numeric columns, a percentage of up to three digits and a
				// mount point starting with "/".
				return new System.Text.RegularExpressions.Regex(
					@"^
						(?<filesystem>\S+)\s+
						(?<total>\d+)\s+
						(?<used>\d+)\s+
						(?<available>\d+)\s+
						(?<use>\d{1,3})%\s+
						(?<mountedon>/\S*)\s*
					$", 
					System.Text.RegularExpressions.RegexOptions.Multiline 
					| System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace
					| System.Text.RegularExpressions.RegexOptions.ExplicitCapture
				);
			}
		}
		
		#endregion

		public bool IncludeZeroByteFileSystems
		{
			get { return _IncludeZeroByteFileSystems; }
			set { _IncludeZeroByteFileSystems = value; }
		}
		
		public bool OnlyLocalFileSystems
		{
			get { return _OnlyLocalFileSystems; }
			set { _OnlyLocalFileSystems = value; }
		}
				
		public bool NoSync
		{
			get { return _NoSync; }
			set { _NoSync = value; }
		}

        public string Path
        {
            get { return _Path; }
            set { _Path = value; }
        }

        public bool HumanReadabable
        {
            get { return _HumanReadabable; }
            set { _HumanReadabable = value; }
        }

        public bool Megabytes
        {
            get { return _Megabytes; }
            set { _Megabytes = value; }
        }

        public bool Portability
        {
            get { return _Portability; }
            set { _Portability = value; }
        }
    }
}
