/*
 * Wraps a shell as a per-command session with its own message queue. PostMessage enqueues a string
 * and signals an auto-reset event, and Wait blocks on that event, dequeues one message and turns
 * the JSON reply into plain text, DONE markers, PROG-prefixed status lines or FATAL errors.
 * Wait(Regex, int) calls Wait repeatedly until a line matches, a fatal message arrives or two
 * nulls come in a row. Wait and Send go through the shell's EnforceSessionMode, so a command
 * session from GetSession must exist or a connect must be under way. The static manager keeps
 * sessions by Id under one lock, and Dispose takes the session out of that registry and releases
 * one reference on the shell's command session.
 */
#region Using Statments

using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Collections.Generic;

using Zalvitec.Common.DTO;
using Zalvitec.Logging;
using Zalvitec.BET.Interfaces;
using Zalvitec.Shell.Commands.StatusMonitoring;
using Newtonsoft.Json.Linq;

#endregion

namespace Zalvitec.BET.PhysicalAppliance
{
    #region PhysicalApplianceSession

    /// <summary>
    /// IPhysicalApplianceSession
    /// </summary>
    public class PhysicalApplianceSession : IPhysicalApplianceSession
    {
        #region Class Fields

        /// <summary>
        /// Registry key in PhysicalApplianceSessionMgr, and Initialize rejects null and empty
        /// values. SendCancel and SendResponse pass it to the Guid constructor, so there it must be
        /// a GUID string or a FormatException is thrown.
        /// </summary>
        private string _id;
        private PhysicalApplianceShell _shell;
        /// <summary>
        /// May stay null: the property setter drops null, and the command constructor passes on a
        /// missing monitor with only a warning.
        /// </summary>
        private StatusMonitor _monitor;
        /// <summary>
        /// Set by Dispose(true), after which later Dispose calls return at once.
        /// </summary>
        bool _isDisposed;

        #endregion

        
        #region Private Fields

        /// <summary>
        /// Per-session inbox; every access goes through _syncLock because Queue&lt;T&gt; is not
        /// thread-safe.
        /// </summary>
        readonly Queue<string> _messages = new Queue<string>();
        readonly object _syncLock = new object();
        /// <summary>
        /// Auto-reset signal that PostMessage sets and GetMessage resets; Wait blocks on it only
        /// when the queue is empty.
        /// </summary>
        readonly AutoResetEvent _msgWaiting = new AutoResetEvent(false);

        #endregion

        #region PhysicalAppliance Session Public Constructors

        /// <summary>
        /// Physical Appliance Session
        /// Primary Constructor - Creates PhysicalAppliance session from a physicalAppliance shell, guid id and application monitor
        /// </summary>
        /// <param name="shell"></param>
        /// <param name="id"></param>
        /// <param name="monitor"></param>
        public PhysicalApplianceSession(PhysicalApplianceShell shell, Guid id, StatusMonitor monitor)
        {
            // Guid.ToString() gives the hyphenated 36-character form, which new Guid(Id) in
            // SendCancel and SendResponse parses back.
            Initialize(shell, id.ToString(), monitor);
        }

        /// <summary>
        /// Physical Appliance Session
        /// Constructor - Creates PhysicalAppliance session from a physicalAppliance shell, string id and application monitor
        /// </summary>
        /// <param name="shell"></param>
        /// <param name="id"></param>
        /// <param name="monitor"></param>
        public PhysicalApplianceSession(PhysicalApplianceShell shell, string id, StatusMonitor monitor)
        {
            Initialize(shell, id, monitor);
        }

