/*
 * Drives one backup process over a shell for a list of disks, answering its prompts one disk at a
 * time. Build composes the opening command line and picks the escaper that later replies reuse, so
 * Build must run before Respond. Respond checks each prompt for warnings and fatal errors, then
 * answers every recognized keyword. DONE advances _currentTargetDeviceIndex, so the same session
 * moves on to the next disk until the last one gets QUIT. The PhaseChanged callback can veto
 * WRITING, PREPARE and COMMIT. Cancel sets a flag under a lock that turns the next reply into an
 * abort, and Parse finally checks the whole output for DONE and returns Results.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Zalvitec.BET.Arguments;
using Zalvitec.BET.ESXHost.Types;
using Zalvitec.BET.PhysicalAppliance;
using Zalvitec.BET.Properties;
using Zalvitec.BET.ReturnTypes;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Common.ErrorHandler.BET;
using Zalvitec.Common.Exceptions;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Windows;
using Zalvitec.Logging;
using Zalvitec.Shell.Arguments;
using Zalvitec.Shell.Interfaces;
using Microsoft.Win32;
using System.Text.RegularExpressions;

namespace Zalvitec.BET.ESXHost.Commands
{
    #region Classes

    public class ShellCommandVmbatchBackup : ShellRepositoryCommand, ICancelableCommand
    {
        /// <summary>
        /// Returning false vetoes a phase: for WRITING, PREPARE and COMMIT the answer to that
        /// prompt is then left empty.
        /// </summary>
        public delegate bool PhaseChangedDelegate(PhaseChangedEventArgs eventArgs);

        /// <summary>
        /// Captures the number after "SIZE", one digit and a space; for example "SIZE 0 1048576"
        /// yields 1048576 as the original size.
        /// </summary>
        private const string REGEX_ORIGINALSIZE = @"SIZE\s\d\s(?<OriginalSize>[0-9]*)";
        /// <summary>
        /// Captures the output size from a "SIZE ARCHIVE &lt;n&gt;" line; RespondToSize tries this
        /// only when the original-size pattern did not match.
        /// </summary>
        private const string REGEX_OUTPUTARCHIVESIZE = @"SIZE\sARCHIVE\s(?<OutputSize>[0-9]*)";
        private const string REGEX_OUTPUTOTHERSIZE = @"SIZE\sOTHER\s(?<OutputSize>[0-9]*)";
        private const string REGEX_NEWSIZE = @"SIZE\sINCREMENT\s(?<OutputSize>[0-9]*)";

        /// <summary>
        /// Set by Cancel and read by Respond, both only while holding _cancelLock.
        /// </summary>
        private bool _cancel;
        /// <summary>
        /// Index into Disks, and in step with it into FriendlyRepoFileName, for the disk being
        /// backed up; only RespondToDone advances it and Reset returns it to 0.
        /// </summary>
        private int _currentTargetDeviceIndex;
        /// <summary>
        /// Chosen in Build and reused by RespondToVmbatchReady whenever a disk's arguments are
        /// sent.
        /// </summary>
        private IShellEscaper _escaper;
        private TranslatorTypes _translatorType;
        private string _lastResponse;
        private readonly object _cancelLock = new object();

        /// <summary>
        /// Raised on each disk's WRITING prompt, before that disk's FileUuid is set.
        /// </summary>
        public EventHandler<ShellCommandVmbatchBackupEventArgs> BackupTaskStarted;
        /// <summary>
        /// Raised on each disk's DONE prompt, after the DONE phase callback and before the command
        /// moves to the next disk.
        /// </summary>
        public EventHandler<ShellCommandVmbatchBackupEventArgs> BackupTaskEnded;

        public event EventHandler<ShellCommandCancelEventArgs> OnCancel;

        /// <summary>
        /// Disks must exist before Reset runs, because Reset calls Reset on every disk in the list.
        /// </summary>
        public ShellCommandVmbatchBackup(ShellCommandBinaryBase.StatusMonitorTypes statusType, bool isRepositoryBlackboxed)
            : base(statusType, isRepositoryBlackboxed)
        {
            Disks = new List<Disk>();
            Reset();
        }

        public bool DoNotUseVmBatch { get; set; }

        public List<Disk> Disks { get; set; }

        public BackupTypes BackupType { get; set; }

        public BackupResults Results { get; private set; }

        public PhaseChangedDelegate PhaseChanged { get; set; }

        /// <summary>
        /// Setting this also overwrites BlockSize through DeriveBlockSize, so a different BlockSize
        /// has to be set after TranslatorType.
        /// </summary>
        public TranslatorTypes TranslatorType
        {
            get { return _translatorType; }
            set
            {
                _translatorType = value;
                DeriveBlockSize();
            }
        }

        public IShell Shell { get; set; }

        /// <summary>
        /// With an empty Disks list this indexer throws ArgumentOutOfRangeException, so any prompt
        /// that touches the current disk needs at least one disk.
        /// </summary>
        private Disk CurrentDisk
        {
            get { return Disks[_currentTargetDeviceIndex]; }
        }

        /// <summary>
        /// Joins each disk's target parameter with a trailing "; ", so two disks give "Backup [a;
        /// b; ]"; a disk without a target device adds an empty entry.
        /// </summary>
        public override string ToString()
        {
            string devices = string.Empty;
            Disks.ForEach(disk => devices += string.Format("{0}; ", disk.ToString()));
            return string.Format("Backup [{0}]", devices);
        }

        /// <summary>
        /// Composes the opening command line: the base prefix, then the flags in a fixed order,
        /// then translator and block size.
        /// </summary>
        public override string Build(IShellEscaper escaper)
        {
            StringBuilder commandLine = new StringBuilder();

            // Windows and physical-appliance escapers are swapped for the vmbatch escaper, which
            // also doubles backslash-colon; the chosen escaper is kept for later replies.
            if (escaper is WindowsShellCommandEscaper || escaper is PhysicalApplianceEscaper)
                _escaper = new WindowsShellCommandVmbatchEscaper();
            else
                _escaper = escaper;

            // The physical appliance gets no base prefix.
            if (!(escaper is PhysicalApplianceEscaper))
                commandLine.Append(base.Build(_escaper));

            commandLine.Append("backup");
            if (!DoNotUseVmBatch)
                commandLine.Append(" -V");

            ShellCommandBET.AddDebugParameter(ref commandLine);
            commandLine.Append(" -c");

            if (DoesRepositoryRequiresSmallFiles)
                commandLine.Append(" -x");

            commandLine.Append(" -a md5");

            if (!string.IsNullOrEmpty(TargetPath))
                commandLine.AppendFormat(" -o {0}", _escaper.Escape(TargetPath));

            switch (BackupType)
            {
                case BackupTypes.Full:
                    commandLine.Append(" -f");
                    break;
                case BackupTypes.IncrementalOrDifferential:
                    commandLine.Append(" -i");
                    break;
            }

            // A repository that is not blackboxed needs a file path for -e; an empty one throws
            // here instead of producing a command.
            if (!IsRepositoryBlackboxed)
            {
                if (string.IsNullOrEmpty(FriendlyRepoFilePath))
                    throw new ArgumentBlankStringException("FriendlyRepoFilePath");
                commandLine.AppendFormat(" -e {0}", _escaper.Escape(FriendlyRepoFilePath));
            }

            // Single translators map directly; combined flags fall to default, where only AES with
            // GZIP or AES with LZO add an option and any other combination adds none.
            switch (TranslatorType)
            {
                case TranslatorTypes.AES:
                    commandLine.Append(" -t 'aes'");
                    break;
                case TranslatorTypes.GZIP:
                    commandLine.Append(" -t 'gzip'");
                    break;
                case TranslatorTypes.LZO:
                    commandLine.Append(" -t 'lzo'");
                    break;
                default:
                    if (TranslatorType == (TranslatorTypes.AES | TranslatorTypes.GZIP))
                        commandLine.Append(" -t 'gzip|aes'");
                    else if (TranslatorType == (TranslatorTypes.AES | TranslatorTypes.LZO))
                        commandLine.Append(" -t 'lzo|aes'");
                    break;
            }

            // BlockSize is multiplied by 1024: AES gives 4096, so " -k 4194304"; GZIP gives 256,
            // so " -k 262144".
            commandLine.AppendFormat(" -k {0}", BlockSize * 1024);

            // Without vmbatch there is no VMBATCHREADY prompt, so the first disk's -b and -n
            // arguments go straight onto this line, starting with a space instead of "RUN".
            if (!DoNotUseVmBatch)
                ShellCommandBET.AddDebugParameter(ref commandLine);
            else
                commandLine.Append(RespondToVmbatchReady());

            return commandLine.ToString();
        }

        /// <summary>
        /// Answers one chunk of process output; several keyword matches in one chunk give several
        /// answers joined by CRLF.
        /// </summary>
        public override string Respond(string challenge)
        {
            // A pending cancel overrides everything else. The answer is CANCEL when the output
            // contains COMMAND_NOT_FOUND; otherwise it is ABORT, prefixed with PASS when vmbatch
            // is in use.
            lock (_cancelLock)
            {
                if (_cancel)
                {
                    if (challenge.Contains("COMMAND_NOT_FOUND"))
                        return "CANCEL";
                    return DoNotUseVmBatch ? "ABORT" : "PASS ABORT";
                }
            }

            // Warnings only update the status, but the error check throws, so a fatal prompt is
            // never answered.
            RespondCheckForWarnings(challenge);
            RespondCheckForErrors(challenge);

            string response = string.Empty;
            // Each match supplies a keyword in the name group and its argument in the value group;
            // an unknown keyword is passed to the base class together with the whole challenge.
            MatchCollection matches = ShellCommandBinaryBase.ExpectedOutput.Matches(challenge);
            foreach (Match match in matches)
            {
                string name = match.Groups["name"].Value.Trim();
                string value = match.Groups["value"].Value.Trim();
                string answer;

                switch (name)
                {
                    case "VMBATCHREADY":
                        answer = RespondToVmbatchReady();
                        break;
                    case "CHILDPIDS":
                        answer = RespondToChildpids(value);
                        break;
                    case "STATUS-READY":
                        answer = RespondToStatusReady();
                        break;
                    case "WRITING":
                        answer = RespondToWriting(value);
                        break;
                    case "SIZE":
                        // The SIZE handler needs the full matched text, not just the value group,
                        // to tell the kinds of size apart.
                        answer = RespondToSize(match.Value.Trim());
                        break;
                    case "PREPARE":
                        answer = RespondToPrepare();
                        break;
                    case "COMMIT":
                        answer = RespondToCommit();
                        break;
                    case "DONE":
                        answer = RespondToDone();
                        break;
                    case "info:":
                        answer = "READY";
                        break;
                    default:
                        answer = base.Respond(challenge);
                        break;
                }

                // An empty answer, such as a vetoed phase, adds nothing. Answers READY and PASS
                // READY combine to "READY\r\nPASS READY".
                if (answer != string.Empty)
                {
                    response = response == string.Empty ? answer : response + string.Format("\r\n{0}", answer);
                    // Replies to info: lines are not logged.
                    if (name != "info:")
                    {
                        Logger.Get().WriteDebug(string.Format(">>>>> {0} | Command: {1}", match.Value.Trim(), ID));
                        Logger.Get().WriteDebug(string.Format("<<<<< {0} | Command: {1}", answer, ID));
                    }
                }
            }

            return _lastResponse = response;
        }

        /// <summary>
        /// Fatal output throws with the raw output as its message. Otherwise the run counts as
        /// successful only if DONE appears somewhere in the output.
        /// </summary>
        public override object Parse(string output)
        {
            if (ErrorHandlerBase.IsFatal(output))
                throw new BackupCommandException(output);
            if (string.IsNullOrEmpty(output) || !output.Contains("DONE"))
                throw new BackupCommandException("Backup process had an unexpected failure.");
            return Results;
        }

        /// <summary>
        /// Status and message are set under the same lock as the flag, so Respond sees all three
        /// together; OnCancel is raised outside the lock with null event arguments.
        /// </summary>
        public void Cancel()
        {
            lock (_cancelLock)
            {
                _cancel = true;
                Results.Status = BackupResults.StatusType.Canceled;
                Results.Message = "The operation was cancelled.";
            }

            if (OnCancel != null)
                OnCancel(this, null);
        }

        /// <summary>
        /// Prepares another run: clears the cancel flag, restarts at the first disk, creates fresh
        /// Results and resets every disk's UUIDs and sizes.
        /// </summary>
        public void Reset()
        {
            _cancel = false;
            _currentTargetDeviceIndex = 0;
            Results = new BackupResults();
            Disks.ForEach(disk => disk.Reset());
        }

        private void RespondCheckForWarnings(string challenge)
        {
            if (ErrorHandlerBase.IsWarning(challenge))
            {
                string warning = BackEndToolsErrorHandler.Get().TranslateToWarning(challenge);
                if (!string.IsNullOrEmpty(warning))
                    ManualStatusUpdate(warning);
            }
        }

        /// <summary>
        /// Only a BackupCommandException is caught. If its message contains "permission denied" and
        /// the local NTLM level is 5, it is replaced by a message naming the current disk's target
        /// device; otherwise it is rethrown unchanged.
        /// </summary>
        private void RespondCheckForErrors(string challenge)
        {
            try
            {
                if (ErrorHandlerBase.IsFatal(challenge))
                    throw new BackupCommandException(BackEndToolsErrorHandler.Get().TranslateToError(challenge));

                // Status daemon bind failures are matched without regard to case and translated to
                // their own error.
                if (challenge.ToLower().Contains("status daemon couldn't bind"))
                    throw BackEndToolsErrorHandler.Get().Translate("monitor_cant_bind", new StatusDaemonBindException(challenge));
            }
            catch (BackupCommandException ex)
            {
                if (ex.Message.ToLower().Contains("permission denied") && NtlmCompatibilityNotSet())
                    throw new BackupCommandException(string.Format("Backup: {0} failed.\r\n{1}", CurrentDisk.TargetDevice, Resource.ErrorNtlmCompatibilityNotSet));
                throw;
            }
        }

        /// <summary>
        /// Reads the local LSA value LMCompatibilityLevel; if reading or casting it throws,
        /// LMCompatibility is tried instead. A missing key or any other failure counts as level 0,
        /// and only level 5 returns true.
        /// </summary>
        private static bool NtlmCompatibilityNotSet()
        {
            int level;
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Lsa\");
                if (key == null)
                {
                    level = 0;
                }
                else
                {
                    try
                    {
                        level = (int)key.GetValue("LMCompatibilityLevel");
                    }
                    catch
                    {
                        level = (int)key.GetValue("LMCompatibility");
                    }
                }
            }
            catch
            {
                level = 0;
            }
            return level == 5;
        }

        /// <summary>
        /// Builds one disk's arguments: target device and repository file name for the current
        /// index, a status port, an optional filter file, and for incremental runs the parent UUID
        /// in hyphenated form. With vmbatch and no status or filter the result is "RUN -b
        /// &lt;device&gt; -n &lt;name&gt;".
        /// </summary>
        private string RespondToVmbatchReady()
        {
            string response = string.Empty;
            if (!DoNotUseVmBatch)
                response = "RUN";

            response += string.Format(" -b {0} -n {1}",
                _escaper.Escape(CurrentDisk.TargetDevice.BuildCommandParameter()),
                _escaper.Escape(FriendlyRepoFileName[_currentTargetDeviceIndex]));

            // Each disk gets a newly assigned port; RespondToDone stops the previous one before
            // the next disk starts.
            if (StatusEnabled && StatusMonitor != null)
            {
                StatusMonitor.AssignNewPort();
                response += string.Format("{0}", StatusMonitor.BuildCommandParameter());
            }

            if (!CurrentDisk.FilterFile.IsEmpty())
                response += string.Format(" -F 'phys:{0}'", CurrentDisk.FilterFile.FileName);

            if (BackupType == BackupTypes.IncrementalOrDifferential)
                response += string.Format(" -p {0}", CurrentDisk.ParentUuid.ToString("D"));

            return response;
        }

        /// <summary>
        /// Adds each space-separated integer once: "12 34 12 x" adds 12 and 34 and skips the rest.
        /// The answer is always READY.
        /// </summary>
        private string RespondToChildpids(string matchValue)
        {
            if (!string.IsNullOrEmpty(matchValue))
            {
                string[] pids = matchValue.Split(' ');
                foreach (string pid in pids)
                {
                    int processId;
                    if (int.TryParse(pid, out processId) && !ChildProcessIds.Contains(processId))
                        ChildProcessIds.Add(processId);
                }
            }
            return "READY";
        }

        /// <summary>
        /// PhaseChanged must be assigned before prompts arrive; here its result is ignored and the
        /// status reply is sent regardless.
        /// </summary>
        private string RespondToStatusReady()
        {
            string response = RespondToSTATUSREADY();
            PhaseChanged(new PhaseChangedEventArgs(ID, CurrentDisk.FileUuid, Phases.STATUS));
            return response;
        }

        /// <summary>
        /// The WRITING value must parse as a Guid, or the Guid constructor throws. It becomes the
        /// disk's FileUuid, used in every later phase event for that disk.
        /// </summary>
        private string RespondToWriting(string matchValue)
        {
            if (BackupTaskStarted != null)
                BackupTaskStarted(this, new ShellCommandVmbatchBackupEventArgs(CurrentDisk, _currentTargetDeviceIndex));

            CurrentDisk.FileUuid = new Guid(matchValue);
            if (!PhaseChanged(new PhaseChangedEventArgs(ID, CurrentDisk.FileUuid, Phases.WRITING)))
                return string.Empty;

            return DoNotUseVmBatch ? "READY" : "PASS READY";
        }

        /// <summary>
        /// Only the first matching pattern applies; any other SIZE line is ignored but still
        /// answered with READY.
        /// </summary>
        private string RespondToSize(string matchText)
        {
            if (Regex.IsMatch(matchText, REGEX_ORIGINALSIZE))
                CurrentDisk.OriginalSize = long.Parse(Regex.Match(matchText, REGEX_ORIGINALSIZE).Groups["OriginalSize"].Value);
            else if (Regex.IsMatch(matchText, REGEX_OUTPUTARCHIVESIZE))
                CurrentDisk.OutputSize = long.Parse(Regex.Match(matchText, REGEX_OUTPUTARCHIVESIZE).Groups["OutputSize"].Value);

            return "READY";
        }

        /// <summary>
        /// If PhaseChanged vetoes, the answer is empty and nothing is sent for this prompt; COMMIT
        /// below follows the same rule and answers COMMITTED.
        /// </summary>
        private string RespondToPrepare()
        {
            if (!PhaseChanged(new PhaseChangedEventArgs(ID, CurrentDisk.FileUuid, Phases.PREPARE)))
                return string.Empty;

            return DoNotUseVmBatch ? "PREPARED" : "PASS PREPARED";
        }

        private string RespondToCommit()
        {
            if (!PhaseChanged(new PhaseChangedEventArgs(ID, CurrentDisk.FileUuid, Phases.COMMIT)))
                return string.Empty;

            return DoNotUseVmBatch ? "COMMITTED" : "PASS COMMITTED";
        }

        /// <summary>
        /// With three disks, DONE at index 0 or 1 stops the status port, moves to the next disk and
        /// replies with that disk's RUN line; DONE at index 2 replies QUIT.
        /// </summary>
        private string RespondToDone()
        {
            PhaseChanged(new PhaseChangedEventArgs(ID, CurrentDisk.FileUuid, Phases.DONE));

            if (BackupTaskEnded != null)
                BackupTaskEnded(this, new ShellCommandVmbatchBackupEventArgs(CurrentDisk, _currentTargetDeviceIndex));

            if (_currentTargetDeviceIndex == Disks.Count - 1)
                return "QUIT";

            StopStatusPort();
            _currentTargetDeviceIndex++;
            return RespondToVmbatchReady();
        }

        /// <summary>
        /// AES and no translation use 4096; every other value, including combined flags such as AES
        /// with GZIP, uses 256.
        /// </summary>
        private void DeriveBlockSize()
        {
            switch (_translatorType)
            {
                case TranslatorTypes.AES:
                    BlockSize = 4096;
                    break;
                case TranslatorTypes.None:
                    BlockSize = 4096;
                    break;
                case TranslatorTypes.GZIP:
                    BlockSize = 256;
                    break;
                case TranslatorTypes.LZO:
                    BlockSize = 256;
                    break;
                default:
                    BlockSize = 256;
                    break;
            }
        }

        /// <summary>
        /// Holds the per-disk inputs (target, filter, parent) and the outputs filled in during the
        /// run (FileUuid and the sizes).
        /// </summary>
        public class Disk
        {
            private string _changeID;

            public Disk()
            {
                Reset();
            }

            public ITargetDevice TargetDevice { get; set; }

            public string ScsiID { get; set; }

            public Guid DiskId { get; set; }

            public FilterFileData FilterFile { get; set; }

            public Guid ParentUuid { get; set; }

            /// <summary>
            /// Reads as "*" when nothing, or an empty string, was set.
            /// </summary>
            public string ChangeID
            {
                get { return !string.IsNullOrEmpty(_changeID) ? _changeID : "*"; }
                set { _changeID = value; }
            }

            public Guid FileUuid { get; set; }

            public long OriginalSize { get; set; }

            public long OutputSize { get; set; }

            public string FriendlyName { get; set; }

            /// <summary>
            /// Clears only the run outputs and ParentUuid; target, IDs, filter, change ID and name
            /// are kept.
            /// </summary>
            public void Reset()
            {
                ParentUuid = Guid.Empty;
                FileUuid = Guid.Empty;
                OriginalSize = 0;
                OutputSize = 0;
            }

            public override string ToString()
            {
                if (TargetDevice == null)
                    return string.Empty;
                return TargetDevice.BuildCommandParameter();
            }
        }
    }

    /// <summary>
    /// Carries the disk and its position in Disks to BackupTaskStarted and BackupTaskEnded.
    /// </summary>
    public class ShellCommandVmbatchBackupEventArgs : EventArgs
    {
        public ShellCommandVmbatchBackupEventArgs(ShellCommandVmbatchBackup.Disk disk, int diskIndex)
        {
            Disk = disk;
            DiskIndex = diskIndex;
        }

        public ShellCommandVmbatchBackup.Disk Disk { get; private set; }

        public int DiskIndex { get; private set; }
    }

    /// <summary>
    /// Applies the Windows escaping and then doubles each backslash-colon in the escaped text, so
    /// "a\:b" becomes "a\\:b".
    /// </summary>
    public class WindowsShellCommandVmbatchEscaper : WindowsShellCommandEscaper
    {
        public override string Escape(string shellCommandText)
        {
            string escaped = base.Escape(shellCommandText);
            return escaped.Replace(@"\:", @"\\:");
        }
    }

    #endregion Classes
}
