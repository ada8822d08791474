/*
 * Runs shell commands on a remote Unix host over SSH and uploads streams, readers or text to it.
 * Execute(Command) tags the command with a ddb_info variable, Execute(ShellCommand) wires
 * cancellation and translates errors, and Execute(Command, int) opens a shell and session. The
 * private five-argument Execute then waits for a prompt, sends the command and trades responses
 * until it is done. A cancel sets a flag under _cancelLock that is checked between steps, and
 * _shell holds the current shell so cancel and abort sequences can reach it. The timeout and
 * termination monitor are static and shared by all instances.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;
using Zalvitec.Common.Utilities;
using Zalvitec.Logging;
using Zalvitec.Shell.Arguments;
using Zalvitec.Shell.Commands;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.Shell.Interfaces;
using Zalvitec.Shell.SSH;
using Zalvitec.Shell.Win32;

namespace Zalvitec.Shell
{
    [Serializable]
    public class SshAdapter : ICloneable, ICommandAdapter, ISFTPAdapter, IDisposable
    {
        /// <summary>
        /// 60000 ms is 60 seconds. This is the starting value of the shared timeout behind
        /// ConnectionTimeout.
        /// </summary>
        public static readonly int DefaultTimeout = 60000;

        static readonly object termSyncLock = new object();
        /// <summary>
        /// Created when the type is initialized, with OnExit as its callback. OnExit and OnStop
        /// dispose it, and OnStart creates a new one.
        /// </summary>
        private static TerminationMonitor termMon = new TerminationMonitor(OnExit);
        /// <summary>
        /// This value is shared by every adapter. It is the timeout passed both to shells opened
        /// directly and to ServiceLocator in GetShell.
        /// </summary>
        static int defaultTimeout = DefaultTimeout;

        /// <summary>
        /// WaitForPrompt sends its echo at most this many times, waiting up to 15 seconds for each.
        /// </summary>
        private const int maximumPromptEchoRetries = 5;

        /// <summary>
        /// Guards _cancel, which the cancel handler sets on the thread raising OnCancel while the
        /// executing thread reads it.
        /// </summary>
        readonly object _cancelLock = new object();
        /// <summary>
        /// The one-byte sequence written to the shell whenever a command is cancelled or fails.
        /// </summary>
        static readonly byte[] _cancelSequence = new byte[] { 3 };

        /// <summary>
        /// Set by cancelCommand_OnCancel, consumed and cleared by IsCanceled, and reset by
        /// ReleaseCancel after every Execute and ExecuteBlocking.
        /// </summary>
        private bool _cancel;
        /// <summary>
        /// Holds the shell of the command in progress, so SendCancel and SendAbort write to the
        /// same connection. Each execution replaces it, and the shell is disposed when that
        /// execution's using block ends.
        /// </summary>
        private IShell _shell = null;
        private SshAdapterErrorEvent myEvent;

        public delegate void SshAdapterErrorEvent(object sender, ChannelErrorEventArgs e);


        public SshAdapter(SshShellCommandContext ctx)
        {
            Context = ctx;
        }

        public SshAdapter(String host, String user, String password, String rootPassword, int port)
            : this(new SshShellCommandContext(host, user, password, rootPassword, port))
        {
        }

        /// <summary>
        /// Set only by the constructors and copied into each command's Context before it runs.
        /// </summary>
        public SshShellCommandContext Context { get; private set; }

        /// <summary>
        /// Writing this changes the timeout for every adapter, and it affects only shells opened
        /// after the change.
        /// </summary>
        public static int ConnectionTimeout
        {
            get { return defaultTimeout; }
            set { defaultTimeout = value; }
        }

        /// <summary>
        /// The copy shares the same Context object but starts with no error handlers, no shell and
        /// a clear cancel flag.
        /// </summary>
        public object Clone()
        {
            return new SshAdapter(Context);
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only drops the SshAdapterError handlers. The shell is disposed per command, not here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            myEvent = null;
        }

        ~SshAdapter()
        {
            Dispose(false);
        }



        /// <summary>
        /// The lock and null check make repeated calls harmless. The finally clears the field even
        /// when the monitor's Dispose throws.
        /// </summary>
        private static void OnExit(object sender, EventArgs args)
        {
            lock (termSyncLock)
            {
                if (termMon != null)
                {
                    try
                    {
                        termMon.Dispose();
                    }
                    finally
                    {
                        termMon = null;
                    }
                }
            }
        }

        public static void OnStart()
        {
            termMon = new TerminationMonitor(OnExit);
        }

        public static void OnStop()
        {
            OnExit(null, null);
        }

        /// <summary>
        /// The same compare-and-swap retry loop as the channel events: it repeats until
        /// CompareExchange returns the delegate just built, so concurrent subscribers do not
        /// overwrite one another.
        /// </summary>
        public event SshAdapterErrorEvent SshAdapterError
        {
            add
            {
                SshAdapterErrorEvent prevHandler = myEvent;
                SshAdapterErrorEvent newHandler;

                do
                {
                    newHandler = prevHandler;

                    newHandler += value;
                    prevHandler =
                        System.Threading.Interlocked.CompareExchange(ref myEvent, newHandler, prevHandler);
                }
                while (prevHandler != newHandler);
            }

            remove
            {
                SshAdapterErrorEvent prevHandler = myEvent;
                SshAdapterErrorEvent newHandler;
                do
                {
                    newHandler = prevHandler;
                    newHandler -= value;
                    prevHandler =
                        System.Threading.Interlocked.CompareExchange(ref myEvent, newHandler, prevHandler);
                }
                while (prevHandler != newHandler);

            }
        }

        public IShellEscaper GetShellEscaper()
        {
            return new UnixShellCommandEscaper();
        }

        public virtual object Execute(Command command)
        {
            string codeVersion =
                string.Format("ixleVan Backup & Replication {0}",
                              Assembly.GetExecutingAssembly().GetName().Version.ToString().Substring(0, 5));

            // The check keeps any value already set, so a command run a second time does not have
            // the key added again.
            if (!command.EnvironmentVariables.ContainsKey("ddb_info"))
            {
                command.EnvironmentVariables.Add("ddb_info", StringFactory.CreateReadOnlySecureString(codeVersion));
            }

            return Execute(command as ShellCommand);
        }

        /// <summary>
        /// Execute a single command and throw in case of error
        /// </summary>
        /// <param name="command">The command to execute</param>
        /// <returns>The command result</returns>
        public object Execute(ShellCommand command)
        {
            try
            {
                Zalvitec.Logging.Logger.Get().EnterMethod("SshAdapter:Execute 1 params");

                //See if the command is a ICancelableCommand, it it is, add to the OnCancel event for this command.
                ICancelableCommand cancelableCommand = command as ICancelableCommand;
                if (cancelableCommand != null)
                {
                    // With this subscription, a cancel raised while the command runs sets _cancel
                    // through cancelCommand_OnCancel. ReleaseCancel in the finally removes it.
                    cancelableCommand.OnCancel += new EventHandler<ShellCommandCancelEventArgs>(cancelCommand_OnCancel);
                }

                command.Context = Context;
                // -1 reaches ToTimeSpan, which turns any value of zero or below into
                // TimeSpan.Zero.
                return Execute(command, -1);
            }
            catch (Exception e)
            {
                Logger.Get().WriteError(e);

                if (e.InnerException != null)
                {
                    Logger.Get().WriteError(e.InnerException);
                }

                throw Zalvitec.Common.ErrorHandler.BET.BackEndToolsErrorHandler.Get().Translate(e);
            }
            finally
            {
                // Runs on success and on failure, so the handler never outlives the call and a
                // late cancel cannot leak into the next command.
                ReleaseCancel(command);
                Zalvitec.Logging.Logger.Get().LeaveMethod("SshAdapter:Execute 1 params");
            }
        }

        /// <summary>
        /// On failure, the translated exception is logged and its Message is returned in place of
        /// the result. Callers therefore get a string both for errors and for commands whose result
        /// is a string.
        /// </summary>
        public object ExecuteNoThrow(Command command)
        {
            Logger.Get().EnterMethod("SshAdapter:ExecuteNoThrow");
            try
            {
                return Execute(command);
            }
            catch (Exception e)
            {
                Zalvitec.Logging.Logger.Get().WriteError(e);
                return e.Message;
            }
            finally
            {
                Logger.Get().LeaveMethod("SshAdapter:ExecuteNoThrow");
            }
        }

        /// <summary>
        /// Execute a blocking command and keep waiting until the command
        /// is canceled or aborted.
        /// </summary>
        /// <param name="command">The command to execute</param>
        /// <param name="millisecondsTimeout">Timeout in milliseconds</param>
        /// <returns>The command result</returns>
        public virtual object ExecuteBlocking(ShellCommand command, int millisecondsTimeout)
        {
            Logger.Get().EnterMethod("SshAdapter:ExecuteBlocking");
            Logger.Get().WriteDebug("Command Type: [{0}]", command.GetType());

            if (!(command is IBlockingCommand))
            {
                throw new CommandException("ShellCommand must implement IBlockingException.");
            }

            try
            {
                //See if the command is a ICancelableCommand, it it is, add to the OnCancel 
                //event for this command.
                ICancelableCommand cancelableCommand = command as ICancelableCommand;
                if (cancelableCommand != null)
                {
                    cancelableCommand.OnCancel += new EventHandler<ShellCommandCancelEventArgs>(cancelCommand_OnCancel);
                }

                IBlockingCommand blocking = command as IBlockingCommand;

                //Set the context
                command.Context = Context;

                //Use the appropriate shell for the task.
                if (command.RequiresNewConnection)
                {
                    _shell = new SSH.Shell(Context, TimeSpan.FromMilliseconds(defaultTimeout));
                }
                else
                {
                    _shell = GetShell();
                }

                // The shell and its session are disposed when the method leaves by any path,
                // including the cancel and abort returns inside the loop.
                using (_shell)
                {
                    using (_shell.GetSession())
                    {
                        try
                        {
                            //Set the shell command text.
                            String shellCommandText = ToString(command);

                            Logger.Get().WriteDebug("COMMAND on " + Context.Host + ": " + shellCommandText);

                            //Check for cancel
                            if (IsCanceled(_shell))
                            {
                                // A cancel that arrived before the prompt was reached ends the
                                // call with an empty string as the result.
                                return SendCancel();
                            }

                            //Wait for a command prompt.
                            Logger.Get().WriteDebug("Wait for prompt");
                            WaitForPrompt(_shell);

                            Logger.Get().WriteDebug("Sending Command: {0}", shellCommandText);

                            //See if we have any input to pipe to the standard input of the command
                            if (command is IInputableCommand)
                            {
                                // Input is piped through echo inside single quotes. For example,
                                // input it's becomes echo 'it'\''s' | <command>.
                                String inputText = EscapeSingleQuotes(((IInputableCommand)command).InputString);
                                String echo = string.Format("echo '{0}' | {1}", inputText, shellCommandText);
                                _shell.Send(echo);
                            }
                            else
                            {
                                _shell.Send(shellCommandText);
                            }

                            //Check for cancel
                            if (IsCanceled(_shell))
                            {
                                return SendCancel();
                            }

                            Regex expect = ToRegex(command.ExpectPattern());

                            //Set the timeout
                            TimeSpan timeout = TimeSpan.FromMilliseconds(millisecondsTimeout);


                            //Block until the result comes in.
                            String response = _shell.Wait(expect, timeout);
                            // The value returned by Respond is not used here. The five-argument
                            // Execute instead loops on it.
                            command.Respond(response);

                            // This loop leaves only through a cancel or the command's Abort flag,
                            // and both return an empty string. It polls once a second.
                            while (true)
                            {
                                //Check for cancel
                                if (IsCanceled(_shell))
                                {
                                    Logger.Get().WriteDebug("Command canceled");
                                    return SendCancel();
                                }

                                //Check for abort
                                if (blocking.Abort)
                                {
                                    Logger.Get().WriteDebug("Command aborted.");
                                    return SendAbort();
                                }

                                Thread.Sleep(1000); //Don't use all the CPU cycles while we are waiting
                            }
                        }
                        catch
                        {
                            // Any failure first interrupts the remote command with the cancel
                            // sequence, then rethrows so the outer catch can log and translate it.
                            SendCancel();
                            throw;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Get().WriteError(e);

                if (e.InnerException != null)
                {
                    Logger.Get().WriteError(e.InnerException);
                }

                throw Zalvitec.Common.ErrorHandler.BET.BackEndToolsErrorHandler.Get().Translate(e);
            }
            finally
            {
                ReleaseCancel(command);
                Logger.Get().LeaveMethod("SshAdapter:ExecuteBlocking");
            }
        }

        /// <summary>
        /// Removing a new delegate instance works because delegates compare equal by target and
        /// method. Clearing the flag means a cancel that arrives after the command ends is not seen
        /// by the next command on this adapter.
        /// </summary>
        private void ReleaseCancel(ShellCommand command)
        {
            ICancelableCommand cancelableCommand = command as ICancelableCommand;
            if (cancelableCommand != null)
            {
                cancelableCommand.OnCancel -= new EventHandler<ShellCommandCancelEventArgs>(cancelCommand_OnCancel);
            }
            lock (_cancelLock)
            {
                this._cancel = false;
            }
        }

        /// <summary>
        /// Handler for a ShellCommand.OnCancel calls.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void cancelCommand_OnCancel(object sender, EventArgs e)
        {
            Logger.Get().EnterMethod("Unix:Shell:SshAdapter:cancelCommand_OnCancel");
            try
            {
                lock (_cancelLock)
                {
                    SendCancel();
                    this._cancel = true;
                }
            }
            catch (Exception ex)
            {
                Zalvitec.Logging.Logger.Get().WriteError(ex);
                throw;
            }
            finally
            {
                Logger.Get().LeaveMethod("Unix:Shell:SshAdapter:cancelCommand_OnCancel");
            }
        }

        public virtual object Execute(Command command, int millisecondsTimeout)
        {
            try
            {
                var sshCommand = command as ShellCommand;
                if (sshCommand == null)
                {
                    throw new ApplicationException("Incorrect adapter for this command type");
                }
                Zalvitec.Logging.Logger.Get().EnterMethod("SshAdapter:Execute 2 params");
                if (command == null)
                {
                    throw new ArgumentNullException("command");
                }

                Zalvitec.Logging.Logger.Get().WriteDebug("Command Type: [{0}]", command.GetType());
                // The pattern, timeout and command text are all computed before any shell is
                // opened, so an invalid regex fails without connecting.
                Regex expect = ToRegex(sshCommand.ExpectPattern());
                TimeSpan timeout = ToTimeSpan(millisecondsTimeout);
                string commandText = ToString(command);

                // PreExecuteAction runs before the shell is chosen. PostExecuteAction runs only
                // after a successful run, not on an exception.
                sshCommand.PreExecuteAction(this);

                if (sshCommand.RequiresNewConnection)
                {
                    _shell = new SSH.Shell(Context, TimeSpan.FromMilliseconds(defaultTimeout));
                }
                else
                {
                    _shell = GetShell();
                }
                object result;
                using (_shell)
                {
                    using (_shell.GetSession())
                    {
                        try
                        {
                            Logger.Get().WriteDebug("COMMAND on " + Context.Host + ": " + commandText);
                            result = Execute(_shell, commandText,
                                             sshCommand, expect, timeout);

                        }
                        catch
                        {
                            // A failure interrupts whatever is running remotely before the
                            // exception propagates.
                            _shell.SendCancel(_cancelSequence);
                            throw;
                        }
                    }
                }

                sshCommand.PostExecuteAction(this);
                return result;
            }
            finally
            {
                Zalvitec.Logging.Logger.Get().LeaveMethod("SshAdapter:Execute 2 params");
            }
        }

        /// <summary>
        /// The environment assignments come first, then the escaped command, then a bash history
        /// clear. For example, if Build returns ls -l, the text is &lt;variables&gt;ls -l; history
        /// -c.
        /// </summary>
        private string ToString(Command command)
        {
            var result = new StringBuilder(command.EnvironmentVariables.ToUnixString(true));
            result.Append(command.Build(GetShellEscaper()));
            result.Append("; history -c");
            return result.ToString();
        }

        /// <summary>
        /// Each quote becomes close-quote, escaped quote, reopen-quote. For example, a'b becomes
        /// a'\''b, which stays a single argument inside '...'. Null passes through as null.
        /// </summary>
        private static string EscapeSingleQuotes(string text)
        {
            return text == null ? null : text.Replace("'", "'\\''");
        }

        /// <summary>
        /// Each attempt sends an echo and waits up to 15 seconds for the shell to answer. An
        /// exception counts as a miss, and the fifth miss is rethrown, so the worst case is about
        /// 75 seconds of waiting.
        /// </summary>
        private static void WaitForPrompt(IShell shell)
        {
            int attempt = 0;
            while (attempt < maximumPromptEchoRetries)
            {
                try
                {
                    shell.Send("echo waiting for prompt");
                    shell.Wait(TimeSpan.FromSeconds(15 /*secs*/));
                    break;
                }
                catch (Exception)
                {
                    attempt++;
                    if (attempt < maximumPromptEchoRetries)
                    {
                        Logger.Get().WriteDebug("No response from prompt, retrying (attempt {0} of {1}).", attempt, maximumPromptEchoRetries);
                    }
                    else
                        throw;
                }
            }
        }

        /// <summary>
        /// Checks for a cancel between every step. After the first response, Respond decides the
        /// next move: null ends the exchange, an empty string waits for more output, and any other
        /// string is sent as input. The last response is then handed to Parse.
        /// </summary>
        private object Execute(IShell shell, string commandText,
                             ShellCommand command, Regex expect, TimeSpan timeout)
        {
            Logger.Get().EnterMethod("SshAdapter:Execute 5 params");
            var status = command as ICommandStatus;
            try
            {
                // check if the command got canceled while we were validating it
                if (IsCanceled(shell))
                {
                    return SendCancel();
                }

                Logger.Get().WriteDebug("Wait for prompt");
                WaitForPrompt(shell);

                Logger.Get().WriteDebug("Sending Command: {0}", commandText);
                if (command is IInputableCommand)
                {
                    var inputText = EscapeSingleQuotes(((IInputableCommand)command).InputString);
                    var echo = string.Format("echo '{0}' | {1}", inputText, commandText);
                    shell.Send(echo);
                }
                else
                {
                    shell.Send(commandText);
                }

                // Check if it's rendered obsolete by that Send.
                if (IsCanceled(shell))
                {
                    return SendCancel();
                }

                string response = shell.Wait(expect, timeout);

                if (IsCanceled(shell))
                {
                    return SendCancel();
                }

                String condition = command.Respond(response);
                // check if the command got canceled while we were waiting for the answer
                if (IsCanceled(shell))
                {
                    return SendCancel();
                }

                while (condition != null)
                {
                    if (IsCanceled(shell))
                    {
                        return SendCancel();
                    }
                    // An empty condition sends nothing and only waits for the next response that
                    // matches expect.
                    if (condition != string.Empty)
                    {
                        shell.Send(condition);
                        // After QUIT is sent the loop stops without waiting again, so Parse
                        // receives the response that led to QUIT.
                        if (condition == "QUIT") break;
                    }
                    response = shell.Wait(expect, timeout);
                    condition = command.Respond(response);
                }
                return IsCanceled(shell) ? SendCancel() : command.Parse(response);
            }
            finally
            {
                // OnCommandEnded runs only for commands that implement ICommandStatus with
                // StatusEnabled true. It also runs on cancel and on exceptions.
                if (!(status == null || !status.StatusEnabled))
                    status.OnCommandEnded();
                Logger.Get().LeaveMethod("SshAdapter:Execute 5 params");
            }
        }

        /// <summary>
        /// Returns an empty string so callers can return the result of SendCancel directly as the
        /// command's result.
        /// </summary>
        private string SendCancel()
        {
            if (_shell != null)
            {
                _shell.SendCancel(_cancelSequence);
            }
            return string.Empty;
        }

        /// <summary>
        /// Writes a literal ABORT line to the current shell, which ExecuteBlocking uses when the
        /// command's Abort flag is set.
        /// </summary>
        private string SendAbort()
        {
            if (_shell != null)
            {
                _shell.SendRaw("ABORT\r\n");
            }

            return string.Empty;
        }

        /// <summary>
        /// This test-and-clear happens under the lock, so each cancel is reported exactly once. The
        /// shell's own cancel state is also cleared.
        /// </summary>
        bool IsCanceled(IShell shell)
        {

            lock (_cancelLock)
            {
                if (this._cancel)
                {
                    this._cancel = false;
                    shell.ClearCancel();
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Zero or negative values become TimeSpan.Zero. For example, -1 gives zero and 2500 gives
        /// 2.5 seconds.
        /// </summary>
        static TimeSpan ToTimeSpan(int millisecondsTimeout)
        {
            return millisecondsTimeout <= 0 ? TimeSpan.Zero : TimeSpan.FromMilliseconds(millisecondsTimeout);
        }

        public void Upload(Stream source, String remotePath)
        {
            this.Upload(source, remotePath, false);
        }

        /// <summary>
        /// Each upload takes a shell from GetShell and disposes both the uploader and the shell
        /// when done. The other overloads follow the same pattern for readers and text.
        /// </summary>
        public void Upload(Stream source, String remotePath, bool append)
        {
            using (IShell shell = GetShell())
            {
                using (StreamUploader uploader = new StreamUploader(shell))
                {
                    uploader.Upload(source, remotePath, append);
                }
            }
        }

        public void Upload(TextReader reader, String remotePath, bool append)
        {
            using (IShell shell = GetShell())
            {
                using (StreamUploader uploader = new StreamUploader(shell))
                {
                    uploader.Upload(reader, remotePath, append);
                }
            }
        }

        public void Upload(String text, String remotePath, bool append)
        {
            using (IShell shell = GetShell())
            {
                using (StreamUploader uploader = new StreamUploader(shell))
                {
                    uploader.Upload(text, remotePath, append);
                }
            }
        }

        /// <summary>
        /// Uses the Context credentials and port together with the shared static timeout.
        /// </summary>
        IShell GetShell()
        {
            return ServiceLocator.Get().GetShell(Context.Host, Context.User, Context.Password, Context.RootPassword, Context.Port, defaultTimeout);
        }

        /// <summary>
        /// A null or empty pattern yields null instead of a Regex that would match everything.
        /// </summary>
        static Regex ToRegex(string pattern)
        {
            return string.IsNullOrEmpty(pattern) ? null : new Regex(pattern);
        }
    }
}
