/*
 * Builds an umount command for one device or mount point, with optional -f and -l switches, and
 * treats any output as failure.
 */
using System;
using System.Text;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;
using Zalvitec.Common.Exceptions.Shell;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    public class ShellCommandUmount : ShellCommand
    {
        readonly String _device;

        public Boolean Force { get; set; }
        public Boolean Lazy { get; set; }

        public ShellCommandUmount(String device)
        {
            this._device = device;

            this.Force = false;
            this.Lazy = false;
        }

        public override string Build(IShellEscaper escaper)
        {
            StringBuilder sb = new StringBuilder(base.Build(escaper));
            sb.Append("umount");

            if (this.Force)
                sb.Append(" -f");

            if (this.Lazy)
                sb.Append(" -l");

            sb.AppendFormat(" {0}", UnixPath.Prepare(this._device, escaper));

            return sb.ToString();
        }

        public override object Parse(string output)
        {
            // Success means silent output: any text, even a warning, is raised as a
            // CommandException carrying that text. Empty or null output returns true.
            if (!string.IsNullOrEmpty(output)) throw new CommandException(output);
            return true;
        }
    }
}
