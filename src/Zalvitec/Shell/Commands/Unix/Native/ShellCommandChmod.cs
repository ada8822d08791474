using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
	[Serializable]
	public class ShellCommandChmod : ShellCommand
	{
		private string _Path;
		
		public ShellCommandChmod(string path, int mode) 
			: this(path, mode.ToString())
		{
		}

		public ShellCommandChmod(string path, string mode)
		{
			if(!Regex.IsMatch(mode, "^([0-7]{3,4}|([ugoa]{1,3}[-+=][rwx]+((\\s*,\\s*)([ugoa]{1,3}[-+=][rwx]+))*))$"))
			{
				throw new ArgumentException("Invalid format", "mode");
			}
			
			Path = path;
			Mode = mode;
		}
		
		/// <summary>
		/// Gets or sets the file path to change
		/// </summary>
		public string Path 
		{
			get { return _Path; }
			set { _Path = EnsureNotNullOrEmpty(value,"Path"); } 
		}
		
		/// <summary>
		/// Gets or sets the mode to set. This can be in symbolic form e.g. o+x,go-wx or octal form e.g. 1777
		/// </summary>
		public string Mode 
		{ 
			get;
			set;			
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="ShellCommandChmod"/> changed recursively.
		/// </summary>
		public bool Recursive 
		{ 
			get;
			set;			
		}
		
		#region ShellCommand Overriden Members

		public override string Build(IShellEscaper escaper)
		{
			StringBuilder b = new StringBuilder(base.Build(escaper));
			
			b.Append("chmod");
			b.Append(" -c");
			if(Recursive)
			{
				b.Append(" -R");
			}
			b.AppendFormat(" {0} {1}", escaper.Escape(Mode), UnixPath.Prepare(Path, escaper));
			
			return b.ToString();
		}		

		public override object Parse(string output)
		{
			if(output.Equals(string.Empty) || output.Contains("changed"))
			{
				return output;
			}
			throw new CommandException(output);
		}

		#endregion
	}
}
