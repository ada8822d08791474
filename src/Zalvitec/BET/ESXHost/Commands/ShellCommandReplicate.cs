/*
 * Builds and drives the replicate command for an ESX host, and turns its output into results or
 * typed failures. Build joins the base prefix, the word replicate and the optional debug, status,
 * force, block size, hash and throttle options. While the command runs, Respond reacts to each
 * challenge: it raises OnRehash for repl_rehash and calls RespondToSTATUSREADY for status-ready
 * prompts. Parse checks the final output for known failure text before handing it to
 * ReplicationResults.Parse. Cancel only raises OnCancel. The nested path types turn a disk's
 * physical path and stub path into source, target, filter and vix: argument strings.
 */
#region Auto-generated Class


#endregion

#region Using Directives

using Zalvitec.Common.FileSystem;
using Zalvitec.Shell.Interfaces;
using System;
using System.Collections.Generic;
using Zalvitec.Common.ErrorHandler.BET;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.Utilities;
using Zalvitec.Logging;
using Zalvitec.Shell.Arguments;
using Zalvitec.BET.ReturnTypes;
using System.Text;
using System.Text.RegularExpressions;
using Zalvitec.Shell.Commands;
using Zalvitec.ixleVanExternals.Localization.Properties;

#endregion

namespace Zalvitec.BET.ESXHost.Commands
{
    /// <summary>
    /// Perform a replication task
    /// </summary>
    public class ShellCommandReplicate : ShellCommandBET, ICancelableCommand, IInputableCommand
    {
        #region Private Fields (4)

        /// <summary>
        /// Compiled form of REGEX_REPLICATION_EXPECTPATTERN, used by Respond to scan challenges.
        /// ExpectPattern returns the string constant, so the two must hold the same pattern text.
        /// </summary>
        private static readonly Regex ReplicationExpectedOutput =
            new Regex("(?<name>STATUS-READY|repl_rehash|PROG\\.*)",
                RegexOptions.Multiline | RegexOptions.Compiled);

        public const string UNDO_SCRIPT_FILENAME = "vzundo-script";

        private const string REGEX_REPLICATION_EXPECTPATTERN = "(?<name>STATUS-READY|repl_rehash|PROG\\.*)";

        /// <summary>
        /// Backing delegate for OnRehash. It changes only through the compare-and-swap accessors
        /// below and is invoked by RespondToReplRehash.
        /// </summary>
        private EventHandler OnRehashEvent;

        /// <summary>
        /// Backing delegate for OnCancel. It changes only through its compare-and-swap accessors
        /// and is invoked by Cancel.
        /// </summary>
        private EventHandler<ShellCommandCancelEventArgs> OnCancelEvent;

        #endregion Private Fields

        #region Constructors (1)

        /// <summary>
        /// Constructor
        /// </summary>
        public ShellCommandReplicate(ShellCommandBinaryBase.StatusMonitorTypes statusType) : base(statusType)
        {
        }

        #endregion Constructors

        #region Properties (5)

        /// <summary>
        /// Content Signature Algorithm
        /// </summary>
        public string HashAlgorithm
        {
            get;
            set;
        }

        /// <summary>
        /// Should a full Replication be performed
        /// </summary>
        public bool ForceFull
        {
            get;
            set;
        }

        /// <summary>
        /// Emitted as -k only when greater than zero, so zero or a negative value leaves throttling
        /// off the command line.
        /// </summary>
        public long KilobyteThrottle
        {
            get;
            set;
        }

        /// <summary>
        /// Emitted as -b only when greater than zero. Zero is the unset value.
        /// </summary>
        public long BlockSizeInBytes
        {
            get;
            set;
        }

        /// <summary>
        /// Injects data into stdin, follows 'ls' component of the replication string
        /// </summary>
        public string InputString
        {
            get;
            set;
        }

        #endregion Properties

        #region Methods (6)

        // Public Methods (4)

