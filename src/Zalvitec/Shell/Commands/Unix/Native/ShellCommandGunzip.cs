using System.Text;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
	/// <summary>
	/// A UNIX command to decompress a file that was compressed using the [gzip] command. 
	/// This command mirrors most of the functionality of the <c>gzip</c> command.
	/// </summary>
	public class ShellCommandGunzip : ShellCommand
	{
		private string[] _Files;
		private bool _Force;
		private bool _Quiet;

		/// <summary>
		/// If called with no arguments, files is an empty array, not null.
		/// </summary>
		public ShellCommandGunzip(params string[] files)
		{
			_Force = false;
			_Quiet = false;
			
			_Files = files;
		}

		/// <summary>
		/// Gets or sets the list of files to decompress
		/// </summary>
		public string[] Files
		{
			get { return _Files; }
			set { _Files = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether if a compressed file has multiple links 
		/// or is a symbolic link and would be unlinked upon decompression - force that action
		/// to occur.
		/// </summary>
		public bool Force
		{
			get { return _Force; }
			set { _Force = value; }
		}

		/// <summary>
		/// Gets or sets true to suppress all warnings during a decompression operation.
		/// </summary>
		public bool Quiet
		{
			get { return _Quiet; }
			set { _Quiet = value; }
		}

		public override string Build(IShellEscaper escaper)
		{
			StringBuilder b = new StringBuilder(base.Build(escaper));

			b.Append("gunzip");
			
			// StdOut adds -c, which makes gunzip write the decompressed data to standard output.
			if(StdOut) 
				b.Append(" -c");
			if(_Force) 
				b.Append(" -f");
			if(_Quiet) 
				b.Append(" -q");

			AppendFiles(b);
			
			return b.ToString();			
		}
		
		/// <summary>
		/// When StdIn is set, the input comes from a pipe and no file names are appended at all.
		/// Otherwise at least one file is required.
		/// </summary>
		protected void AppendFiles(StringBuilder b)
		{
			if (!StdIn)
			{
				if(_Files.Length == 0) 
					throw new IncorrectUsageException("No files specified and usage context is not within a pipe");
	
				foreach(string file in _Files) 
				{
					b.Append(" ");
					// Each path is prepared with a new UnixShellCommandEscaper, not with the
					// escaper given to Build.
					b.Append(
						UnixPath.Prepare(file, new UnixShellCommandEscaper())
					);
				}
			}
		}
	}
}
