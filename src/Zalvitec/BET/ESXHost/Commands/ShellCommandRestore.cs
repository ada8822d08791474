/*
 * Builds and drives the restore command, which writes an archive identified by
 * TargetZalvitecArchiveUuid onto TargetDevice. Build adds the device, the optional output path,
 * status, incremental, truncate and zero-block flags, and the repository path for non-blackboxed
 * repositories. Respond answers challenges while the command runs: warnings become status updates,
 * fatal or bind failures throw, and STATUS-READY and info: get replies. Cancel sets a flag under
 * _cancelLock and raises OnCancel. After that, Respond replies ABORT and Parse returns an empty
 * string instead of inspecting output.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using Zalvitec.BET.ESXHost.Types;
using Zalvitec.Shell.Arguments;
using Zalvitec.Shell.Commands;
using Zalvitec.Shell.Interfaces;
using Zalvitec.Common.ErrorHandler.BET;
using Zalvitec.Logging;
using Zalvitec.BET.ReturnTypes;
using Zalvitec.Common.Exceptions.Shell;
using System.Text.RegularExpressions;
using Zalvitec.Common.FileSystem;

namespace Zalvitec.BET.ESXHost.Commands
{
    public class ShellCommandRestore : ShellRepositoryCommand, ICancelableCommand
    {
        #region Private Fields (2)

        /// <summary>
        /// Guards _cancel, which Cancel writes and Respond and Parse read, possibly from different
        /// threads.
        /// </summary>
        private readonly object _cancelLock = new object();

        private bool _cancel;

        #endregion Private Fields

        #region Constructors (2)

        /// <summary>
        ///  Default Constructor
        /// </summary>
        public ShellCommandRestore()
        {
        } // ShellCommandRestore()

        public ShellCommandRestore(ShellCommandBinaryBase.StatusMonitorTypes statusType, bool isRepositoryBlackboxed)
            : base(statusType, isRepositoryBlackboxed)
        {
        }

        #endregion Constructors

        #region Properties (6)

        public TranslatorTypes TranslatorType
        {
            get;
            set;
        }



        /// <summary>
        /// Written last on the command line in Guid's default hyphenated format.
        /// </summary>
        public Guid TargetZalvitecArchiveUuid
        {
            get;
            set;
        } // ShellCommandRestore


        /// <summary>
        /// The target physical restore device
        /// </summary>
        public string TargetDevice
        {
            get;
            set;
        }

        /// <summary>
        /// Write only the changed contents
        /// </summary>
        public bool WriteIncrementalChangesOnly
        {
            get;
            set;
        } // ShellCommandRestore

        public bool Truncate
        {
            get;
            set;
        }

        public bool DoNotWriteAllZeroBlocks
        {
            get;
            set;
        }

        #endregion Properties

        #region Methods (6)

        // Public Methods (6) 

        public override string Respond(string challenge)
        {
            Logger.Get().WriteDebug("[TaskLog] - ShellCommandRestore.Respond: challenge = " + challenge);

            lock (_cancelLock)
            {
                // Once cancelled, every challenge is answered ABORT before any other check runs.
                if (_cancel) return "ABORT";
            }

            // A warning does not stop processing. The translated text, when not empty, goes out as
            // a status update, and the same challenge is still checked for fatal errors and tokens
            // below.
            if (Zalvitec.Common.ErrorHandler.ErrorHandlerBase.IsWarning(challenge))
            {
                var translatedMessage = BackEndToolsErrorHandler.Get().TranslateToWarning(challenge);
                if (!string.IsNullOrEmpty(translatedMessage))
                {
                    ManualStatusUpdate(translatedMessage);
                }
            }

            if (Zalvitec.Common.ErrorHandler.ErrorHandlerBase.IsFatal(challenge))
            {
                throw new RestoreCommandException(BackEndToolsErrorHandler.Get().TranslateToError(challenge));
            }

            if (challenge.ToLower().Contains("status daemon couldn't bind"))
                throw BackEndToolsErrorHandler.Get().Translate("monitor_cant_bind", new StatusDaemonBindException(challenge));

            // ExpectedOutput comes from the base class. The first STATUS-READY or info: match
            // decides the reply, and a challenge with neither yields null.
            var matches = ExpectedOutput.Matches(challenge);
            foreach (Match m in matches)
            {
                var name = m.Groups["name"].Value.Trim();
                Logger.Get().WriteDebug(string.Format(">>>>> {0}", m.Value.Trim()));
                switch (name)
                {
                    case "STATUS-READY":
                        return RespondToSTATUSREADY();

                    case "info:":
                        return "READY";
                }
            }

            return null;
        }

        public override string Build(IShellEscaper escaper)
        {
            var buffer = new StringBuilder(base.Build(escaper));
            buffer.Append("restore");
            AddDebugParameter(ref buffer);
            // -b is always written, even when TargetDevice is empty, while -o is only written when
            // TargetPath is set.
            buffer.AppendFormat(" -b {0}", escaper.Escape(TargetDevice));
            if (!string.IsNullOrEmpty(TargetPath))
                buffer.AppendFormat(" -o {0}", escaper.Escape(TargetPath));

            if (StatusEnabled && StatusMonitor != null)
                buffer.AppendFormat(" {0}", StatusMonitor.BuildCommandParameter());

            if (WriteIncrementalChangesOnly)
                buffer.AppendFormat(" -i");

            if (Truncate)
                buffer.AppendFormat(" -t");

            if (DoNotWriteAllZeroBlocks)
                buffer.AppendFormat(" -Z");

            // Non-blackboxed repositories need the repository path as -e. A null path throws
            // before any command text is returned, but an empty string passes.
            if (!IsRepositoryBlackboxed)
            {
                if (FriendlyRepoFilePath == null)
                    throw new Zalvitec.Common.Exceptions.ArgumentBlankStringException("FriendlyRepoFilePath");

                buffer.AppendFormat(" -e {0}", escaper.Escape(FriendlyRepoFilePath));
            }

            // For example, "<prefix>restore -b <device> -o <path> -i -e <repo> <uuid>" with only
            // incremental set and status off.
            buffer.AppendFormat(" {0}", TargetZalvitecArchiveUuid);

            return buffer.ToString();
            // ShellCommandRestore.Build()
        }

        public override object Parse(string output)
        {
            lock (_cancelLock)
            {
                // After a cancel, output is not checked for fatal errors and an empty string is
                // returned.
                if (_cancel) return string.Empty;
            }

            if (Zalvitec.Common.ErrorHandler.ErrorHandlerBase.IsFatal(output))
            {
                throw new RestoreCommandException(output);
            }

            return output;
        }

        public event EventHandler<ShellCommandCancelEventArgs> OnCancel;

        public IShell Shell { get; set; }

        public void Cancel()
        {
            lock (_cancelLock)
            {
                _cancel = true;
            }

            // Raised after the lock is released, with null event args, so handlers must not rely
            // on an args object.
            if (OnCancel != null)
                OnCancel(this, null);
        }

        #endregion Methods
    }
}
