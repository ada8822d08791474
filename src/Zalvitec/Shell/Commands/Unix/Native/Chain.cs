/*
 * Runs two commands one after another in a single shell line and splits their combined output.
 * Build joins them as "left; echo SEP; right", where SEP is a GUID chosen per instance. Parse cuts
 * the output at the first SEP and gives each part to its own command's Parse. The result is an
 * OutputMap keyed by command that holds either the parsed value or the exception that Parse threw.
 * Setting Context sets it on both commands, while StdOut, StdIn, Respond and ExpectPattern report
 * nothing.
 */
using System;
using Zalvitec.Common.FileSystem;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    public class Chain : ShellCommand
    {
        private readonly ShellCommand left;
        private readonly ShellCommand right;
        private readonly String separator;

        #region Construction

        public Chain(ShellCommand left, ShellCommand right)
        {
            this.left = left;
            this.right = right;
            // Format "N" gives 32 hex digits without hyphens, a marker unlikely to appear in
            // ordinary command output.
            this.separator = Guid.NewGuid().ToString("N");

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
            return null;
        }

        public override string ExpectPattern()
        {
            return null;
        }

        public override Boolean StdOut
        {
            get { return false; }
            // Assignments are ignored; the chain always reports false.
            set { }
        }

        public override Boolean StdIn
        {
            get { return false; }
            set { }
        }

        public override SshShellCommandContext Context
        {
            get
            {
                return base.Context;
            }
            // Both inner commands get the same context, so they build against the same shell.
            set
            {
                base.Context = value;
                this.left.Context = value;
                this.right.Context = value;
            }
        }
        #endregion

        #region Properties

        public String Separator
        {
            get { return separator; }
        }

        public ShellCommand Left
        {
            get { return left; }
        }

        public ShellCommand Right
        {
            get { return right; }
        }
        #endregion

        #region Parse & Build

        /// <summary>
        /// For example, output "a\nSEP\nb\n" gives the left command "a\n" and the right command
        /// "\nb\n"; the newline printed by echo stays at the start of the right part.
        /// </summary>
        public override Object Parse(string output)
        {
            int index = output.IndexOf(separator);

            OutputMap map = new OutputMap();
            
            AppendToOutputMap(map, this.left, output.Substring(0, index));
            AppendToOutputMap(map, this.right, output.Substring(index + separator.Length));

            return map;
        }

        /// <summary>
        /// Fatal runtime exceptions and thread interruptions are rethrown. Any other exception is
        /// stored as the command's map value, so one side failing does not lose the other side's
        /// result.
        /// </summary>
        private static void AppendToOutputMap(OutputMap map, ShellCommand command, String output)
        {
            try
            {
                map[command] = command.Parse(output);
            }
            catch (StackOverflowException)
            {
                throw;
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (System.Threading.ThreadInterruptedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                map[command] = ex;
            }
        }

        public override String Build(IShellEscaper escaper)
        {
            // With ';' the right command and the echo run even if the left command fails.
            return string.Format("{0}; echo {1}; {2}", this.left.Build(escaper), this.separator, this.right.Build(escaper));
        }
        #endregion
    }
}
