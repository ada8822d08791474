/*
 * Joins two commands with a shell pipe: Build yields "left | right". The constructor marks the
 * left command as writing stdout and the right one as reading stdin. StdOut maps to the right
 * command and StdIn to the left, the two ends of the pipeline. Respond and ExpectPattern are
 * delegated to the right command, and setting Context sets it on both.
 */
using System;
using Zalvitec.Common.FileSystem;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    class Pipe : ShellCommand
    {
        private readonly ShellCommand left;
        private readonly ShellCommand right;

        #region Construction

        public Pipe(ShellCommand left, ShellCommand right)
        {
            this.left = left;
            this.left.StdOut = true;
            this.right = right;
            this.right.StdIn = true;

            // The component list becomes the left command's components followed by the right
            // command's.
            ClearComponents();
            AddComponents(this.left.Components);
            AddComponents(this.right.Components);
        }

        #endregion

        #region Overrides

        public override string Respond(string challenge)
        {
            return this.right.Respond(challenge);
        }

        public override string ExpectPattern()
        {
            return this.right.ExpectPattern();
        }

        public override bool StdOut
        {
            get { return this.right.StdOut; }
            set { this.right.StdOut = value; }
        }

        public override bool StdIn
        {
            get { return this.left.StdIn; }
            set { this.left.StdIn = value; }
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
                this.left.Context = value;
                this.right.Context = value;
            }
        }
        #endregion

        #region Properties

        public ShellCommand Right
        {
            get { return right; }
        }

        public ShellCommand Left
        {
            get { return left; }
        }
        #endregion

        /// <summary>
        /// The whole output goes to both commands. The left command's result is discarded, so only
        /// side effects of its Parse matter, such as filling a list; the right command's result is
        /// returned.
        /// </summary>
        public override Object Parse(string output)
        {
            this.left.Parse(output);
            return this.right.Parse(output);
        }

        public override String Build(IShellEscaper escaper)
        {
            return string.Format("{0} | {1}", this.left.Build(escaper), this.right.Build(escaper));
        }
    }
}
