using System.Text;
using Zalvitec.Common.FileSystem;

namespace Zalvitec.Shell.Commands.Unix.Native
{
	/// <summary>
	/// A UNIX command to check and repair linux filesystems. This command always returns
	/// a string value.
	/// </summary>
	public class ShellCommandFsck : ShellCommand
	{
		private readonly string _filesystem;
		
		public ShellCommandFsck(string filesystem)
		{
			_filesystem = filesystem;
		}
		
		/// <summary>
		/// The filesystem is escaped as a plain argument rather than passed through
		/// UnixPath.Prepare.
		/// </summary>
		public override string Build(IShellEscaper escaper)
		{
			StringBuilder b = new StringBuilder(base.Build(escaper));

			b.Append("fsck");
			b.AppendFormat(" -p {0}", escaper.Escape(_filesystem));

			return b.ToString();
		}
	}
}