        /// <summary>
        /// Physical Appliance Session
        /// Constructor - Creates PhysicalAppliance session from a prepared command
        /// </summary>
        /// <param name="shell"></param>
        /// <param name="command"></param>
        public PhysicalApplianceSession(PhysicalApplianceShell shell, ShellCommandBinaryBase command)
        {
            // Checked before command.ID and command.StatusMonitor are read, since those reads
            // would otherwise fail with a less clear error.
            if (command == null)
            {
                string sError = "Invalid command used to construct physicalAppliance session";
                Logger.Get().WriteError(sError);
                throw new NullReferenceException(sError);
            }

            // A missing monitor is tolerated: the session is still built, and Wait then forwards
            // cmdStatus messages to no monitor.
            if (command.StatusMonitor == null)
            {
                string sMessage = "Invalid status port monitor used to construct physicalAppliance session";
                Logger.Get().WriteWarning(sMessage);
            }           

            Initialize(shell, command.ID.ToString(), command.StatusMonitor);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="shell"></param>
        /// <param name="id"></param>
        /// <param name="monitor"></param>
        public void Initialize(PhysicalApplianceShell shell, string id, StatusMonitor monitor)
        {
            // A null shell, a null id and an empty id are each logged and reported as
            // NullReferenceException; an id made only of spaces passes.
            if (shell == null)
            {
                string sError = "Invalid shell used to construct physicalAppliance session";
                Logger.Get().WriteError(sError);
                throw new NullReferenceException(sError);
            }

            if (id == null)
            {
                string sMessage = "Invalid ID used to construct physicalAppliance session";
                Logger.Get().WriteError(sMessage);
                throw new NullReferenceException(sMessage);
            }

            if (id == string.Empty)
            {
                string sMessage = "Empty ID used to construct physicalAppliance session";
                Logger.Get().WriteError(sMessage);
                throw new NullReferenceException(sMessage);
            }

            // The setter ignores null, so calling Initialize again with a null monitor keeps the
            // previous one.
            this.StatusMonitor = monitor;
            this.Id = id;
            this._shell = shell;
        }

        #endregion

        #region Destructor

        /// <summary>
        /// Dispose(false) returns immediately, so finalization does no cleanup; only an explicit
        /// Dispose() releases the registry entry and the shell reference.
        /// </summary>
        ~PhysicalApplianceSession()
        {
            Dispose(false);
        }

        #endregion


        #region IDisposable Members

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Dispose(true);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // Guards against double disposal and makes the finalizer path a no-op.
            if (!disposing || _isDisposed)
            {
                return;
            }

            try
            {
                // The registry entry goes first, so PhysicalApplianceSessionMgr.Get stops handing
                // out this session. Disposing CmdSession then drops one reference on the shell's
                // shared command session, which ends when its count reaches zero.
                PhysicalApplianceSessionMgr.Remove(Id);

                if (_shell.CmdSession != null)
                {
                    _shell.CmdSession.Dispose();
                }
            }
            finally
            {
                // Set in finally so that a throwing Remove or CmdSession.Dispose still marks the
                // session disposed, and a second Dispose does not retry.
                _isDisposed = true;
            }
        }

        #endregion

        #region IPhysicalApplianceSession Members

        #region Properties

        /// <summary>
        /// IsConnected
        /// </summary>
        public bool IsConnected
        {
            get
            {
                // False once the shell has been disposed, because the shell checks its Connection
                // for null.
                return _shell.IsConnected;
            }
        }

        /// <summary>
        /// Shell 
        /// </summary>
        public PhysicalApplianceShell Shell
        {
            get
            {
                return _shell;
            }
        }

        /// <summary>
        /// Host
        /// </summary>
        public string Host
        {
            get
            {
                return _shell.Host;
            }
        }

        /// <summary>
        /// Port
        /// </summary>
        public int Port
        {
            get
            {
                return _shell.Port;
            }
        }

        /// <summary>
        /// Username
        /// </summary>
        public string Username
        {
            get
            {
                return _shell.Username;
            }
        }

        /// <summary>
        /// Password
        /// </summary>
        public string Password
        {
            get
            {
                return _shell.Password;
            }
        }

        /// <summary>
        /// ID
        /// </summary>
        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// StatusMonitor
        /// </summary>
        public StatusMonitor StatusMonitor
        {
            get
            {
                return _monitor;
            }
            set
            {
                // Null is ignored rather than stored, so a monitor once set can be replaced but
                // never cleared.
                if (value != null)
                {
                    _monitor = value;
                }
            }
        }

        /// <summary>
        /// MessageCount
        /// </summary>
        public int MessageCount
        {
            get
            {
                int messageCount;
                // Read under the lock so the count is never taken while PostMessage or GetMessage
                // is changing the queue.
                lock (_syncLock)
                {
                    messageCount = _messages.Count;
                }
                return messageCount;
            }
        }

