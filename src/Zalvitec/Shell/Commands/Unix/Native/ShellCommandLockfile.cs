using System;
using System.Text;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem.Unix;
using Zalvitec.Common.FileSystem;

namespace Zalvitec.Shell.Commands.Unix.Native
{
	/// <summary>
	/// A command to create a lock file. This can be part of an atomic operation if multiple lock files
	/// are provided.
	/// </summary>
    internal class ShellCommandLockfile : ShellCommand
	{
		private string[] _Files;
		private int _SleepTimeSeconds;
		private int _Retries;
		private int _LockTimeoutSeconds;
		private int _SuspendSeconds;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ShellCommandLockfile"/> class.
		/// </summary>
		/// <param name="retries">The  number of retries before giving up</param>
		/// <param name="files">The list of file names to try to create in an atomic manner</param>
		public ShellCommandLockfile(int retries, params string[] files)
			: this(files)
		{
			// This runs after the chained constructors, so the retry value goes through the
			// setter's check of at least -1.
			Retries = retries;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ShellCommandLockfile"/> class.
		/// </summary>
		/// <param name="files">The list of file names to try to create in an atomic manner</param>
		public ShellCommandLockfile(params string[] files)
			: this()
		{
			Files = files;
		}
		
		/// <summary>
		/// Default constructor for when the caller does not want or need any lock file settings.
		/// </summary>
		public ShellCommandLockfile()
		{
			// These defaults are also the values Build treats as "not set": sleep 8 and suspend 16
			// are omitted, retries -1 is omitted, and lock timeout 0 is omitted.
			_SleepTimeSeconds = 8;
			_Retries = -1;
			_LockTimeoutSeconds = 0;
			_SuspendSeconds = 16;
			_Files = new string[] {};
		}
		
		/// <summary>
		/// Gets or sets the list of files to create atomically.
		/// </summary>
		public string[] Files
		{
			get { return _Files; }
			// Null is stored as an empty array, so Build can enumerate Files without a null check.
			set { _Files = value == null ? new string[]{} : value; }
		}

		/// <summary>
		/// Gets or sets the sleep time in seconds before retrying to create all the lock files. 
		/// </summary>
		public int SleepTimeSeconds
		{
			get { return _SleepTimeSeconds; }
			set 
			{ 
				if(value < 0)
					throw new ArgumentOutOfRangeException("SleepTimeSeconds", "Must be greater or equal to zero");
				_SleepTimeSeconds = value; 
			}
		}
		
		/// <summary>
		/// Gets or sets the number of retries to attempt before calling the lockfile command a failure.
		/// The default is -1, in which case the retry option is not passed to the command.
		/// </summary>
		public int Retries
		{
			get { return _Retries; }
			set { 
				// -1 means the -r option is left off. 0 and above are passed through, so 0 is
				// emitted as " -r 0".
				if(value < -1)
					throw new ArgumentOutOfRangeException("Retries", "Must be greater or equal to -1");
				_Retries = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the lock timeout period in seconds.  This is the period from which a lock file's 
		/// last modification time will be checked against the current machine time. If this value is set
		/// to 0 (the default) then this will result in an infinite if a process fails and does not remove
		/// a lock file. All other processes will suspend indefinitely. It's a recommended practice to use
		/// a timeout value appropriate to your situation.
		/// </summary>
		/// <remarks>Caveat: setting this value too low may result in locks being retaken which
		/// may mean double processing of shared or critical resources.
		/// </remarks>
		/// <value>The seconds to let the lock file life cycle before timing out.</value>
		public int LockTimeoutSeconds
		{
			get { return _LockTimeoutSeconds; }
			set 
			{ 
				if(value < 0)
					throw new ArgumentOutOfRangeException("LockTimeoutSeconds", "Must be greater or equal to zero");
				_LockTimeoutSeconds = value; 
			}
		}
		
		/// <summary>
		/// Gets or sets the suspend time period in seconds. This is the total period a suspend
		/// must take in order for all lock files to be considered stalled. In addition to this value
		/// LockFile must also utilize a LockTimeoutSeconds in order to qualify that the lock file's
		/// life cycle has timed out and thus it can be deleted, otherwise there is the possibility
		/// that two processes will have files locked that they require to coexist.
		/// </summary>
		/// <value>The suspend seconds.</value>
		public int SuspendSeconds
		{
			get { return _SuspendSeconds; }
			set 
			{ 
				if(value < 0)
					throw new ArgumentOutOfRangeException("SuspendSeconds", "Must be greater or equal to zero");
				_SuspendSeconds = value; 
			}
		}

		/// <summary>
		/// For example, SleepTimeSeconds 2, Retries 3 and one file give the prefix plus "lockfile
		/// -2 -r 3" and the prepared path. Sleep is written as a bare "-N" flag, while the other
		/// options take a separate value.
		/// </summary>
		public override string Build(IShellEscaper escaper)
		{
			StringBuilder b = new StringBuilder(base.Build(escaper));
			
			b.Append("lockfile");
			
			// Only a value different from the default 8 is written, so setting it to 8 explicitly
			// produces no flag.
			if(SleepTimeSeconds != 8)
				b.AppendFormat(" -{0}", SleepTimeSeconds);
				
			if(Retries > -1)
				b.AppendFormat(" -r {0}", Retries);
				
			// Only a value different from the default 16 is written.
			if(SuspendSeconds != 16)
				b.AppendFormat(" -s {0}", SuspendSeconds);
				
			if(LockTimeoutSeconds > 0)
				b.AppendFormat(" -l {0}", LockTimeoutSeconds);
				
			// With an empty Files array, no file arguments follow the options.
			foreach(string file in Files)
				b.AppendFormat(" {0}", UnixPath.Prepare(file, escaper));
				
			return b.ToString();
		}
		
		/// <summary>
		/// Any output other than whitespace is treated as a failure and thrown as a
		/// CommandException. Success returns the blank output unchanged.
		/// </summary>
		public override object Parse(string output)
		{
            if (output.Trim().Length > 0)
            {
                throw new CommandException(output);
            }
            return output;
		}
	}
}
