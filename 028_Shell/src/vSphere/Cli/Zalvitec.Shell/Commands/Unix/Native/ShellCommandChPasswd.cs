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
            sb.Append(string.Format("echo '{0}'", QuoteSingle(string.Format("{0}:{1}", User, Password))));
            sb.Append(" | ");
            sb.Append("chpasswd");
            return sb.ToString();
        }

        private static string QuoteSingle(string value)
        {
            return value.Replace("'", "'\\''");
        }

        public string User { get; set; }
        public string Password { get; set; }
    }
}