        /// <summary>
        /// GetMessage
        /// </summary>
        /// <returns></returns>
        public string GetMessage()
        {
            try
            {
                lock (_syncLock)
                {
                    // Dequeue on an empty queue throws InvalidOperationException, and the catch
                    // turns it into a logged null return.
                    string message = _messages.Dequeue();
                    if (message == null)
                    {
                        Logger.Get().WriteError("PhysicalApplianceSession "
                                                    + this.Id
                                                    + " has null message in queue returning empty string");
                    }
                    // Resets even when more messages remain. For example, two posts followed by
                    // one get leave Count at 1 with the event unsignalled, which is why Wait
                    // checks MessageCount before blocking.
                    _msgWaiting.Reset();
                    return message;
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("Exception for PhysicalApplianceSession " + Id);
                Logger.Get().WriteError(ex);
                Logger.Get().WriteDebug(ex.Message);
                Logger.Get().WriteDebug(ex.StackTrace);

                // Wait treats this null as nothing received.
                return null;
            }
        }

        /// <summary>
        /// PostMessage
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool PostMessage(string message)
        {           

            // Null is refused, so a null from GetMessage can only mean an empty queue or an
            // exception.
            if (message == null)
            {
                Logger.Get().WriteError("Attempt to post null message in physicalAppliance session " + this.Id + " message queue");
                return false;
            }

            lock (_syncLock)
            {
                _messages.Enqueue(message);
                // Set inside the lock so that the count and the signal change together for a
                // waiting Wait.
                _msgWaiting.Set();
            }

            return true;
        }

        #endregion 

        #region Methods

        /// <summary>
        /// Wait
        /// </summary>
        /// <returns></returns>
        public string Wait()
        {
            // -1 is Timeout.Infinite for WaitOne, so this blocks until a message is posted.
            return Wait(-1);
        }

        /// <summary>
        /// Wait
        /// </summary>
        /// <param name="msTimeout"></param>
        /// <returns></returns>
        public string Wait(int msTimeout)
        {
            string message = null;
            // Throws InvalidOperationException when the shell has no command session and is not
            // connecting, or has one but has lost its connection.
            Shell.EnforceSessionMode();

            // Queued messages are taken directly because GetMessage resets the event after each
            // dequeue, and a blocking WaitOne would then miss them.
            if (MessageCount > 0)
            {
                message = GetMessage();
            }
            else
            if (_msgWaiting.WaitOne(msTimeout))
            {
                // On timeout WaitOne returns false and message stays null, which leads to the null
                // branch at the end.
                message = GetMessage();
            }

            if (message != null)
            {
                // FATAL lines are returned unchanged, without JSON parsing.
                if (message.StartsWith("FATAL"))
                {
                    Logger.Get().WriteDebug("PhysicalApplianceSession: recieved a FATAL message.");
                    return message;
                }

                // JObject.Parse throws for text that is not a JSON object, and the exception
                // propagates out of Wait to the caller.
                var parsed = JObject.Parse(message);

                var stdoutToken = parsed["cmdStdout"];
                var statusToken = parsed["cmdStatus"];
                var errorToken = parsed["errCode"];
                var stderrorToken = parsed["cmdStderr"];

                // Fields are checked in a fixed order: cmdStderr, then errCode, then cmdStdout,
                // then cmdStatus. Only the first one present shapes the result, and a message with
                // none of them is returned as raw JSON.
                if (stderrorToken != null)
                {
                    message = (string)stderrorToken;
                }
                else if (errorToken != null)
                {
                    var messageTypeToken = parsed["messageType"];

                    // The JToken cast throws if errCode is not an integer.
                    var errorCode = (int)errorToken;

                    switch (errorCode)
                    {
                        // Code 0 with messageType 1 becomes DONE\r. Any other messageType, or none
                        // at all, leaves the raw JSON text as the result.
                        case 0:
                            if (messageTypeToken != null)
                            {
                                // Message Type of 1 is Process exited
                                if ((int)messageTypeToken == 1)
                                {
                                    Logger.Get().WriteDebug("PhysicalApplianceSession: recieved an ErrorCode of 0 with a MessageType of 1; the process has exited, handle DONE.");
                                    // We must set the message to DONE so that the client code will signal a disconnect
                                    message = "DONE\r";
                                }
                                else
                                {
                                    Logger.Get().WriteDebug("PhysicalApplianceSession: recieved ErrorCode 0 with a MessageType of {0}; continue.", messageTypeToken);
                                }
                            }
                            
                            break;

                        // Not converted to FATAL, so the raw JSON string is returned to the
                        // caller.
                        case 28:
                            // Don't let these bubble up, because they're expected sometimes.
                            Logger.Get().WriteDebug("PhysicalApplianceSession: recieved an ErrorCode of {0} (Client not Idle) with a MessageType of {1}; continue.", errorCode, messageTypeToken);
                            break;

                        default:
                            // Attempt to convert it into a decent error message.
                            var errorStringToken = parsed["errString"];
                            var errorMessage = PAMessageUtil.GetErrorMessage(errorCode);
                            Logger.Get().WriteDebug("PhysicalApplianceSession: recieved an ErrorCode({2}): {0} - {1}", errorMessage, errorStringToken, errorCode);

                            // Example: errCode 5 yields "FATAL: " followed by the text
                            // PAMessageUtil gives for 5. The lower-case fatal check in Wait(Regex,
                            // int) then stops that loop.
                            message = "FATAL: " + errorMessage;
                            break;
                    }
                }
                else if (stdoutToken != null)
                {
                    var stdout = (string)stdoutToken;

                    message = stdout;

                    // DONE is an emission from the ixleVan physical client appliance. That means it's time to stop
                    // consuming messages for this session. If the command only runs 2 <cmd> (where <cmd> throws an error)
                    // then there will only ever be 1 DONE per connection. This should be the last message. If on the
                    // other hand the command has 2 <cmd>, then you can get 2 DONE responses. The second DONE will come *after*
                    // you've consumed the message off of the queue.
                    if (stdout.StartsWith("DONE") || stdout.Contains("Command Complete"))
                    {
                        Logger.Get().WriteDebug("PhysicalApplianceSession: recieved DONE from the command; ignoring it in order to wait for the process exited message.");
                        // An empty string is returned rather than null, so Wait(Regex, int) counts
                        // it as a real message and tries the pattern against it.
                        message = "";
                    }
                }
                else if (statusToken != null)
                {
                    var statusMessage = (string)statusToken;

                    message = statusMessage;

                    // DONE is an emission from the ixleVan physical client appliance. That means it's time to stop
                    // consuming messages for this session. If the command only runs 2 <cmd> (where <cmd> throws an error)
                    // then there will only ever be 1 DONE per connection. This should be the last message. If on the
                    // other hand the command has 2 <cmd>, then you can get 2 DONE responses. The second DONE will come *after*
                    // you've consumed the message off of the queue.
                    if (statusMessage.StartsWith("DONE"))
                    {
                        // Rewritten with the PROG prefix, which Wait(Regex, int) skips, so a
                        // status DONE never ends that loop by itself.
                        message = "PROG DONE\r";
                    }

                    // The hard cast requires a PhysicalApplianceStatusMonitor; any other
                    // StatusMonitor subtype throws InvalidCastException. The unmodified status
                    // text is passed, not the rewritten message.
                    if (StatusMonitor != null)
                    {
                        ((PhysicalApplianceStatusMonitor)StatusMonitor).Status(statusMessage);
                    }
                }
            }
            else
            {
                // Reached on timeout or when GetMessage failed; null is returned to the caller.
                Logger.Get().WriteError("PhysicalApplianceSession.Wait "
                            + this.Id
                            + " pulled null message from queue");

                Logger.Get().WriteDebug("PhysicalApplianceSession.Wait(msTimeout) returned null message");
            }
            return message;

        }

        /// <summary>
        /// Wait
        /// </summary>
        /// <param name="waitFor"></param>
        /// <returns></returns>
        public string Wait(Regex waitFor)
        {
            // 5000 ms applies to each message read, not to the whole search.
            return Wait(waitFor, 5000);
        }

        /// <summary>
        /// Wait
        /// </summary>
        /// <param name="waitFor"></param>
        /// <param name="msTimeout"></param>
        /// <returns></returns>
        public string Wait(Regex waitFor, int msTimeout)
        {
            // Records whether the previous Wait returned null, so that two nulls in a row end the
            // loop.
            bool triedMessage = false;

            string message;
            while (true)
            {
                message = Wait(msTimeout);

                if (message == null)
                {
                    Logger.Get().WriteError("PhysicalApplianceSession.Wait waitFor {0} pulled null message reference from queue",
                                            this.Id);

                    // One null, such as a single timeout, is retried; a second consecutive null
                    // returns null.
                    if (!triedMessage)
                    {
                        triedMessage = true;

                        continue;
                    }

                    Logger.Get().WriteError("PhysicalApplianceSession.Wait waitFor {0} pulled second null message reference from queue stopping",
                                            this.Id);
                    break;
                }

                // Any real message clears the flag, so only back-to-back nulls stop the loop.
                triedMessage = false;

                // PROG-prefixed lines, such as the PROG DONE\r produced for a cmdStatus DONE, are
                // discarded and the loop reads the next message.
                if (!message.StartsWith("PROG"))
                {
                    if (waitFor != null)
                    {
                        Match m = waitFor.Match(message);
                        if (m.Success)
                        {
                            Logger.Get()
                                .WriteDebug("PhysicalApplianceSession.Wait(waitFor,msTimeout) waitFor success");
                            break;
                        }

                        // The check is case-insensitive, so both the FATAL: messages built by
                        // Wait(int) and any other text containing fatal stop the loop and are
                        // returned.
                        var lowerCaseMessage = message.ToLower();

                        if (lowerCaseMessage.Contains("fatal"))
                        {
                            Logger.Get().WriteError("PhysicalApplianceSession.Wait waitFor {0} error message received so stopping ({1})",
                                                    this.Id,
                                                    message);
                            break;
                        }
                    }
                    else
                    {
                        // Without a pattern, the first non-PROG message is returned.
                        Logger.Get().WriteDebug("PhysicalApplianceSession.Wait(waitFor,msTimeout) no waitFor");
                        break;
                    }
                }

            }

            return message;
        }

        /// <summary>
        /// SendCancel
        /// </summary>
        /// <returns></returns>
        public ConnectionStatusDTO SendCancel()
        {
            // Sends ABORT as input to the running command, taking the same path as SendResponse.
            string jsonCommand = PhysicalApplianceJsonCommandFactory.CreateInputCommand(new Guid(Id), "ABORT").GetJsonMessage();
            Logger.Get().WriteDebug("PhysicalApplianceShell.SendAbort: " + PAMessageUtil.RemovePasswordFromString(jsonCommand));
            ConnectionStatusDTO connectionStatusDTO = Send(jsonCommand);
            return connectionStatusDTO;
        }

        /// <summary>
        /// SendResponse
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public ConnectionStatusDTO SendResponse(string response)
        {
            if (response == null)
            {
                // A null response is reported as a bad-argument status instead of throwing.
                return ConnectionStatusFactory.BadArgument();
            }
            IPhysicalApplianceCommand paCommand = PhysicalApplianceJsonCommandFactory.CreateInputCommand(new Guid(Id), response);

            string jsonCommand = paCommand.GetJsonMessage();
            Logger.Get().WriteDebug("PhysicalApplianceShell.SendResponse: " + PAMessageUtil.RemovePasswordFromString(jsonCommand));
            ConnectionStatusDTO connectionStatusDTO = Send(jsonCommand);

            return connectionStatusDTO;
        }

        /// <summary>
        ///  Send command to shell
        /// </summary>
        /// <param name="message"></param>
        public ConnectionStatusDTO Send(string message)
        {
            if (_shell == null)
            {
                return ConnectionStatusFactory.BadArgument();
            }
            // Delegates to the shell, which runs EnforceSessionMode before writing to its
            // connection.
            ConnectionStatusDTO connectionStatusDTO = _shell.Send(message);
            return connectionStatusDTO;
        }
        #endregion

        #endregion
    }

