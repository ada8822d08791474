/*
 * Base for every command the shell layer builds and runs. A subclass supplies Parse for the
 * command's output and may override Build, which by default returns the install path of any
 * package the command requires. Each command holds a component list that starts with itself, a
 * fresh GUID, its own environment variables, and the execution context and bit type that callers
 * set. A static helper strips SSH warning lines from raw output before parsing.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.Types;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.Shell.Interfaces;
using Zalvitec.Logging;
namespace Zalvitec.Shell.Commands
{
    [Serializable]
    public abstract class Command
    {
        protected const string LIBRARY_PATH = "LD_LIBRARY_PATH";

        protected const string DATA = "<data-key-placeholder>";

        protected readonly ShellEnvironmentVariables _environmentVariables;

        protected List<Command> _components;

        protected string _selfPath;

        protected Guid _commandID;


        public abstract object Parse(string output);
        /// <summary>
        /// Every command starts with itself as its first component and with BitType Unknown;
        /// _selfPath starts empty.
        /// </summary>
        protected Command()
        {
            BitType = BitTypes.Unknown;
            _commandID = Guid.NewGuid();
            _selfPath = string.Empty;
            _components = new List<Command>() {this};
            _environmentVariables = new ShellEnvironmentVariables();
        }

        public IEnumerable<Command> Components
        {
            get { return _components; }
        }

        protected void AddComponents(IEnumerable<Command> other)
        {
            foreach (Command command in other)
            {
                AddComponent(command);
            }
        }
        /// <summary>
        /// Contains uses Equals. For ShellCommand subclasses, a component of the same type and
        /// Context as one already listed is skipped, not only the same instance.
        /// </summary>
        protected void AddComponent(Command component)
        {
            if (!_components.Contains(component))
            {
                _components.Add(component);
            }
        }

        /// <summary>
        /// Removes every component, including the command itself that the constructor put first.
        /// </summary>
        protected void ClearComponents()
        {
            _components.Clear();
        }

        public Guid ID
        {
            get { return _commandID; }
            
        }

        public virtual bool StdOut { get; set; }

        public virtual bool StdIn { get; set; }

        /// <summary>
        /// The machine on which the command will be executed
        /// </summary>
        public ExecutionContext ExecutionContext { get; set; }

        #region Required packages

        /// <summary>
        /// The package that must be installed for this command to run, if any.
        /// </summary>
        public virtual Package RequiredPackage()
        {
            return null;
        }

        public virtual Package RequiredPackage(string agentInstallDir)
        {
            return null;
        }

        #endregion

        /// <summary>
        /// A property to indicate the bit type of a unix system for converting byte values
        /// </summary>
        public BitTypes BitType { get; set; }

        public virtual ShellEnvironmentVariables EnvironmentVariables
        {
            get
            {
                return _environmentVariables;
            }
        }

        /// <summary>
        /// Builds the command to be executed
        /// </summary>        
        public virtual string Build(IShellEscaper escaper)
        {
            // Stays an empty string when no package is required, so subclasses can call base.Build
            // and use the result as a prefix in every case.
            string result = string.Empty;
            Package p = RequiredPackage();
            if(p != null)
            {
                IBetPackage bp = p as IBetPackage;
                // Packages implementing IBetPackage supply BetPath; all others supply
                // RemoteInstalledPath.
                result = bp != null ? bp.BetPath : p.RemoteInstalledPath; 
            }
            return result;
        }
        /// <summary>
        /// Returns output unchanged unless it contains the ssh_no_fingerprint marker. Otherwise it
        /// splits on \n, drops every line containing the marker and joins the rest, each prefixed
        /// by a space, so "a\nssh_no_fingerprint x\nb" becomes " a b". Carriage returns stay, and a
        /// null output throws.
        /// </summary>
        public static string CleanupSshWarnings(string output)
        {
            string out_string = string.Empty;
            if (output.Contains("ssh_no_fingerprint"))
            {
                
                Regex cleanup = new Regex("\n");
                var parts = cleanup.Split(output);

                foreach (var line in parts)
                {
                    if (!line.Contains("ssh_no_fingerprint"))
                    {
                        out_string = out_string + " " + line;
                    }
                }
            }
            else
            {
                out_string = output;
            }
            
            return out_string;
        }
    }
}
