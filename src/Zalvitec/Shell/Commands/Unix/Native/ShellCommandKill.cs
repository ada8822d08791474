using System.Text;
using System.Text.RegularExpressions;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
	/// <summary>
	/// A UNIX command to kill a process given its PID. This command returns back a string message that 
	/// the process was killed successfully or not.
	/// </summary>
	class ShellCommandKill : ShellCommand
	{		
		public ShellCommandKill(int pid)
			: this( pid, false )
		{
		}		
		
		public ShellCommandKill(int pid, bool force)
		{
			Pid = pid;
			Force = force;
		}

		public override string Build(IShellEscaper escaper)
		{
			StringBuilder b = new StringBuilder(base.Build(escaper));
			
			b.Append("kill");
			
			if(Force)
				b.Append(" -9");

			b.AppendFormat(" {0}", Pid);
			
			return b.ToString();
		}
		
		public override object Parse(string output)
		{
			if((output ?? "").Trim().Length > 0 && !Regex.IsMatch(output, "Killed"))
			{
				throw new CommandException(output);
			}
			
			return output;
		}		

		public int Pid 
		{ 
			get; set;
		}
		
		public bool Force 
		{
			get; set;
		}
	}
}