    #endregion

    #region PhysicalApplianceSessionManager

    /// <summary>
    /// PhysicalApplianceSessionMgr
    /// </summary>
    internal static class PhysicalApplianceSessionMgr
    {
        #region Class Fields

        /// <summary>
        /// Holds all sessions by Id. Dictionary is not thread-safe, so every access except Add
        /// takes _syncLock, and Add is called only from Create while that lock is held.
        /// </summary>
        static readonly Dictionary<string, IPhysicalApplianceSession> _sessions = new Dictionary<string, IPhysicalApplianceSession>();
        static readonly object _syncLock = new object();

        #endregion

        #region Internal Methods

        /// <summary>
        /// GetAll
        /// </summary>
        /// <returns></returns>
        internal static List<IPhysicalApplianceSession> GetAll()
        {
            var physicalApplianceSessions = new List<IPhysicalApplianceSession>();
            lock(_syncLock)
            {
                // Copies the values into a new list so callers can iterate over it without holding
                // the lock.
                physicalApplianceSessions.AddRange(from sessionKvp in _sessions select sessionKvp.Value);
            }
            return physicalApplianceSessions;
        }

        /// <summary>
        /// Get
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        internal static IPhysicalApplianceSession Get(string id)
        {
            IPhysicalApplianceSession physicalApplianceSession;
            lock(_syncLock)
            {
                // Leaves the result null when the id is not registered; a null id makes
                // TryGetValue throw ArgumentNullException.
                _sessions.TryGetValue(id, out physicalApplianceSession);
            }
            return physicalApplianceSession;
        }