        public override string Build(IShellEscaper escaper)
        {
            // replicate is appended directly after the base prefix with no separator, so any
            // spacing has to come from base.Build.
            var buffer = new StringBuilder(base.Build(escaper));
            buffer.Append("replicate");

            // Options are gathered separately, and each adds its own leading space. The final
            // format adds one more space, so with debug and status off, ForceFull true and
            // BlockSizeInBytes 65536, the tail reads "replicate  -f -b 65536" with two spaces
            // before -f.
            var parameters = new StringBuilder();
            AddDebugParameter(ref parameters);
            // The status option needs both StatusEnabled and a non-null monitor. Its text is
            // appended exactly as BuildCommandParameter returns it, with no added space.
            if (StatusEnabled)
                if (StatusMonitor != null) parameters.AppendFormat("{0}", StatusMonitor.BuildCommandParameter());
            if (ForceFull)
                parameters.Append(string.Format(" -f"));
            if (BlockSizeInBytes > 0L)
                parameters.Append(string.Format(" -b {0}", BlockSizeInBytes));
            // A null or empty HashAlgorithm leaves -a off, so the tool's own default applies.
            if (!string.IsNullOrEmpty(HashAlgorithm))
                parameters.Append(string.Format(" -a {0}", HashAlgorithm));
            if (KilobyteThrottle > 0L)
                parameters.Append(string.Format(" -k {0}", KilobyteThrottle));

            var buf = new StringBuilder(string.Format("{0} {1}", buffer, parameters));
            return buf.ToString();
        }

        public override object Parse(string output)
        {
            // The base result is not used, but an exception thrown by base.Parse still propagates
            // before any check here.
            base.Parse(output);
            Logger.Get().WriteDebug("ShellCommandReplicate::Parse -> Output: ", output);
            // Matched case-sensitively with Contains, unlike the later checks, which use
            // OrdinalIgnoreCase.
            if (output.Contains("WARNING: REMOTE HOST IDENTIFICATION HAS CHANGED"))
            {
                throw new ReplicateCommandException(
                    String.Format(ixleVanExternalsCommonStrings.Replicatefailed, output));
            }
            
            // Checks run top to bottom and the first hit throws. Only output that passes all of
            // them reaches ReplicationResults.Parse.
            if (output.IndexOf ("bind status daemon couldn't bind", StringComparison.OrdinalIgnoreCase) > -1)
                throw new StatusDaemonBindException (output);

            if (output.IndexOf("packet_timeout", StringComparison.OrdinalIgnoreCase) > -1)
            {
                throw new ReplicateCommandPacketTimeoutException(
                    String.Format(ixleVanExternalsCommonStrings.Replicatepackettimedout, ixleVanExternalsCommonStrings.errorjobfailedbecause, GetErrorMsg(output)));
            }
                
            if (output.IndexOf("config_timeout", StringComparison.OrdinalIgnoreCase) > -1)
            {
                throw new ReplicateCommandConfigTimeoutException(
                    String.Format(ixleVanExternalsCommonStrings.Replicateconfigtimedout, GetErrorMsg(output)));
            }

            // Output that ErrorHandlerBase.IsRetry classes as a retry and that mentions bind in
            // any case becomes a bind failure. Retry output mentioning neither bind nor timedout
            // falls through to the fatal check.
            if (Zalvitec.Common.ErrorHandler.ErrorHandlerBase.IsRetry(output) &&
                output.IndexOf("bind", StringComparison.OrdinalIgnoreCase) > -1)
            {
                throw new StatusDaemonBindException(output);
            }

            if (Zalvitec.Common.ErrorHandler.ErrorHandlerBase.IsRetry(output) &&
                output.IndexOf("timedout", StringComparison.OrdinalIgnoreCase) > -1)
            {
                throw new ReplicateCommandException(String.Format(ixleVanExternalsCommonStrings.Replicatefailed, GetErrorMsg(output)));
            }

            // Either a fatal classification or a segmentation fault anywhere in the text fails the
            // replication, using the message GetErrorMsg extracts.
            if (Zalvitec.Common.ErrorHandler.ErrorHandlerBase.IsFatal(output) ||
                output.IndexOf("segmentation fault", StringComparison.OrdinalIgnoreCase) > -1)
            {
                throw new ReplicateCommandException(String.Format(ixleVanExternalsCommonStrings.Replicatefailed, GetErrorMsg(output)));
            }
            return ReplicationResults.Parse(output);
        }

