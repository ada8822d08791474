/*
 * Builds a cat command over the given files, each path prepared by UnixPath.Prepare with the
 * escaper; an empty array yields just "cat" after the base prefix. StdOut is forced to true in the
 * constructor and stays true.
 */
using System;
using System.Text;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    public class ShellCommandCat : ShellCommand
    {
        private String[] files;

        public ShellCommandCat(params String[] files)
        {
            this.StdOut = true;
            this.files = files;
        }

        public override String Build(IShellEscaper escaper)
        {
            StringBuilder cmdLineBuilder = new StringBuilder(base.Build(escaper));

            cmdLineBuilder.Append("cat");

            foreach (String file in this.files)
            {
                cmdLineBuilder.AppendFormat(" {0}", UnixPath.Prepare(file, escaper));
            }

            return cmdLineBuilder.ToString();
        }

        public override bool StdOut
        {
            get
            {
                return base.StdOut;
            }
            set
            {
                // value || true is always true, so any assignment stores true.
                base.StdOut = (value || true);
            }
        }

        public String[] Files
        {
            get { return this.files; }
            // Replacing the array changes which files the next Build names.
            set { this.files = value; }
        }
    }
}
