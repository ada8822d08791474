/*
 * Builds a chown command line that changes only the group of a path and checks what the command
 * prints. Build starts from the base prefix, adds the verbose flag and an optional recursive flag,
 * then the escaped owner spec and the prepared path. The owner spec comes from FormatNewOwners and
 * the output check from Parse, and a subclass can override both to change ownership instead.
 */
using System.Text;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
	public class ShellCommandChgrp : ShellCommand
	{
		private string _Path;
		private string _Group;
		
		public ShellCommandChgrp(string path, string group)
		{
			Path = path;
			Group = group;
		}
		
		#region ShellCommand Overriden Properties and Methods
		
		public override string Build(IShellEscaper escaper)
		{
			StringBuilder b = new StringBuilder(base.Build(escaper));
			
			// With -c chown reports only real changes, so unchanged files give empty output.
			b.Append("chown -c");
			if(Recursive)
			{
				b.Append(" -R");
			}
			b.AppendFormat(" {0} {1}", escaper.Escape(FormatNewOwners()), UnixPath.Prepare(Path, escaper));
			
			return b.ToString();
		}

		protected virtual string FormatNewOwners()
		{
			// The leading colon tells chown to change the group only, e.g. Group "staff" gives
			// ":staff".
			return ":" + Group;
		}

		public override object Parse(string output)
		{
			// Empty output counts as success; any other output must contain a group-change
			// message, or it is thrown back as a CommandException.
			if(output!=string.Empty && ! System.Text.RegularExpressions.Regex.IsMatch(output, @"changed group of `.*' to \w+"))
			{
				throw new CommandException(output);
			}
			return output;
		}
		
		#endregion
		
		public virtual string Path
		{
			get { return _Path; }
			set { _Path = EnsureNotNullOrEmpty(value,"Path"); }
		}
		
		public virtual bool Recursive
		{
			get;
			set;
		}
		
		public virtual string Group
		{
			get { return _Group; }
			set { _Group = Null2Empty(value); }
		}
	}
}
