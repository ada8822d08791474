using System.Text;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
	/// <summary>
	/// A UNIX command to return only a portion of the beginning of a file. This command returns
	/// a string of file data. 
	/// </summary>
	public class ShellCommandHead : ShellCommand
	{
		public ShellCommandHead()
		{
		}

		public ShellCommandHead(int numberOfLines)
		{
			NumberOfLines = numberOfLines;
		}
		
		public override string Build(IShellEscaper escaper)
		{
			StringBuilder b = new StringBuilder(base.Build(escaper));
			
			b.Append("head");
			if(NumberOfLines > 0)
			{
				b.Append(" -" + NumberOfLines);
			}
			return b.ToString();
		}
		
		public int NumberOfLines { get; set;}
	}
}
