using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
	/// <summary>
	/// Execute a <c>grep</c> command on a UNIX machine.
	/// </summary>
	[Serializable]
	public class ShellCommandGrep : ShellCommand
	{
		/// <summary>
		/// The RegEx compatability flavor to support
		/// </summary>
		public enum RegexFlavors
		{
		    /// <summary>
		    /// Basic RegEx support
		    /// </summary>
			Basic,
			/// <summary>
			/// Extended RegEx Support
			/// </summary>
			Extended,
			/// <summary>
			/// Perl RegEx support
			/// </summary>
			Perl
		}

		private int _MaxCount;

		/// <summary>
		/// Initializes a new instance of the <see cref="ShellCommandGrep" /> class.
		/// </summary>
		/// <param name="pattern">A RegEx pattern against which to match.</param>
		/// <param name="file"></param>
		public ShellCommandGrep(string pattern, string file) : this(pattern)
		{
			File = file;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ShellCommandGrep" /> class.
		/// </summary>
		/// <param name="pattern">A RegEx pattern against which to match.</param>
		public ShellCommandGrep(string pattern) : base()
		{
			Pattern = pattern;		
			File = String.Empty;
			_MaxCount = 0;
		}

		public override string Build(IShellEscaper escaper)
		{
			var b = new StringBuilder(base.Build(escaper));
			b.Append("grep");

			if (RegexFlavor == RegexFlavors.Extended)
				b.Append(" -E");
			else if (RegexFlavor == RegexFlavors.Perl)
				b.Append(" -P");

			if (IgnoreCase)
				b.Append(" -i");

			if (OnlyMatching)
				b.Append (" -o");

			if (InvertMatch)
				b.Append (" -v");

			if (Recursive)
				b.Append (" -r");

			if (_MaxCount > 0)
				b.AppendFormat (" -m {0}", _MaxCount);

			b.AppendFormat(" --regexp=\"{0}\"", FormatRegex(Pattern));
			
			if (!StdIn && !String.IsNullOrEmpty(File)) // if !stdin we need grep to read from the file
				b.AppendFormat(" {0}", UnixPath.Prepare(File, escaper));

			return b.ToString();
		}

		/// <summary>
		/// Gets or sets the RegEx flavor used to interpret the pattern.
		/// </summary>
		/// <value>The RegEx flavor.</value>
		public RegexFlavors RegexFlavor
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value idicating whether to ignore the case of the string matched.
		/// </summary>
		/// <value><c>true</c> if case should be ignored; otherwise, <c>false</c>.</value>
		public bool IgnoreCase
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the Regex pattern
		/// </summary>
		/// <value>A Regular Expression pattern</value>
		public string Pattern
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the path of the file to grep
		/// </summary>
		/// <value>The full path of the file.</value>
		public string File
		{
			get;
			set;
		}

		/// <summary>
		/// Get or sets a value that indicates the behavior of the grep command on the pattern may output only the matching portion of the pattern.
		/// </summary>
		/// <value>A value that indicates the behavior of the grep command.</value>
		public bool OnlyMatching
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether it should invert the reg exp on the pattern match. 
		/// </summary>
		/// <value>A value indicating whether it should invert the reg exp on the pattern match.</value>
		public bool InvertMatch
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether the file system should be recursively searched for the matching pattern.
		/// </summary>
		/// <value>A value indicating whether the file system should be recursively searched for the matching pattern.</value>
		public bool Recursive
		{
			get;
			set;
		}

		public int MaxCount
		{
			get { return _MaxCount; }
			set
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException("value", "Must be greater than or equal to zero");

				_MaxCount = value;
			}
		}
	}
}
