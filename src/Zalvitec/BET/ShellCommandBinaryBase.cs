/*
 * Base for shell commands that run a binary and can report progress through a status monitor. The
 * constructor sets default environment variables and picks a socket, SSH or physical appliance
 * monitor from the requested type. OnCommandSent subscribes to the monitor and starts it on a
 * background thread, counting each start. OnCommandEnded undoes one start, unsubscribes and stops
 * the monitor on another thread. Status bytes are accumulated in ChannelData and forwarded as
 * Current and Total events, throttled by StatusDelaySeconds unless the channel reports done.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using System.Security;
using Zalvitec.BET.PhysicalAppliance;
using Zalvitec.Common;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;
using Zalvitec.Common.Utilities;
using Zalvitec.Shell;
using Zalvitec.Shell.Arguments;
using Zalvitec.Shell.Commands.StatusMonitoring;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVanExternals.Localization.Properties;

namespace Zalvitec.BET
{
    [Serializable]
    public abstract class ShellCommandBinaryBase : ShellCommand, ICommandStatus, ISharedLibraryCommand, IDisposable
    {
        public delegate void StatusChangedEventHandler(object sender, CommandStatusChangedEventArgs e);

        /// <summary>
        /// The aliases fold into the four base values. For example, ESX and Neutrino both select
        /// the SSH monitor, while PipeOut and VirtualCenter select the socket monitor.
        /// </summary>
        public enum StatusMonitorTypes
        {
            None,
            Local,
            Ssh,
            PhysicalAppliance,
            LOCALHOST = Local,
            Both = Ssh,
            ESX = Ssh,
            Neutrino = Ssh,
            PipeOut = Local,
            REMOTE_TCP_HOST = Ssh,
            Transport = PhysicalAppliance,
            VirtualCenter = Local
        }

        /// <summary>
        /// The leading keyword is captured as name and the rest of the line as value. Because the
        /// whitespace sits inside the group, "SIZE 1024" gives name "SIZE " and value "1024". DONE,
        /// STATUS-READY and VMBATCHREADY need no trailing whitespace.
        /// </summary>
        protected const string REGEX_EXPECTPATTERN =
            "(?<name>info:\\s+|SIZE\\s+|PREPARE\\s+|COMMIT\\s+|WRITING\\s+|LOOKUP\\s+|NEW\\s+|RETAIN\\s+|DONE|STATUS-READY|CHILDPIDS\\s+|VMBATCHREADY)(?<value>.*)";

        protected static readonly Regex ExpectedOutput = new Regex(
            REGEX_EXPECTPATTERN,
            RegexOptions.Compiled);

        private readonly ChannelData _channelData;
        private DateTime _lastUpdate;
        private StatusMonitor _statusMonitor;
        /// <summary>
        /// Counts starts that have not yet been ended, guarded by statusCheckLock. At zero,
        /// OnCommandEnded returns early, so extra end calls change nothing.
        /// </summary>
        private int _statusMonitorStartedCount;
        private object statusCheckLock = new object();

        protected ShellCommandBinaryBase()
            : this(StatusMonitorTypes.None)
        {
        }

        /// <summary>
        /// True selects the SSH monitor; false selects no monitor.
        /// </summary>
        protected ShellCommandBinaryBase(bool statusEnabled)
            : this(statusEnabled ? StatusMonitorTypes.Ssh : StatusMonitorTypes.None)
        {
        }

        public string Binary
        {
            get { return ToString(); }
        }

        protected ShellCommandBinaryBase(StatusMonitorTypes statusMonitorType)
        {
            _lastUpdate = DateTime.Now;
            _channelData = new ChannelData();

            StatusDelaySeconds = 5;

            _environmentVariables.Add("DATA", StringFactory.CreateReadOnlySecureString("REPLACE_WITH_DATA_KEY"));
            // COMMIT_TIMEOUT comes from the CommitTimeout setting, defaulting to 60.
            _environmentVariables.Add("COMMIT_TIMEOUT", StringFactory.CreateReadOnlySecureString(AppConfigHelper.GetValue("CommitTimeout", "60")));

            // With None, StatusEnabled stays unset and the monitor stays null, so every status
            // method below returns early.
            if (statusMonitorType != StatusMonitorTypes.None)
            {
                StatusEnabled = true;
                switch (statusMonitorType)
                {
                    case StatusMonitorTypes.Local:
                        _statusMonitor = new SocketStatusMonitor();
                        break;
                    case StatusMonitorTypes.Ssh:
                        _statusMonitor = new SshStatusMonitor();
                        break;
                    case StatusMonitorTypes.PhysicalAppliance:
                        _statusMonitor = new PhysicalApplianceStatusMonitor();
                        break;
                    default:
                        _statusMonitor = null;
                        break;
                }
            }
        }

        public bool IsLocalCommand { get; set; }

        public short StatusDelaySeconds { get; set; }

        public StatusMonitor StatusMonitor
        {
            get { return _statusMonitor; }
        }

        public bool StatusEnabled { get; set; }

        /// <summary>
        /// The variable is added on the first call and overwritten on later calls, so only the last
        /// path is kept.
        /// </summary>
        public void SetSharedLibraryPath(string path)
        {
            if (!_environmentVariables.ContainsKey("LD_LIBRARY_PATH"))
            {
                _environmentVariables.Add("LD_LIBRARY_PATH", StringFactory.CreateReadOnlySecureString(path));
                return;
            }

            _environmentVariables["LD_LIBRARY_PATH"] = StringFactory.CreateReadOnlySecureString(path);
        }

        // Hook on this event if you're a command with status monitoring enabled
        public event EventHandler<CommandStatusChangedEventArgs> StatusChanged;
        /// <summary>
        /// Raised with this command as the sender whenever the monitor reports a receiver error.
        /// </summary>
        public event EventHandler<ChannelErrorEventArgs> ReceiverCantConnect;

        ~ShellCommandBinaryBase()
        {
            Dispose(false);
        }

        #region ICommandStatus Interface Members

        /// <summary>
        /// Answers the STATUS-READY prompt with "READY". The monitor is started first only when it
        /// is neither connected nor connecting.
        /// </summary>
        protected string RespondToSTATUSREADY()
        {
            if (StatusMonitor != null && StatusMonitor.Connected == false && StatusMonitor.Connecting == false)
            {
                OnCommandSent();
            }

            return "READY";
        }

        /// <summary>
        /// Splits on newlines and keeps, each followed by a newline, every line the error handler
        /// calls fatal or retry. It also appends the localized segmentation fault message for every
        /// line containing that text in any case. The result is empty when nothing matches.
        /// </summary>
        public string GetErrorMsg(string output)
        {
            var ret = string.Empty;
            //////new line regex
            var regex = new Regex("\n");
            string[] arrstring = regex.Split(output);
            for (var i = 0; i < arrstring.Length; i++)
            {
                if (ErrorHandlerBase.IsFatal(arrstring[i]) || ErrorHandlerBase.IsRetry(arrstring[i]))
                    ret += arrstring[i] + "\n";
                if (arrstring[i].ToLower().Contains("segmentation fault"))
                {
                    ret +=  ixleVanExternalsCommonStrings.Segmenationfault; 
                }
            }
            return ret;
        }

        public void OnCommandSent()
        {
            if (StatusMonitor == null)
            {
                return;
            }

            lock (statusCheckLock)
            {
                _statusMonitorStartedCount++;
            }

            // Handlers are attached on every call, so two sends without an end attach them twice.
            // Each OnCommandEnded removes one pair.
            StatusMonitor.Data += StatusPortData;
            StatusMonitor.ReceiverError += ReceiverError;

            // Start runs on a background thread so the send is not blocked and the thread does not
            // keep the process alive.
            var monitorThread = new Thread(() => StatusMonitor.Start((ShellCommandContext) Context)) {IsBackground = true};
            monitorThread.Start();
        }

        public void OnCommandEnded()
        {
            if (StatusMonitor == null)
            {
                return;
            }

            lock (statusCheckLock)
            {
                if (_statusMonitorStartedCount == 0)
                {
                    return;
                }
                _statusMonitorStartedCount--;
            }

            StatusMonitor.Data -= StatusPortData;
            StatusMonitor.ReceiverError -= ReceiverError;
            // Stop runs under the same lock Dispose uses. If Dispose has already cleared the
            // monitor, the check inside the lock skips the call.
            Thread thr = new Thread(new ThreadStart(() =>
            {
                lock (statusCheckLock)
                {
                    if (_statusMonitor != null)
                    {
                        _statusMonitor.Stop();
                    }
                }
            })) {IsBackground = true};
            thr.Start();
        }

        /// <summary>
        /// Unlike OnCommandEnded, this leaves the start count alone and waits up to 15 seconds for
        /// the stop to finish.
        /// </summary>
        public void StopStatusPort()
        {
            if (StatusMonitor != null)
            {
                StatusMonitor.Data -= StatusPortData;
                StatusMonitor.ReceiverError -= ReceiverError;
                var stop = new Thread(() =>
                                               {
                                                   if (StatusMonitor != null)
                                                   {
                                                       StatusMonitor.Stop();
                                                   }
                                               }) {IsBackground = true};
                stop.Start();
                stop.Join(new TimeSpan(0, 0, 15));
            }
        }

        public void ResetStatusPort()
        {
            if (StatusMonitor == null)
            {
                return;
            }

            StatusMonitor.AssignNewPort();
        }

        #endregion

        public void ManualStatusUpdate(string message)
        {
            if (StatusChanged != null)
            {
                // Sends a CommandStatus event carrying only the message, with no channel data.
                // Nothing happens without subscribers.
                StatusChanged(this, new CommandStatusChangedEventArgs(CommandStatusType.CommandStatus, null, message));
            }
        }

        private void ReceiverError(object sender, ChannelErrorEventArgs e)
        {
            if (ReceiverCantConnect != null)
            {
                ReceiverCantConnect(this, e);
            }
        }

        private void StatusPortData(object sender, ChannelDataEventArgs e)
        {
            // Bytes that arrive with no subscriber are dropped and never reach ChannelData.
            if (StatusChanged == null)
            {
                return;
            }

            _channelData.Update(e.Bytes);

            // Seconds is the seconds component of the interval. For example, 3 seconds since the
            // last event, with the default delay of 5, returns early unless the channel is done.
            var delaySeconds = (DateTime.Now - _lastUpdate).Seconds;
            if (!_channelData.IsDone && delaySeconds >= 0 && delaySeconds < StatusDelaySeconds)
            {
                return;
            }

            _lastUpdate = DateTime.Now;
            // Both events carry the same ChannelData instance.
            StatusChanged(this, new CommandStatusChangedEventArgs(CommandStatusType.Current, _channelData));
            StatusChanged(this, new CommandStatusChangedEventArgs(CommandStatusType.Total, _channelData));
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization stops the finalizer from running Dispose(false) after a
            // full dispose.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A full dispose ends monitoring, then disposes and clears the monitor under the lock.
            // The finalizer path only drops the reference and never calls into the monitor.
            if (disposing)
            {
                OnCommandEnded();
                lock (statusCheckLock)
                {
                    if (StatusMonitor != null)
                    {
                        StatusMonitor.Dispose();
                        _statusMonitor = null;
                    }
                }
            }

            if (StatusMonitor == null)
            {
                return;
            }

            _statusMonitor = null;
        }

        #endregion
    }
}
