/*
 * Builds the touch command for TargetPath in a repository and checks its output. Parse throws
 * TouchCommandException on fatal output or on the exact text "RETRY timedout operation timed out",
 * and otherwise returns the output as is.
 */
using Zalvitec.Common.ErrorHandler.BET;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.BET.ESXHost.Types;
using Zalvitec.Shell.Arguments;
using Zalvitec.Shell.Commands;
using Zalvitec.Common.FileSystem;
using System.Text;

namespace Zalvitec.BET.ESXHost.Commands
{
    public class ShellCommandTouch : ShellRepositoryCommand
    {
        #region Methods (1)

        // Public Methods (1) 

        public override string Build(IShellEscaper escaper)
        {
            var buffer = new StringBuilder(base.Build(escaper));
            // Unlike the other commands, a space separates the base prefix from touch, giving
            // "<prefix> touch -o <escaped path>".
            var parameters = new StringBuilder(string.Format("touch -o {0}", escaper.Escape(this.TargetPath)));

            var buf = new StringBuilder(string.Format("{0} {1}", buffer, parameters));
            return buf.ToString();  // ShellCommandTouch.Build()
        }

        public override object Parse(string output)
        {
            // The timeout text is matched case-sensitively and must appear exactly as written.
            if (Zalvitec.Common.ErrorHandler.ErrorHandlerBase.IsFatal(output) || output.Contains("RETRY timedout operation timed out"))
            {
                throw new TouchCommandException(output);
            }

            return output;
        }

        #endregion Methods
    } // ShellCommandTouch
} // Zalvitec.BET.ESXHost.Commands
