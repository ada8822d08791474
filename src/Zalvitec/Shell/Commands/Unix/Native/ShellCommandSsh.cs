/*
 * Wraps another `ShellCommand` so it runs on a remote host through `ssh`. `Build` puts the inner
 * command's text in double quotes, `Respond` answers password and host-key prompts, and `Parse`
 * hands the output to the inner command's `Parse`. The constructor marks the inner command as
 * reading standard input and gives each of its components an `SshShellCommandContext` built from
 * the credentials before adding them here.
 */
using System;
using System.Text;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    public class ShellCommandSsh : ShellCommand
    {
        #region Properties

	    private ShellCommand command;
        public ShellCommand Command
        {
            get { return command; }
            set
            {
                if (command == null) throw new ArgumentNullException("Command");
                command = value;
            }
        }

        private IHostSshCredentials credentials;
        public IHostSshCredentials Credentials
        {
            get { return credentials; }
            set
            {
                if (credentials == null)
                    throw new ArgumentNullException("Credentials");

                credentials = value;
            }
        }
        #endregion

        public ShellCommandSsh(IHostSshCredentials credentials, ShellCommand command)
        {
            if (credentials == null)
                throw new ArgumentNullException("credentials");
            if (command == null)
                throw new ArgumentNullException("command");

            this.credentials = credentials;

            //command must get its commands via stdin
            this.command = command;
            // For the commands in this folder, this makes `sort` drop its file argument and `tar`
            // use "-" as its archive.
            this.command.StdIn = true;

            //link the commands in case the command is a multicomponent command
            var context = new SshShellCommandContext(credentials.Host,
                                                     credentials.SshCredentials.User,
                                                     credentials.SshCredentials.Password,
                                                     credentials.SshCredentials.RootPassword,
                                                     credentials.SshCredentials.Port);
            // Each component is cast to `ShellCommand`, so a component of any other type throws
            // `InvalidCastException`.
            foreach (var component in command.Components)
            {
                ((ShellCommand)component).Context = context;
                AddComponent(component);
            }
        }

        #region Command Members
        public override string Build(IShellEscaper escaper)
        {
            StringBuilder builder = new StringBuilder(base.Build(escaper));
            builder.Append("ssh");
            // Passed as one quoted word, this makes `ssh` accept a new host key without asking.
            builder.Append(" -o 'StrictHostKeyChecking no'");
            // The indices are `{0}` user, `{1}` host and `{2}` port, so user "admin", host "h" and
            // port 22 give " -p 22 -l admin h".
            builder.AppendFormat(" -p {2} -l {0} {1}", Credentials.SshCredentials.User, Credentials.Host, Credentials.SshCredentials.Port);
            // The inner command is built with the same escaper and passed as one double-quoted
            // argument for the remote shell.
            builder.AppendFormat(" \"{0}\"", command.Build(escaper));
            return builder.ToString();
        }

        public override object Parse(string output)
        {
            // `base.Parse` runs first and its result is turned into a string, so callers get
            // whatever type the inner command's `Parse` returns.
            return command.Parse(base.Parse(output).ToString());
        }

        #endregion

        #region ShellCommand Members

        public override string ExpectPattern()
        {
            return @"password:\ |\(yes/no\)";
        }

        public override string Respond(string challenge)
        {
            if (challenge.EndsWith("password: "))
                return credentials.SshCredentials.Password;

            if (challenge.IndexOf("yes/no") > -1)
                return "yes";

            return base.Respond(challenge);
        }
        #endregion
    }
}
