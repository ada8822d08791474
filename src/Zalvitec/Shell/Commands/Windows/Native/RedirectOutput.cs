/*
 * Wraps another command so its output goes to a file by appending "> file" to that command's
 * arguments. The program name and the parsing of output both pass to the wrapped command. The
 * constructor swaps this object's components for the wrapped command's components, which then
 * supply the merged environment variables.
 */
using System;
using Zalvitec.Common.FileSystem;

namespace Zalvitec.Shell.Commands.Windows.Native
{
    public class RedirectOutput : WinCommand
    {
        #region Properties

        public WinCommand WinCommandLeft { get; private set; }
        public string Filename { get; private set; }

        #endregion

        #region WinCommand overrides

        public override ShellEnvironmentVariables EnvironmentVariables
        {
            get
            {
                var envVars = new ShellEnvironmentVariables();
                foreach (var component in Components)
                {
                    // This object's own getter must be skipped, or reading it here would recurse
                    // forever.
                    if (component == this)
                        continue;//avoid infinite recursion

                    foreach (var variable in component.EnvironmentVariables)
                    {
                        envVars.Add(variable.Key, variable.Value);
                    }
                }
                return envVars;
            }
        }

        public override object Parse(string output)
        {
            return WinCommandLeft.Parse(output);
        }

        public override string RetrieveFilename (IShellEscaper escaper)
        {
            return WinCommandLeft.RetrieveFilename(escaper);
        }

        public override string RetrieveArguments(IShellEscaper escaper)
        {
            // Example: wrapped arguments " hello" give " hello > " followed by the escaped
            // Filename.
            return
                String.Format(@"{0} > {1}",WinCommandLeft.RetrieveArguments (escaper), escaper.Escape(Filename));
        }        

        #endregion

        public RedirectOutput (WinCommand left, String filename)
        {
            WinCommandLeft = left;
            Filename = filename;
            // Clearing before adding keeps only the wrapped command's components.
            ClearComponents();
            AddComponents(WinCommandLeft.Components);
        }

    }
}
