/*
 * Builds a one-line pipeline that feeds a single user:password entry to chpasswd through printf,
 * after whatever the base Build returns.
 */
using System.Text;
using Zalvitec.Common.FileSystem;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    public class ShellCommandChPasswd : ShellCommand
    {
        public ShellCommandChPasswd(string user, string password)
        {
            User = user;
            Password = password;
        }
        public override string Build(IShellEscaper escaper)
        {
            StringBuilder sb = new StringBuilder(base.Build(escaper));
            string entry = string.Format("{0}:{1}", User, Password);
            // chpasswd reads one entry per line, so input with a line break is refused before
            // anything is built.
            if (entry.IndexOf('\n') >= 0 || entry.IndexOf('\r') >= 0)
                throw new System.ArgumentException("User and password must not contain line breaks.");
            sb.Append(string.Format("printf '%s\\n' '{0}'", QuoteSingle(entry)));
            sb.Append(" | ");
            sb.Append("chpasswd");
            return sb.ToString();
        }

        /// <summary>
        /// Makes the value fit inside single quotes by closing the quote, adding an escaped quote
        /// and reopening, so a'b becomes a'\''b.
        /// </summary>
        private static string QuoteSingle(string value)
        {
            return value.Replace("'", "'\\''");
        }

        public string User { get; set; }
        public string Password { get; set; }
    }
}
