/*
 * Builds an `scp` command copying `Source` to `Destination` on a remote host. `ExpectPattern` and
 * `Respond` answer the password and host-key prompts while it runs. `Parse` treats output without
 * a "100%" progress mark as failure.
 */
using System.Text;

using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    class ShellCommandScp : ShellCommand
    {
        #region ShellCommand Overrides
        public override string Build(IShellEscaper escaper)
        {
            StringBuilder builder = new StringBuilder(base.Build(escaper));
            builder.Append("scp");
            // Port 22, user "u" and host "h" give "scp -P 22 <source> u@h:<destination>". `User`
            // and `Host` are not passed through `Prepare`.
            builder.AppendFormat(" -P {0} {1} {2}@{3}:{4}", _Port, UnixPath.Prepare(_Source, escaper), _User, _Host, UnixPath.Prepare(_Destination, escaper));
           
            return builder.ToString();
        }

        public override string ExpectPattern()
        {
            // Matches "password: " with its trailing space, or "(yes/no)". These are the two
            // prompts `Respond` answers.
            return @"password:\ |\(yes/no\)";
        }

        public override object Parse(string output)
		{
            // Success is detected only by "100%" in the output. Without it, the whole output is
            // raised as `CommandException`.
            if (output.IndexOf("100%") == -1)
                throw new CommandException(output);
			return output;
		}
		public override string Respond(string challenge)
		{
			if (challenge.EndsWith("password: "))
                return _Password;

			// Answers yes to the host-key question so an unknown host is accepted.
			if (challenge.IndexOf("yes/no") > -1)
				return "yes";
			
			return base.Respond (challenge);
		}
        #endregion

        #region Create Properties
        string _User;
        public string User { get { return _User; } set { _User = Null2Empty(value); } }


        string _Host;
        public string Host { get { return _Host; } set { _Host = Null2Empty(value); } }


        int _Port;
        public int Port { get { return _Port; } set { _Port = value; } }


        string _Password;
        public string Password { get { return _Password; } set { _Password = Null2Empty(value); } } 
        #endregion

        #region ScpPullCommand Properties
        string _Source;
        public string Source { get { return _Source; } set { _Source = Null2Empty(value); } }


        string _Destination;
        public string Destination { get { return _Destination; } set { _Destination = Null2Empty(value); } } 
        #endregion

        /// <summary>
        /// Assigns through the properties so each setter runs.
        /// </summary>
        public ShellCommandScp(string host, int port, string user, string password, string source, string destination)
		{
            User = user;
            Password = password;
            Host = host;
            Port = port;
			Source = source;
			Destination = destination;
		}
    }
}
