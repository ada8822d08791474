using System;
using System.Text.RegularExpressions;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;
using Zalvitec.Logging;
using Zalvitec.Shell.Commands.Unix.Native;
using Zalvitec.Shell.Interfaces;
using Zalvitec.Shell.DependencyManagement;

namespace Zalvitec.Shell.Commands.Unix
{
	[Serializable]
	public abstract class ShellCommand : Command, IEquatable<ShellCommand>
	{
        public static readonly string DevStdOut = "/dev/stdout";

        public static readonly string DevStdIn = "/dev/stdin";

        public static readonly string DevNull = "/dev/null";

        public static readonly string DevZero = "/dev/zero";

        public const string QUIT = "QUIT";

        public const string CANCEL = "CANCEL";

		private bool _requiresNewConnection;

		#region Public Properties

		public virtual bool RequiresNewConnection
		{
			get { return _requiresNewConnection; }
			set { _requiresNewConnection = value; }
		}

		#endregion

		#region Public Query Methods

		public virtual void PreExecuteAction(SshAdapter adapter)
		{
		}

		public virtual void PostExecuteAction(SshAdapter adapter)
        {
		}

		public virtual string ExpectPattern()
		{
			return null;
		}
		
		public virtual SshShellCommandContext Context { get; set; }

		public virtual string Respond(string challenge)
		{
			return null;
		}

		public override object Parse(string output)
		{
			return output;
		}

		public string GetErrorMsg(string output)
		{
			string err = string.Empty;
			
			Regex cleanup = new Regex("\n");
			var parts = cleanup.Split(output);

			foreach (var err_line in parts)
			{
				if (ErrorHandlerBase.IsFatal(err_line) ||
					err_line.ToLower().Contains("error"))
				{
					err = err + err_line + "\n";
				}
			}

			return err;
		}

		#endregion

		#region Protected Query Methods

        protected static DateTime ParseUnixDateTime(string input)
        {
            try
            {
                return DateTime.ParseExact(input, new[] { "ddd MMM dd HH:mm:ss yyyy", "yyyy-MM-dd HH:mm:ss", "MMM d HH:mm" }, null, System.Globalization.DateTimeStyles.None); 
            }
            catch
            {
                return DateTime.MinValue;
            }
        }
        
		protected static string Null2Empty(string value)
		{
			return value != null ? value : string.Empty;
		}

		protected static string EnsureNotNullOrEmpty(string value, string paramName)
		{
			if (value == null)
			{
				throw new ArgumentNullException(paramName);
			}

			if (value.Trim().Length == 0)
			{
				throw new ArgumentException("Cannot be an empty string", paramName);
			}

			return value;
		}

		protected static string FormatRegex(string regex)
		{
			return Regex.Replace(regex, @"[""/\\]", @"\$0", RegexOptions.Compiled);
		}

		#endregion

		#region Command Composition

		/// <summary>
		/// This is also known as And, it's the &amp;&amp; shell command.
		/// </summary>
		/// <param name="c1"></param>
		/// <param name="c2"></param>
		/// <returns></returns>
		public static ShellCommand operator &(ShellCommand c1, ShellCommand c2)
		{
			return new Native.Chain(c1, c2);
		}

		/// <summary>
		/// This is the pipe | shell command.
		/// </summary>
		/// <param name="c1"></param>
		/// <param name="c2"></param>
		/// <returns></returns>
		public static ShellCommand operator |(ShellCommand c1, ShellCommand c2)
		{
			return new Native.Pipe(c1, c2);
		}

		/// <summary>
		/// This is the redirect output to file &gt; shell command.
		/// </summary>
		/// <param name="c"></param>
		/// <param name="file"></param>
		/// <returns></returns>
		public static ShellCommand operator >(ShellCommand c, string file)
		{
			return new RedirectOutput(c, file);
		}

		/// <summary>
		/// This is the redirect output to file &gt; shell command.
		/// </summary>
		/// <param name="c"></param>
		/// <param name="file"></param>
		/// <returns></returns>
		public static ShellCommand operator >(ShellCommand c, UnixFileInfo file)
		{
			return new RedirectOutput(c, file.FileName);
		}

		/// <summary>
		/// This is the redirect input to file &lt; shell command.
		/// </summary>
		/// <param name="c"></param>
		/// <param name="file"></param>
		/// <returns></returns>
		public static ShellCommand operator <(ShellCommand c, string file)
		{
			return new RedirectInput(c, file);
		}

		/// <summary>
		/// This is the redirect input to file &lt; shell command.
		/// </summary>
		/// <param name="c"></param>
		/// <param name="file"></param>
		/// <returns></returns>
		public static ShellCommand operator <(ShellCommand c, UnixFileInfo file)
		{
			return new RedirectInput(c, file.FileName);
		}

		#endregion

		#region Equality Tests

		public static bool operator ==(ShellCommand c1, ShellCommand c2)
		{
			if (ReferenceEquals(c1, c2)) return true;

			if (!ReferenceEquals(c1, null))
			{
				return c1.Equals(c2);
			}

			return !ReferenceEquals(c2, null) && c2.Equals(c1) && c2.Equals(c1);
		}

		public static bool operator !=(ShellCommand c1, ShellCommand c2)
		{
			return !(c1 == c2);
		}

		public bool Equals(ShellCommand other)
		{
			if (other == (ShellCommand)null) return false;

			return ReferenceEquals(this, other) || (GetType() == other.GetType() && Context == other.Context);
		}


		/// <summary>
		/// Returns <code>true</code> if the specified instance is equal to the current instance;
		/// otherwise, <code>false</code>.
		/// </summary>
		public override bool Equals(object obj)
		{
			return (obj is ShellCommand) && Equals(obj as ShellCommand);
		}

		public override string ToString()
		{
			return GetType().Name;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion
	}
}
