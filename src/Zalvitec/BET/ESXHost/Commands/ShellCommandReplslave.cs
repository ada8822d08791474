using System;
using Zalvitec.Common.FileSystem;
using Zalvitec.Shell.Commands;

namespace Zalvitec.BET.ESXHost.Commands
{
    /// <summary>
    /// Perform a replication task in slave mode
    /// </summary>
    [Serializable]
    public class ShellCommandReplslave : ShellCommandBET
    {
        /// <summary>
        /// Takes no arguments; the command is the base prefix followed directly by replslave.
        /// </summary>
        public override string Build(IShellEscaper escaper)
        {
            return base.Build(escaper) + "replslave";
        }
    }
}
