using System.Text;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
	/// <summary>
	/// A UNIX command to create symbolic or hard links on UNIX file systems. This command
	/// returns back an empty string upon success.
	/// </summary>
	public class ShellCommandLn : ShellCommand
	{
		/// <summary>
		/// This overload creates a hard link without -f.
		/// </summary>
		public ShellCommandLn(string targetPath, string linkName)
			: this(targetPath, linkName, false, false)
		{
		}

		public ShellCommandLn(string targetPath, string linkName, bool symbolic, bool force)
		{
			Target = targetPath;
			LinkName = linkName;
			Symbolic = symbolic;
			Force = force;
		}

		public string Target
		{
			get;
			set;
		}

		public string LinkName
		{
			get;
			set;
		}

		public bool Force
		{
			get;
			set;
		}

		public bool Symbolic
		{
			get;
			set;
		}

		public override string Build(IShellEscaper escaper)
		{
			StringBuilder b = new StringBuilder(base.Build(escaper));

			b.Append("ln");

			if (Symbolic)
				b.Append(" -s");

			if (Force)
				b.Append(" -f");

			// The target comes before the link name, and both are path-prepared with the same
			// escaper.
			b.AppendFormat(" {0} {1}", UnixPath.Prepare(Target, escaper), UnixPath.Prepare(LinkName, escaper));

			return b.ToString();
		}
	}
}
