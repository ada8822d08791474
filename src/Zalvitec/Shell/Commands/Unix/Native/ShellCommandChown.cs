/*
 * Reuses the chown command built by the group variant but sets the user owner, optionally with a
 * group. It overrides the owner spec and the expected output message, and Build, Path and
 * Recursive come unchanged from the base.
 */
using System.Text.RegularExpressions;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
	public class ShellCommandChown : ShellCommandChgrp
	{
		private string _Owner;
		
		public ShellCommandChown(string path, string owner)
			: this(path, owner, (string)null)
		{
		}
		
		public ShellCommandChown(string path, string owner, string group)
			: base(path, group)
		{
			Owner = owner;
		}
		
		public override object Parse(string output)
		{
			if(output!=string.Empty && ! Regex.IsMatch(output, @"changed ownership of `.*' to \w+"))
			{
				throw new CommandException(output);
			}
			return output;
		}
		
		protected override string FormatNewOwners()
		{
			// Owner "www" with Group "web" gives "www:web"; with an empty Group only "www" is
			// passed and the group stays as it is.
			return string.IsNullOrEmpty(Group) ? Owner : string.Format("{0}:{1}", Owner, Group);
		}

		public string Owner
		{
			get { return _Owner; }
			set { _Owner = EnsureNotNullOrEmpty(value,"Owner"); }
		}
	}
}