        /// <summary>
        /// Add
        /// </summary>
        /// <param name="physicalApplianceSession"></param>
        static void Add(IPhysicalApplianceSession physicalApplianceSession)
        {
            if (physicalApplianceSession == null)
            {
                Logger.Get().WriteError("Failed to create a session for the command.");
                throw new NullReferenceException("Failed to create a session for the command.");
            }

            // A second session with the same Id makes Dictionary.Add throw ArgumentException, so
            // ids must be unique among registered sessions.
            _sessions.Add(physicalApplianceSession.Id, physicalApplianceSession);
        }

        /// <summary>
        /// Remove
        /// </summary>
        /// <param name="id"></param>
        internal static void Remove(string id)
        {
            lock(_syncLock)
            {
                // Removing an unknown id does nothing.
                _sessions.Remove(id);
            }
        }

        /// <summary>
        /// Remove
        /// </summary>
        /// <param name="physicalApplianceSession"></param>
        internal static void Remove(IPhysicalApplianceSession physicalApplianceSession)
        {
            if (physicalApplianceSession != null)
            {
                var id = physicalApplianceSession.Id;
                // Null sessions and null or empty ids are skipped without logging.
                if (!string.IsNullOrEmpty(id))
                {
                    Remove(id);
                }
            }
        }