        /// <summary>
        /// Failures in the challenge throw. Otherwise every recognised token is handled in order,
        /// and the reply is a single space unless a PROG match returns null first.
        /// </summary>
        public override string Respond(string challenge)
        {

            Logger.Get().WriteDebug("[TaskLog] - ShellCommandReplicate.Respond: challenge = " + challenge);

            // Lowercased once for the Contains checks below. The fatal check and the regex scan
            // still see the original casing.
            string challengeLowerCase = challenge.ToLower();

            if (Zalvitec.Common.ErrorHandler.ErrorHandlerBase.IsFatal(challenge) ||
                challengeLowerCase.Contains("segmentation fault"))
            {
                throw new ReplicateCommandException(challenge);
            }

            // The bind exception is passed through Translate with the monitor_cant_bind key, and
            // whatever Translate returns is what gets thrown.
            if (challengeLowerCase.Contains("status daemon couldn't bind"))
                throw BackEndToolsErrorHandler.Get().Translate("monitor_cant_bind",
                    new StatusDaemonBindException(challenge));

            var matches = ReplicationExpectedOutput.Matches(challenge);

            if (matches.Count == 0)
            {
                Logger.Get()
                    .WriteDebug("[TaskLog] - ShellCommandReplicateCommand: No matches on ReplicationExpectedOutput found.");
            }

            // Matches are handled left to right. A challenge holding repl_rehash and then
            // STATUS-READY raises OnRehash before calling RespondToSTATUSREADY, whose return value
            // is not used as the reply here.
            foreach (Match m in matches)
            {
                var name = m.Groups["name"].Value.Trim();
                Logger.Get().WriteDebug(string.Format(">>>>> {0}", m.Value.Trim()));
                switch (name)
                {
                    case "repl_rehash":
                        RespondToReplRehash();
                        break;

                    case "STATUS-READY":
                        RespondToSTATUSREADY();
                        break;

                    // Reached only when the trimmed capture is exactly PROG. It stops the scan at
                    // once, skips any later matches and replies null instead of a space.
                    case "PROG":
                        return null;
                }
            }
            // Default reply, also sent when the challenge matched nothing.
            return " ";
        }

        /// <summary>
        /// Returns the same text the compiled ReplicationExpectedOutput was built from.
        /// </summary>
        public override string ExpectPattern()
        {
            return REGEX_REPLICATION_EXPECTPATTERN;
        } // ExpectPattern()

        // Private Methods (2)

        private void RespondToReplRehash()
        {
            // With no subscribers, a repl_rehash token is simply ignored.
            if (OnRehashEvent == null)
                return;

            OnRehashEvent(this, new EventArgs());
        }

        #endregion Methods

        #region Events

        /// <summary>
        /// Adds and removes handlers without a lock. Each pass reads the current delegate, builds
        /// the combined or reduced one, and stores it with CompareExchange only if the field still
        /// holds what was read. If another thread changed the field in between, the loop retries
        /// with the newer value so no change is lost.
        /// </summary>
        public event EventHandler OnRehash
        {
            add
            {
                EventHandler handler = this.OnRehashEvent;
                EventHandler handler2;
                do
                {
                    handler2 = handler;
                    EventHandler value2 = (EventHandler) Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.OnRehashEvent, value2,
                        handler2);
                } while (handler != handler2);
            }

