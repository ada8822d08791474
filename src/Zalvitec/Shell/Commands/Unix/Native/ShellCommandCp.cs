/*
 * Builds a cp command line from a source, a destination and a set of option flags, and turns
 * error-like output into an exception. Each flag property maps to one cp option, and Build appends
 * the options in a fixed order before the two prepared paths. Parse returns the raw output unless
 * it contains one of several error phrases.
 */
using System;
using System.Text;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
	/// <summary>
	/// A UNIX command to copy files and directories. This command always returns a string output
	/// and throws when the output reports an error.
	/// </summary>
	class ShellCommandCp : ShellCommand
	{		
		private string source;
		private string destination;
		private bool force;
		private bool interactive;
		private bool recursive;
		private bool preserve;
		private bool noDereference;

		/// <summary>
		/// Copies the specified source to the destination.
		/// </summary>		
		public ShellCommandCp(string source, string destination) : this(source, destination, false)
		{
			
		}
		
		/// <summary>
		/// Only force is set here; interactive, recursive, preserve and noDereference start false
		/// until their properties are set.
		/// </summary>
		public ShellCommandCp(string source, string destination, bool force)
		{
			this.source = source;
			this.destination = destination;
			this.force = force;
		}

		public override object Parse(string output)
		{
			// These are plain case-sensitive substring checks, so output such as "cannot stat" or
			// "Permission denied" anywhere in the text makes the command throw with the whole
			// output.
			if(output.IndexOf("error") > -1 || output.IndexOf("could not") > -1 || output.IndexOf("cannot") > -1 || output.IndexOf("No such file") > -1 || output.IndexOf("Permission denied") > -1)
			{
				throw new CommandException(output);
			}
			
			return output;
		}
		
		public override string Build(IShellEscaper escaper)
		{
			StringBuilder b = new StringBuilder(base.Build(escaper));
			
			b.Append("cp");
				
			// Interactive takes precedence: when both are set, only -i is emitted and Force is
			// ignored.
			if(interactive)
			{
				b.Append(" -i");
			}
			else if(force)
			{
				b.Append(" -f");	
			}
			
			if(recursive)
			{
				b.Append(" -R");	
			}
			
			if(preserve)
			{
				b.Append(" -p");	
			}
			
			if(noDereference)
			{
				b.Append(" -d");	
			}
			
			// Source must come before destination; both go through UnixPath.Prepare with the same
			// escaper.
			b.AppendFormat(" {0}", UnixPath.Prepare(source, escaper));
			b.AppendFormat(" {0}", UnixPath.Prepare(destination, escaper));
				
			return b.ToString();
		}

		public bool Force 
		{
			get { return force; }
			set { force = value; }
		}
		
		public bool Interactive 
		{
			get { return interactive; }
			set { interactive = value; }
		}
		
		public bool Recursive
		{
			get { return recursive; }
			set { recursive = value; }
		}
		
		public bool Preserve
		{
			get { return preserve; }
			set { preserve = value; }
		}
		
		public bool NoDereference
		{
			get { return noDereference; }
			set { noDereference = value; }
		}
		
		public string Source 
		{ 
			get { return source; }
			set { source = value; }
		}
		
		public string Destination 
		{ 
			get { return destination; }
			set { destination = value; }
		}
	}
}
