/*
 * Owns one appliance connection and turns its incoming data into a message queue. The constructor
 * registers OnDataReceived under a fresh event id; lines starting with STAT are raised as status
 * events and everything else is queued for Wait. Callers first obtain the reference-counted
 * command session through GetSession, which connects on demand and enters the shell's SyncRoot
 * monitor. EnforceSessionMode makes Wait and Send throw until that session exists and the
 * connection is up. Each disposal of the command session drops a reference, and at zero the
 * session ends and CmdSession is cleared, so the next GetSession starts a new one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Zalvitec.BET.Interfaces;
using Zalvitec.Common.DTO;
using Zalvitec.Logging;
using Zalvitec.Shell.Commands.StatusMonitoring;
using Zalvitec.Shell;
using Zalvitec.Shell.Arguments;

namespace Zalvitec.BET.PhysicalAppliance
{
    public class PhysicalApplianceShell : IDisposable
    {
        #region Private Fields
        /// <summary>
        /// Set by NotifyResponse while it holds _waitLocker.
        /// </summary>
        private string _commandResponse;
        private bool _readyResponse;

        /// <summary>
        /// Key under which OnDataReceived is registered with the connection; also written into the
        /// queue's log lines.
        /// </summary>
        private readonly Guid _eventId;

        public interface ICommandSession : IDisposable
        {
            void AddRef();
            event EventHandler<EventArgs> Ended;
        }
        /// <summary>
        /// Shared command session: null until GetSession creates it, and null again after it ends
        /// or the shell is disposed. GetSession, OnSessionEnd and Dispose change it under
        /// _sessionLock.
        /// </summary>
        internal ICommandSession CmdSession;
        internal PhysicalApplianceConnection Connection;

        /// <summary>
        /// True only while Connect is running Connection.Open, which lets EnforceSessionMode pass
        /// calls made during the connect.
        /// </summary>
        private bool _isConnecting;
       
        /// <summary>
        /// Compares port, password, host and user name with ==, so strings must match exactly,
        /// including case. After Dispose, Connection is null and this throws
        /// NullReferenceException.
        /// </summary>
        public bool IsConnectionEqual(string host, string user, string password, int port)
        {
            if (Connection.Port != port) return false;
            if (Connection.Password != password) return false;
            if (Connection.Host != host) return false;
            if (Connection.Username != user) return false;
            return true;
        }
        
        #endregion

        #region Object Locks

        /// <summary>
        /// _sessionLock guards CmdSession; _syncRoot is the monitor a Session holds from its
        /// creation until its last reference is released.
        /// </summary>
        private readonly object _sessionLock = new object();
        private readonly object _syncRoot = new object();

        /// <summary>
        /// Monitor that NotifyResponse pulses after storing a response.
        /// </summary>
        private readonly object _waitLocker = new object();
        /// <summary>
        /// Same queue pattern as PhysicalApplianceSession: _syncLock guards _messages, and
        /// _msgWaiting is set on each post and reset on each take.
        /// </summary>
        object _syncLock = new object();
        private Queue<string> _messages = new Queue<string>();
        AutoResetEvent _msgWaiting = new AutoResetEvent(false);

        #endregion

        #region Constructor

        public PhysicalApplianceShell(string host, string user, string password, int port)
        {
            _eventId = Guid.NewGuid();
            Connection = new PhysicalApplianceConnection(_eventId, host, user, password, port);
            Connection.DataReceivedEventHandlers.Add(_eventId, OnDataReceived);
        }
        #endregion

        #region Message Queuing
        public int MessageCount
        {
            get
            {
                int messageCount;
                lock (_syncLock)
                {
                    messageCount = _messages.Count;
                }
                return messageCount;
            }
        }

        public string GetMessage()
        {
            try
            {
                lock (_syncLock)
                {
                    string message = _messages.Dequeue();
                    if (message == null)
                    {
                        Logger.Get().WriteError("Session {0} has a null message in the queue; returning an empty string.", EventId);
                    }
                    // Reset after every dequeue, which is why Wait(int) checks MessageCount before
                    // blocking.
                    _msgWaiting.Reset();
                    return message;
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("Session {0} encountered an Exception while attempting to retrieve a message from the queue.", EventId);
                Logger.Get().WriteError(ex);

                return null;
            }
        }

        public bool PostMessage(string message)
        {
            if (message == null)
            {
                Logger.Get().WriteError("Attempt to post a null message in the Session {0} message queue.", EventId);
                return false;
            }
            lock (_syncLock)
            {
                _messages.Enqueue(message);
                _msgWaiting.Set();
            }
            return true;
        }
        #endregion
        
        #region Event Receiving
        
        public ShellCommandBinaryBase.StatusChangedEventHandler StatusChangedDelegate { get; set; }

        private void OnDataReceived(string data)
        {
            Logger.Get().WriteDebug("Data Receieved: " + data);
            // Lines prefixed STAT are never queued, and they are dropped when no
            // StatusChangedDelegate is set.
            if (data.StartsWith("STAT "))
            {
                if (StatusChangedDelegate != null)
                {
                    ChannelData channelData = new ChannelData();
                    // The ASCII bytes of the whole line, prefix included, go into the ChannelData
                    // reported as standard output.
                    channelData.Update(StrToByteArray(data));
                    StatusChangedDelegate(this, new CommandStatusChangedEventArgs(CommandStatusType.VixStdOut, channelData));
                }
            }
            else
            {
                // All other data, JSON replies included, waits in the queue for Wait.
                PostMessage(data);
                Logger.Get().WriteDebug("{0} : {1}", "1 PostMessage", data);
            }
        }
        #endregion
        #region Response Notifier
        /// <summary>
        /// Set value for response from physicalAppliance application
        /// </summary>
        /// <param name="command"></param>
        public void NotifyResponse(string command)
        {
            lock (_waitLocker)
            {
                Logger.Get().WriteDebug("{0} : {1}", "1 NotifyResponse", command);
                // Stores the latest response and the ready flag, then Monitor.Pulse wakes one
                // thread waiting on _waitLocker, if there is one.
                _commandResponse = command;
                _readyResponse = true;
                Monitor.Pulse(_waitLocker);
            }
        }
        #endregion

        #region Serialization
        public static byte[] StrToByteArray(string str)
        {
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            // ASCIIEncoding writes one byte per character and replaces characters outside 0–127
            // with '?'.
            return encoding.GetBytes(str);
        }
        #endregion
        
        #region Private Methods
        private BoolResultDTO Connect()
        {
            // Starts from the current state, so an already connected shell returns without opening
            // again. If Open throws, this pre-attempt result is what is returned.
            BoolResultDTO connectTentative = ResultFactory.CreateBoolResult(IsConnected);
            if (!IsConnected)
            {
                // Lets EnforceSessionMode accept calls issued while the connection opens; the
                // finally resets it even if Open throws.
                _isConnecting = true;
                try
                {
                    connectTentative = Connection.Open();
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError(ex);
                }
                finally
                {
                    _isConnecting = false;
                }

                // A failed open is closed again so that no partly opened connection is left
                // behind.
                if (connectTentative.HadError && Connection != null)
                {
                    Connection.Close();
                }
            }

            return connectTentative;
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Dispose(true);
        }

        /// <summary>
        /// Runs under _sessionLock so it cannot interleave with GetSession or OnSessionEnd.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Sync with session management
            lock(_sessionLock)
            {
                try
                {
                    if (disposing)
                    {
                        // Disposing CmdSession releases only one of its references, and Ended
                        // fires only if that brings the count to zero.
                        if (CmdSession != null)
                            CmdSession.Dispose();

                        if (Connection != null)
                            Connection.Dispose();
                    }
                }
                finally
                {
                    // Cleared in finally even if a Dispose call throws. Afterwards IsConnected is
                    // false, and Host, Port, Username, Password and ID throw because they read
                    // Connection without a null check.
                    CmdSession = null;
                    Connection = null;
                }
            }
        }

        #endregion

        #region Shell Session Management

        public Guid EventId
        {
            get
            {
                return _eventId;
            }
        }

        public object SyncRoot
        {
            get
            {
                return _syncRoot;
            }
        }

        public bool IsConnected
        {
            get
            {
                return Connection != null && Connection.IsConnected;
            }
        }

        public Guid ID
        {
            get
            {
                return Connection.ID;
            }
        }

        public string Host
        {
            get
            {
                return Connection.Host;
            }
        }

        public int Port
        {
            get
            {
                return Connection.Port;
            }
        }

        public string Username
        {
            get
            {
                return Connection.Username;
            }
        }

        public string Password
        {
            get
            {
                return Connection.Password;
            }
        }
        #endregion

        #region IPhysicalApplianceSession Management

        public IPhysicalApplianceSession GetPhysicalApplianceSession(ShellCommandBinaryBase command)
        {
            // The session is registered before the shell session is requested, and a null shell
            // session removes it again.
            IPhysicalApplianceSession session = PhysicalApplianceSessionMgr.Create(this, command);
            ICommandSession shellSession = GetSession();

            if (shellSession == null)
            {
                PhysicalApplianceSessionMgr.Remove(session);
                session = null;
            }

            return session;
        }

        public ICommandSession GetSession()
        {
            lock (_sessionLock)
            {
                // The first caller connects and creates the session; later callers share it.
                if (CmdSession == null)
                {
                    BoolResultDTO connectTentative = Connect();

                    // Either an error flag or a false result aborts with InvalidOperationException
                    // naming the host, and CmdSession stays null.
                    if (connectTentative.HadError || !connectTentative.Result)
                        throw new InvalidOperationException(string.Format("A connection could not be established with the ixleVan physical client {0}", Connection.Host));

                    // The Session constructor enters the shell's SyncRoot monitor on this thread.
                    // It is exited only when the last reference is disposed, which must happen on
                    // the same thread or Monitor.Exit throws SynchronizationLockException.
                    CmdSession = new Session(this);
                    CmdSession.Ended += OnSessionEnd;
                }

                // The count starts at zero, so the first GetSession leaves it at 1 and each
                // further call adds one; every reference needs its own Dispose.
                CmdSession.AddRef();

                return CmdSession;
            }
        }


        private void OnSessionEnd(object sender, EventArgs e)
        {
            lock (_sessionLock)
            {
                // Called when the session's count reaches zero, so the next GetSession builds a
                // new session.
                CmdSession = null;
            }
        }

        internal void EnforceSessionMode()
        {
            lock (_sessionLock)
            {
                // No session and not connecting throws. A session that exists while the shell is
                // neither connecting nor connected also throws. Any state passes while a connect
                // is running.
                if (!_isConnecting && CmdSession == null)
                    throw new InvalidOperationException("Operation cannot be performed until a session is started with GetSession().");

                // if CmdSession exists but a connection is not established and were not attempting a connection
                if (CmdSession != null && !_isConnecting && !IsConnected)
                    throw new InvalidOperationException("Operation cannot be performed until a connection is initiated or established.");
            }
        }

        #endregion

        #region IPhysicalApplianceSession Methods

        public string Wait(Regex waitFor)
        {
            return Wait(waitFor, Timeout.Infinite);
        }

        /// <summary>
        /// Wait
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public string Wait(TimeSpan timeout)
        {
            // Converts to milliseconds: 2.5 s becomes 2500 and 1.9 ms truncates to 1. Anything
            // above int.MaxValue ms becomes Infinite (-1). Any value below -1, such as -5 ms,
            // becomes 0, so WaitOne polls once, while -1 ms stays infinite.
            int msTimeout = timeout.TotalMilliseconds > int.MaxValue ? Timeout.Infinite : (int)timeout.TotalMilliseconds;
            if (msTimeout < Timeout.Infinite) msTimeout = 0;
            // No pattern is passed, so the first message or null is returned.
            return Wait(null, msTimeout);
        }

        /// <summary>
        /// Wait
        /// </summary>
        /// <param name="msTimeout"></param>
        /// <returns></returns>
        public string Wait(int msTimeout)
        {
            string message = null;
            EnforceSessionMode();

            if (MessageCount > 0)
            {
                message = GetMessage();
            }
            else
            if (_msgWaiting.WaitOne(msTimeout))
            {
                message = GetMessage();
            }

            return message;
        }

        /// <summary>
        /// Wait
        /// </summary>
        /// <param name="waitFor"></param>
        /// <param name="msTimeout"></param>
        /// <returns></returns>
        public string Wait(Regex waitFor, int msTimeout)
        {
            string message = null;
            while (true)
            {
                message = Wait(msTimeout);
                // A timeout ends the loop with null, and without a pattern the first message is
                // returned.
                if (message == null || waitFor == null)
                {
                    break;
                }
                if (waitFor != null)
                {
                    // Non-matching messages are discarded. With Wait(Regex) the timeout is
                    // infinite, so that overload blocks until a matching message arrives.
                    Match m = waitFor.Match(message);
                    if (m.Success)
                    {
                        Logger.Get().WriteDebug("PhysicalApplianceShell.Wait(waitFor,msTimeout): waitfor success: BREAK");
                        break;
                    }
                    Logger.Get().WriteDebug("PhysicalApplianceSession.Wait(waitFor,msTimeout): expected result not found: CONTINUE");
                }
            }

            return message;
        }

        /// <summary>
        /// Send command to shell
        /// </summary>
        /// <param name="command"></param>
        public ConnectionStatusDTO Send(string command)
        {
            EnforceSessionMode();

            // Reached only with a session present or a connect under way; the connection's status
            // DTO is returned as it is.
            return Connection.Send(command);
        }
        #endregion

        #region Session Nested Class
        internal class Session : ICommandSession
        {
            private PhysicalApplianceShell _shell;
            /// <summary>
            /// Number of outstanding GetSession references, changed with plain ++ and -- and no
            /// lock inside this class.
            /// </summary>
            private int _references;
            private EventHandler<EventArgs> _ended;
            public Session(PhysicalApplianceShell shell)
            {
                if (shell == null)
                {
                    throw new ArgumentNullException("shell");
                }

                _shell = shell;
                // Held for the session's lifetime, so other threads that lock SyncRoot block until
                // the last reference is disposed.
                Monitor.Enter(shell.SyncRoot);
            }

            public void AddRef()
            {
                _references++;
            }

            private int ReleaseRef()
            {
                _references--;

                return _references;
            }

            public void Dispose()
            {
                GC.SuppressFinalize(this);
                Dispose(true);
            }

            public event EventHandler<EventArgs> Ended
            {
                add
                {
                    // Lock-free subscribe: combine the handler with a snapshot and swap it in only
                    // if _ended still equals that snapshot, otherwise retry with the value another
                    // thread stored.
                    EventHandler<EventArgs> original = _ended;
                    EventHandler<EventArgs> snapshot;
                    do
                    {
                        snapshot = original;
                        EventHandler<EventArgs> newInstance = snapshot + value;
                        original = System.Threading.Interlocked.CompareExchange(ref _ended, newInstance, snapshot);
                    } while ((object)original != (object)snapshot);
                }

                remove
                {
                    EventHandler<EventArgs> original = _ended;
                    EventHandler<EventArgs> snapshot;

                    do
                    {
                        snapshot = original;
                        // Same compare-and-swap retry as add, removing the handler instead.
                        EventHandler<EventArgs> newInstance = snapshot - value;
                        original = System.Threading.Interlocked.CompareExchange(ref _ended, newInstance, snapshot);
                    } while ((object)original != (object)snapshot);
                }
            }

            private void Dispose(bool disposing)
            {
                // Only the Dispose that brings the count to exactly zero cleans up; further calls
                // drive it negative and do nothing.
                if (ReleaseRef() == 0)
                {
                    try
                    {
                        if (disposing)
                        {
                            // Must run on the thread that constructed the session, since that
                            // thread entered the monitor.
                            Monitor.Exit(_shell.SyncRoot);
                        }

                        // Clears the shell's status callback, so STAT lines are dropped until a
                        // new delegate is set.
                        _shell.StatusChangedDelegate = null;
                        _shell = null;
                    }
                    finally
                    {
                        // Raised in finally so that OnSessionEnd clears the shell's CmdSession
                        // even if Monitor.Exit throws.
                        if (_ended != null)
                        {
                            _ended(this, new EventArgs());
                        }
                    }
                }
            }
        }
        #endregion
    }
}
