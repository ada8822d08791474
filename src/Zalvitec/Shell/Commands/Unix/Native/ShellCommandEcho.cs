using System.Text;
using Zalvitec.Common.FileSystem;

namespace Zalvitec.Shell.Commands.Unix.Native
{
	/// <summary>
	/// A UNIX command to echo a string back the standard output. This command always returns 
	/// a string value (or and empty string if the input text is null or not provided).
	/// </summary>
	public class ShellCommandEcho : ShellCommand
	{
		private readonly string _Text;
		
		/// <summary>
		/// Emits the specified text to standard output.
		/// </summary>
		/// <param name="text">The text string to echo.</param>
		public ShellCommandEcho(string text)
		{
			_Text = text;
		}

		public override string Build(IShellEscaper escaper)
		{
			StringBuilder b = new StringBuilder(base.Build(escaper)); 			
			
			b.Append("echo");
			b.AppendFormat(" {0}", escaper.Escape(_Text));
			
			return b.ToString();
		}		
	}
}
