/*
 * Builds the shell command that runs replundo on the single file given to the constructor. That
 * file is passed as a phys: argument after the base prefix and the command name, and no output
 * parsing is added here.
 */
using System.Text;
using Zalvitec.Shell.Commands;
using Zalvitec.Shell.Arguments;
using Zalvitec.Common.ErrorHandler.BET;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;

namespace Zalvitec.BET.ESXHost.Commands
{
    /// <summary>
    /// Perform a replication undo task
    /// </summary>
    public class ShellCommandReplundo : ShellCommandBET
    {
        #region Constructors (1)

        /// <summary>
        /// Constructor
        /// </summary>
        public ShellCommandReplundo(string filename)
        {
            this.Filename = filename;
        }

        #endregion Constructors

        #region Properties (1)

        /// <summary>
        /// A file which the Replicate Translator has will perform rollback processing.
        /// </summary>
        public string Filename
        {
            get;
            set;
        }

        #endregion Properties

        #region Methods (1)

        // Public Methods (1) 

        public override string Build(IShellEscaper escaper)
        {
            var buffer = new StringBuilder(base.Build(escaper));
            buffer.Append("replundo");

            var parameters = new StringBuilder();
            // A null or empty Filename skips escaping and leaves a bare phys: argument. Otherwise
            // the escaped name follows, giving "<prefix>replundo phys:<escaped name>".
            parameters.AppendFormat(@"phys:{0}", string.IsNullOrEmpty(Filename) ? Filename : escaper.Escape(Filename));

            var buf = new StringBuilder(string.Format("{0} {1}", buffer, parameters));
            return buf.ToString();  // ShellCommandReplundo.Build()
        }

        #endregion Methods
    } // ShellCommandReplundo
} // Zalvitec.BET.ESXHost.Commands
