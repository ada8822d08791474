/*
 * Starts "vznlinuxio" against a repository path and waits on the shell for a line announcing an
 * attached disk. The shell framework matches ExpectPattern and passes the matching text to
 * Respond. Respond parses the disk id and signals Attached, so another thread waiting on that
 * event can read DiskId. Cancel only raises OnCancel and leaves the actual stopping to its
 * subscribers.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Zalvitec.BET.ESXHost;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;
using Zalvitec.Shell;
using Zalvitec.Shell.Arguments;
using System.Threading;
using Zalvitec.Shell.Exceptions;
using Zalvitec.Shell.Interfaces;

namespace Zalvitec.BET.LinuxVA
{
    public class ShellCommandVaVznlinuxio : ShellCommandBET, ICancelableCommand, IBlockingCommand
    {
        private readonly string _uuid;
        private readonly string _repositoryString;
        private readonly string _relativePath;

        /// <summary>
        /// An auto-reset event: each Set releases one waiting thread, then the event resets itself.
        /// </summary>
        public AutoResetEvent Attached { get; private set; }
        public string DiskId { get; private set; }
        public string TmpFile { get; private set; }
        
        public ShellCommandVaVznlinuxio(
            string varFileUuid, 
            string repoString, 
            string relativePath, 
            ShellEnvironmentVariables envVars
        )
        {
            _uuid = varFileUuid;
            _repositoryString = repoString;
            _relativePath = relativePath;
            Attached = new AutoResetEvent(false);
            DiskId = string.Empty;
            // A new Guid per instance keeps the temp file path unique across concurrent commands
            // on the same host.
            TmpFile = string.Format("/tmp/vztmp-{0}", Guid.NewGuid());
            EnvironmentVariables.AddRange(envVars);
        }

        public override string Build(IShellEscaper escaper)
        {
            StringBuilder options = new StringBuilder(base.Build(escaper));
            options.Append("vznlinuxio");
            // The temp path is wrapped in literal single quotes instead of going through the
            // escaper, while the repository, relative path and uuid are escaped.
            options.AppendFormat(
                " -T 'phys:{0}' -o {1} -e {2} {3}",
                TmpFile,
                escaper.Escape(_repositoryString),
                escaper.Escape(_relativePath), escaper.Escape(_uuid)
                );
            return options.ToString();
        }
        public override object Parse(string output)
        {
            if (ErrorHandlerBase.IsFatal(output))
            {
                throw new CommandException(output);
            }
            // Accepts "ATTACHED vz" followed by digits. For example, "ATTACHED vz12" sets DiskId
            // to "vz12" and returns true, while "ATTACHED" alone returns false and leaves DiskId
            // as it was.
            Regex findDiskId = new Regex("ATTACHED (?<diskid>vz[0-9]+)");
            Match match = findDiskId.Match(output);

            if (match.Success)
            {
                DiskId = findDiskId.Match(output).Groups["diskid"].Value;
                return true;
            }
            return false;
        }

        public override string ExpectPattern()
        {
            return "ATTACHED";
        }

        /// <summary>
        /// Sets the event only when a disk id was found, and sends an empty reply back to the
        /// process. A fatal challenge makes Parse throw here instead.
        /// </summary>
        public override string Respond(string challenge)
        {
            if ((bool)Parse(challenge)) Attached.Set();

            return string.Empty;
        }

        #region ICancellableCommand Implementation

        /// <summary>
        /// Raises OnCancel only if it has subscribers, passing null as the event arguments.
        /// </summary>
        public void Cancel()
        {
            if (OnCancel != null)
                OnCancel(this, null);
        }

        public event EventHandler<ShellCommandCancelEventArgs> OnCancel;

        #endregion

        #region Implementation of ICancelableCommand

        public IShell Shell { get; set; }

        public bool Abort { get; set; }
        #endregion
    }
}
