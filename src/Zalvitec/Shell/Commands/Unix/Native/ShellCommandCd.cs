/*
 * Builds "cd path" after the base prefix, with the path prepared by UnixPath.Prepare.
 */
using System;
using System.Text;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    public class ShellCommandCd : ShellCommand
    {
        private readonly String _Path;

        public ShellCommandCd(String path)
        {
            this._Path = path;
        }

        public override String Build(IShellEscaper escaper)
        {
            StringBuilder cmdLineBuilder = new StringBuilder(base.Build(escaper));

            cmdLineBuilder.Append("cd " + UnixPath.Prepare(this._Path, escaper));

            return cmdLineBuilder.ToString();
        }

        public override object Parse(string output)
        {
            // Returns true unless the output contains "No such file or directory"; empty output,
            // for example, gives true.
            return (output.IndexOf("No such file or directory") == -1);
        }
    }
}
