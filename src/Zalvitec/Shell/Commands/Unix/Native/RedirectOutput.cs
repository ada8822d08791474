/*
 * Wraps a command so that its standard output goes to a file: Build yields "command > path", with
 * the path prepared by UnixPath.Prepare using the same escaper. Parse returns an empty string
 * because the output is written to the file and not returned. StdOut always reports true; Context
 * passes through, and Respond and ExpectPattern return null.
 */
using System;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;


namespace Zalvitec.Shell.Commands.Unix.Native
{
    class RedirectOutput : ShellCommand
    {
        private readonly String _File;
        private readonly ShellCommand _Command;

        public RedirectOutput(ShellCommand command, String file)
        {
            this._Command = command;
            // Marks the wrapped command as writing stdout before its components are copied.
            this._Command.StdOut = true;
            this._File = file;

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

        public override Boolean StdOut
        {
            get { return true; }
            set { }
        }
        public override Boolean StdIn
        {
            // Reading this property assigns true to the wrapped command's StdIn and returns that
            // assigned value, true.
            get { return this._Command.StdIn = true; }
            set { this._Command.StdIn = value; }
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

        /// <summary>
        /// Returns String.Empty whatever the output, and the wrapped command's Parse is not called.
        /// </summary>
        public override Object Parse(string output)
        {
            return String.Empty;
        }

        public override string Build(IShellEscaper escaper)
        {
            return string.Format("{0} > {1}", this._Command.Build(escaper), UnixPath.Prepare(this._File, escaper));
        }
    }
}