            remove
            {
                EventHandler handler = this.OnRehashEvent;
                EventHandler handler2;
                do
                {
                    handler2 = handler;
                    EventHandler value2 = (EventHandler) Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.OnRehashEvent, value2,
                        handler2);
                } while (handler != handler2);
            }
        }

        /// <summary>
        /// Same compare-and-swap loop as OnRehash, applied to the cancel delegate.
        /// </summary>
        public event EventHandler<ShellCommandCancelEventArgs> OnCancel
        {
            add
            {
                EventHandler<ShellCommandCancelEventArgs> handler = this.OnCancelEvent;
                EventHandler<ShellCommandCancelEventArgs> handler2;
                do
                {
                    handler2 = handler;
                    EventHandler<ShellCommandCancelEventArgs> value2 = (EventHandler<ShellCommandCancelEventArgs>) Delegate.Combine(handler2, value);
                    handler =
                        System.Threading.Interlocked.CompareExchange<EventHandler<ShellCommandCancelEventArgs>>(
                            ref this.OnCancelEvent, value2, handler2);
                } while (handler != handler2);
            }
            remove
            {
                EventHandler<ShellCommandCancelEventArgs> handler = this.OnCancelEvent;
                EventHandler<ShellCommandCancelEventArgs> handler2;
                do {
                    handler2 = handler;
                    EventHandler<ShellCommandCancelEventArgs> value2 = (EventHandler<ShellCommandCancelEventArgs>) Delegate.Remove(handler2, value);
                    handler =
                        System.Threading.Interlocked.CompareExchange<EventHandler<ShellCommandCancelEventArgs>>(
                            ref this.OnCancelEvent, value2, handler2);
                } while (handler != handler2);
            }
        }

        /// <summary>
        /// Handed to OnCancel subscribers inside ShellCommandCancelEventArgs. It is whatever was
        /// last assigned, including null.
        /// </summary>
        public IShell Shell { get; set; }

        /// <summary>
        /// Does nothing beyond raising OnCancel with the current Shell. With no subscribers, a
        /// cancel leaves the running command untouched.
        /// </summary>
        public void Cancel()
        {
            if (OnCancelEvent != null)
                OnCancelEvent(this, new ShellCommandCancelEventArgs(this.Shell));
        }

        #endregion

        #region Helper Types
        
        /// <summary>
        /// Holds a disk's physical FilePath and its StubPath. The stub is normalised once in the
        /// constructor and is read-only afterwards.
        /// </summary>
        public abstract class FilePathBase
        {
            /// <summary>
            /// The fields are prefix, host, port, stub, moref, snapshot and transport, separated by
            /// colons.
            /// </summary>
            private const string COMMAND_PARAMETER_FORMAT = "{0}{1}:{2}:{3}:moref={4}:{5}:{6}";

            private const string VDDK_SPECIFICATION_PREFIX = "vix:r:";

            /// <summary>
            /// Matches a hyphen, six digits, any one character and vmdk at the end of the name. For
            /// example, disk-000001.vmdk is replaced to give disk.vmdk.
            /// </summary>
            private readonly Regex _snapshotStubFileRegex = new Regex ("-\\d{6}.vmdk$");

            public string FilePath { get; set; }

            public string StubPath { get; private set; }

            /// <summary>
            /// Strips the six-digit suffix even when the constructor kept it, yielding the stub of
            /// the base disk.
            /// </summary>
            public string BaseStubPath
            {
                get
                {
                    return _snapshotStubFileRegex.Replace (StubPath, ".vmdk");
                }
            }

            protected FilePathBase(string stubPath)
                : this(stubPath, false)
            {
            }

            protected FilePathBase(string stubPath, bool allowSnapshots)
            {
                // The snapshot suffix is removed unless allowSnapshots is set, and colons are
                // escaped afterwards on the result.
                StubPath = allowSnapshots ? stubPath : _snapshotStubFileRegex.Replace (stubPath, ".vmdk");
                StubPath = EscapePathChars(StubPath);
            }

            /// <summary>
            /// With host esx1, port 902, stub vm/disk.vmdk, moref vm-42, snapshot snap1 and
            /// transport 2, the result is vix:r:esx1:902:vm/disk.vmdk:moref=vm-42:snap1:2. Colons
            /// inside the stub were already escaped by the constructor, so they differ from the
            /// bare separators.
            /// </summary>
            public string ToVix(string hostAddress, string vaMoRef, string snapshotName, int port, int transportMethod)
            {
                string vix = string.Format(COMMAND_PARAMETER_FORMAT, VDDK_SPECIFICATION_PREFIX,
                    hostAddress, port, StubPath, vaMoRef,
                    snapshotName, transportMethod);

                return vix;
            }

            public string VaFilePath(string diskMountFolder, string vaUuid)
            {
                // Group 2 is greedy, so group 3 is the last slash segment.
                // /vmfs/volumes/ds1/vm/disk.vmdk becomes /disk.vmdk. A path with only one segment
                // after the datastore, such as /vmfs/volumes/ds1/disk.vmdk, does not match and is
                // kept whole.
                string fileFolderAndName = Regex.Replace(FilePath,
                    @"\s*/vmfs/volumes/([^/]+)(/.*\S)(/.*\S)", "$3");

                // Continuing the example, folder mnt and uuid u1 give /scratch/mnt/u1/disk.vmdk.
                string vaPath = string.Format("/scratch/{0}/{1}{2}", diskMountFolder, vaUuid, fileFolderAndName);

                return vaPath;
            }

            /// <summary>
            /// If any colon is already escaped, the string comes back untouched, so calling it
            /// twice does not double the backslashes. Otherwise every colon gets a backslash, so
            /// a:b becomes a\:b, while mixed input such as a\:b:c is left as it is.
            /// </summary>
            public static string EscapePathChars(string fileName)
            {
                if (fileName.Contains("\\:"))
                {
                    return fileName;
                }

                return fileName.Replace(":", "\\:");
            }
        }
        
        /// <summary>
        /// Source-side path. Unlike a target, its constructor lets the caller keep a snapshot
        /// suffix in the stub.
        /// </summary>
        public class SourceFilePath : FilePathBase
        {
            private string _filterPath;

            public SourceFilePath(string path, string stubPath, bool allowSnapshots)
                : base(stubPath, allowSnapshots)
            {
                FilePath = path;
            }

            public bool UseABT { get; set; }

            public bool UseCBT { get; set; }

            /// <summary>
            /// The getter returns whatever was last assigned, and null when nothing was.
            /// </summary>
            public string FilterPath
            {
                get
                {
                    if (_filterPath == null && FilePath == null)
                    {
                        return null;
                    }

                    return _filterPath;
                }

                set { _filterPath = value; }
            }

            public virtual string ToSource()
            {
                return ToSource(FilePath);
            }

            public virtual string ToSource(string filePath)
            {
                // The path is inserted raw with no escaping, so /vmfs/volumes/ds1/vm/disk.vmdk
                // gives source phys:/vmfs/volumes/ds1/vm/disk.vmdk.
                return string.Format("source phys:{0}", filePath);
            }

            /// <summary>
            /// Returns the empty string rather than null when there is no filter path, so callers
            /// can append the result directly.
            /// </summary>
            public virtual string ToFilter()
            {
                
                if (FilterPath != null)
                {
                    return string.Format("filter phys:{0}", FilterPath);
                }

                return String.Empty;
            }

            /// <summary>
            /// The word source followed by the vix: string from ToVix.
            /// </summary>
            public string ToVaSource(string hostAddress, string vaMoRef, string snapshotName, int port, int transportMethod)
            {
                return string.Format("source {0}", ToVix(hostAddress, vaMoRef, snapshotName, port, transportMethod));
            }
        }
        
        /// <summary>
        /// Target-side path. Every constructor calls base(stubPath) without allowSnapshots, so a
        /// snapshot suffix in the stub is always stripped.
        /// </summary>
        public class TargetFilePath : FilePathBase
        {
            public TargetFilePath(string physPath, string stubPath, bool isThin)
                : base(stubPath)
            {
                FilePath = physPath;
                IsThin = isThin;
            }

            public TargetFilePath(string path, string stubPath)
                : base(stubPath)
            {
                FilePath = path;
            }

            /// <summary>
            /// Empty target, in which FilePath and StubPath are both empty strings.
            /// </summary>
            public TargetFilePath()
                : base(string.Empty)
            {
                FilePath = string.Empty;
            }

            public bool IsThin { get; set; }

            public string Filename
            {
                // When VMDKPlainPath does not match, the file group is unsuccessful and Value is
                // the empty string. A null FilePath makes Regex.Match throw ArgumentNullException.
                get { return RegexLibrary.VMDKPlainPath.Match(FilePath).Groups["file"].Value; }
            }

            public Int32 DeviceKey { get; set; }              

            public virtual string ToTarget()
            {
                return ToTarget(FilePath);
            }

            public virtual string ToTarget(string filePath)
            {
                // The path is inserted raw, giving target phys:<path>.
                return string.Format("target phys:{0}", filePath);
            }

            /// <summary>
            /// The word target followed by the vix: string from ToVix.
            /// </summary>
            public string ToVaTarget(string hostAddress, string vaMoRef, string snapshotName, int port, int transportMethod)
            {
                return string.Format("target {0}", ToVix(hostAddress, vaMoRef, snapshotName, port, transportMethod));
            }
        }

        #endregion
    } // ShellCommandReplicate
} // Zalvitec.BET.ESXHost.Commands
