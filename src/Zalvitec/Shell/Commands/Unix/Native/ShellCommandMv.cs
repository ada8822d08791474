/*
 * Builds an `mv` command for one source and one destination with optional interactive or force
 * flag, and reports success when `mv` prints nothing.
 */
using System.Text;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
	public class ShellCommandMv : ShellCommand
	{
		#region Properties

		public bool Force { get; set; }
		public bool Interactive { get; set; }


		string _Source;
		/// <summary>
		/// The setter routes the value through `EnsureNotNullOrEmpty`, and the constructor assigns
		/// through these properties so the check also runs there.
		/// </summary>
		public string Source { get { return _Source; } set { _Source = EnsureNotNullOrEmpty(value, "Source"); } }

		string _Destination;
		public string Destination { get { return _Destination; } set { _Destination = EnsureNotNullOrEmpty(value, "Target"); } }
		#endregion

		public ShellCommandMv(string source, string destination) : this (source, destination, false)
		{
		}

		public ShellCommandMv(string source, string destination, bool force)
		{
			Source = source;
			Destination = destination;
			Force = force;
		}

		public override string Build(IShellEscaper escaper)
		{
			StringBuilder builder = new StringBuilder(base.Build(escaper));
			builder.Append("mv");
			// `Interactive` takes precedence, so at most one of `-i` and `-f` is emitted.
			if (Interactive) builder.Append(" -i");
			else if (Force) builder.Append(" -f");

			builder.AppendFormat(" {0}", UnixPath.Prepare(Source, escaper));
			builder.AppendFormat(" {0}", UnixPath.Prepare(Destination, escaper));
			
			return builder.ToString();
		}

		public override object Parse(string output)
		{
			// Returns true only when the output is empty or whitespace, so any message from `mv`
			// yields false.
			return output.Trim() == string.Empty;
		}
	}
}
