/*
 * Builds a `netstat` command that always lists all sockets with `-a`, optionally limited to TCP or
 * UDP, with numeric ports or hosts, and optionally piped into a formatter command. The options are
 * write-only properties read only by `Build`, and output handling is left to the base class.
 */
using System.Text;
using Zalvitec.Common.FileSystem;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    class ShellCommandNetstat: ShellCommand
    {
        private bool _numericHosts = false;
        private bool _numericPorts = false;
        private bool _tcp = false;
        private bool _udp = false;
        private string _pipe = string.Empty;
        public bool Tcp
        {
            set { _tcp = value; }
        }

        public bool Udp
        {
            set { _udp = value; }
        }

        public bool NumericPorts
        {
            set { _numericPorts = value; }
        }

        public bool NumericHosts
        {
            set { _numericHosts = value; }
        }

        public string Formatter
        {
            set { _pipe = value; }
        }

        public override string Build(IShellEscaper escaper)
        {
            var builder = new StringBuilder(base.Build(escaper));

            builder.Append("netstat");
            if (_tcp)
                builder.Append (" -t");
            if (_udp)
                builder .Append (" -u");
            if (_numericPorts)
                builder.Append (" --numeric-ports");
            if (_numericHosts)
                builder.Append(" --numeric-hosts");

            // `-a` comes after the optional flags in every case, so both listening and connected
            // sockets are shown.
            builder.Append(" -a");

            // The formatter text is appended after the pipe without escaping, so the shell runs it
            // as written.
            if (_pipe != string.Empty)
                builder.Append (" | " + _pipe);
            
            return builder.ToString();
        }


    }
}