        /// <summary>
        /// Create
        /// </summary>
        /// <param name="shell"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        internal static IPhysicalApplianceSession Create(PhysicalApplianceShell shell, ShellCommandBinaryBase command)
        {
            IPhysicalApplianceSession physicalApplianceSession;
            // Construction and registration share one lock, and if the constructor throws on
            // invalid arguments, nothing is registered.
            lock (_syncLock)
            {
                physicalApplianceSession = new PhysicalApplianceSession(shell, command);
                Add(physicalApplianceSession);
            }
            return physicalApplianceSession;
        }

        /// <summary>
        /// Create
        /// </summary>
        /// <param name="shell"></param>
        /// <param name="id"></param>
        /// <param name="monitor"></param>
        /// <returns></returns>
        internal static IPhysicalApplianceSession Create(PhysicalApplianceShell shell, Guid id, StatusMonitor monitor)
        {
            IPhysicalApplianceSession physicalApplianceSession;
            lock (_syncLock)
            {
                physicalApplianceSession = new PhysicalApplianceSession(shell, id.ToString(), monitor);
                Add(physicalApplianceSession);
            }
            return physicalApplianceSession;
        }

        /// <summary>
        /// Create
        /// </summary>
        /// <param name="shell"></param>
        /// <param name="id"></param>
        /// <param name="monitor"></param>
        /// <returns></returns>
        internal static IPhysicalApplianceSession Create(PhysicalApplianceShell shell, string id, StatusMonitor monitor)
        {
            IPhysicalApplianceSession physicalApplianceSession;
            lock (_syncLock)
            {
                physicalApplianceSession = new PhysicalApplianceSession(shell, id, monitor);
                Add(physicalApplianceSession);
            }
            return physicalApplianceSession;
        }

        #endregion
    }
    #endregion
}
