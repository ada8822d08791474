using System;
using System.Text;
using Zalvitec.Common.FileSystem;

namespace Zalvitec.Shell.Commands.Unix.Native
{
	/// <summary>
	/// A UNIX command to get the current time as an ISO 8601 formatted timestamp. This command
	/// will always return a [DateTime] object.
	/// </summary>
	class ShellCommandDate : ShellCommand
	{
		/// <summary>
		/// The command line is the base prefix followed by "date --iso-8601=seconds".
		/// </summary>
		public override string Build(IShellEscaper escaper)
		{
			StringBuilder b = new StringBuilder(base.Build(escaper)); 
			
			b.Append("date");
			b.Append(" --iso-8601=seconds");
			
			return b.ToString();
		}

		/// <summary>
		/// The ISO 8601 output carries a UTC offset, so DateTime.Parse returns the value converted
		/// to local time.
		/// </summary>
		public override object Parse(string output)
		{
			return DateTime.Parse(output);
		}	
	}
}
