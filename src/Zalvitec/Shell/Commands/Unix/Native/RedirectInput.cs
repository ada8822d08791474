/*
 * Wraps a command so that it reads standard input from a file: Build yields "command < path", with
 * the path prepared by UnixPath.Prepare using the same escaper. StdIn always reports true and
 * ignores assignments, while StdOut, Context and Parse pass through to the wrapped command.
 * Respond and ExpectPattern return null, so the wrapped command's prompt handling is not used.
 */
using System;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    class RedirectInput : ShellCommand
    {
        private readonly String _File;
        private readonly ShellCommand _Command;

        public RedirectInput(ShellCommand command, String file)
        {
            this._File = file;
            this._Command = command;
            // Marks the wrapped command as reading stdin before its components are copied.
            this._Command.StdIn = true;

            ClearComponents();
            AddComponents(this._Command.Components);
        }

        #region Overrides

        public override string Respond(string challenge)
        {
            return null;
        }

        public override string ExpectPattern()
        {
            return null;
        }

        public override bool StdOut
        {
            get { return this._Command.StdOut; }
            set { this._Command.StdOut = value; }
        }
        public override bool StdIn
        {
            // Always true, since input always comes from the file; the setter ignores its value.
            get { return true; }
            set { }
        }

        public override SshShellCommandContext Context
        {
            get
            {
                return base.Context;
            }
            set
            {
                base.Context = value;
                this._Command.Context = value;
            }
        }
        #endregion

        public override Object Parse(string output)
        {
            return this._Command.Parse(output);
        }

        /// <summary>
        /// For example, a wrapped command that builds as "sort" with file "in.txt" yields "sort
        /// &lt; " followed by whatever UnixPath.Prepare returns for that path.
        /// </summary>
        public override string Build(IShellEscaper escaper)
        {
            return string.Format("{0} < {1}", this._Command.Build(escaper), UnixPath.Prepare(this._File, escaper));
        }
    }
}
