using System;
using System.Text;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;

namespace Zalvitec.Shell.Commands.Unix.Native
{
	/// <summary>
	/// A UNIX command to compress files using gzip. This command returns back an empty
	/// string since there is no output with the compress command.
	/// </summary>
	class ShellCommandGzip : ShellCommandGunzip
	{
		private int _CompressionLevel;
		
		/// <summary>
		/// The default compression level is 1, which is emitted as " -1".
		/// </summary>
		public ShellCommandGzip(params string[] files)
			: this(1, files)
		{
		}
		
		public ShellCommandGzip(int compressionLevel, params string[] files) : base(files)
		{
			_CompressionLevel = compressionLevel;
		}		
		
		public override string Build(IShellEscaper escaper)
		{
			StringBuilder b = new StringBuilder(base.Build(escaper));
			
			b.Append("gzip");
			b.AppendFormat(" -{0}", _CompressionLevel);
			
			return b.ToString();
		}		

		/// <summary>
		/// A value between 1 (worse/faster) and 9 (better/slower)
		/// </summary>
		public int CompLevel
		{
			get { return _CompressionLevel; }
			// Accepted range is 1 to 9 inclusive, and anything else throws before the field
			// changes.
			set 
			{
				if(value < 1 || value > 9)
					throw new ArgumentOutOfRangeException("value", value, "Must be an integral value from 1 to 9 inclusively");
					
				_CompressionLevel = value;
			}
		}
	}
}
