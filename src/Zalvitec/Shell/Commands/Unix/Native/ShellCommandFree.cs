using Zalvitec.Common.FileSystem;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    /// <summary>
    /// A UNIX command to get system memory information and statistics. This command will always return the output of the command.
    /// </summary>
	class ShellCommandFree : ShellCommand
    {
        public override string Build(IShellEscaper escaper)
        {
            return base.Build(escaper) + "free";
        }

        /// <summary>
        /// A new Regex is built on every access. IgnorePatternWhitespace makes the spaces and line
        /// breaks in the pattern insignificant, so only the \s tokens match whitespace. The named
        /// groups capture the Mem and Swap columns, and the buffers/cache line is matched without
        /// being captured.
        /// </summary>
        protected static System.Text.RegularExpressions.Regex Parser
        {
			get 
			{
            	return new System.Text.RegularExpressions.Regex(
                @"total\s+used\s+free\s+shared\s+buffers\s+cached\s+
Mem:\s+(?<MemTotal>\d+)\s*(?<MemUsed>\d+)\s*(?<MemFree>\d+)\s*(?<MemShared>\d+)\s*(?<MemBuffers>\d+)\s*(?<MemCached>\d+)\s+
\-\/\+\s+buffers/cache:\s+[0-9]+\s+[0-9]+\s+
Swap:\s+(?<SwapTotal>\d+)\s*(?<SwapUsed>\d+)\s*(?<SwapFree>\d+)",
                System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace | System.Text.RegularExpressions.RegexOptions.IgnoreCase);            	
			}
        }
    }
}
