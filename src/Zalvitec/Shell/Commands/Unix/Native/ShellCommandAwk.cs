/*
 * Builds an awk command line from a script: the prefix from base.Build, then the script inside
 * single quotes, with each single quote in it doubled first; Parse is not overridden.
 */
using System.Text;
using Zalvitec.Common.FileSystem;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    class ShellCommandAwk : ShellCommand
    {
        private string _Script;

        public ShellCommandAwk(string script)
        {
            _Script = script;
        }

        /// <summary>
        /// Gets or sets the <see cref="Script"/> property.
        /// </summary>
        public string Script
        {
            get { return _Script; }
            set { _Script = value; }
        }

        public override string Build(IShellEscaper escaper)
        {
            StringBuilder cmdLineBuilder = new StringBuilder(base.Build(escaper));

            // For example, the script print 'x' becomes awk 'print ''x'''.
            cmdLineBuilder.AppendFormat("awk '{0}'", _Script.Replace("'", "''"));

            return cmdLineBuilder.ToString();

        }


    }
}
