/*
 * Runs a BET shell command as a local Windows process and drives it interactively. Each standard
 * output line goes to the command's Respond method, and its answer is written back to standard
 * input. Standard error lines are sorted into noise, warnings and fatal errors. Execute(Command)
 * first prepares dependencies and environment values; the private Execute then starts the process,
 * polls for a recorded fatal message or a cancel request, and hands shutdown to
 * EndAsyncProcessing. The fields hold one run's state and are shared by the polling thread, the
 * process event threads, the cancel handler and a sanity-monitor thread, with separate locks for
 * the cancel flag, the fatal message and the monitor handshake. After shutdown a recorded fatal
 * message becomes a CommandException; otherwise the collected final output is parsed into the
 * result.
 */
using System;
using System.Diagnostics;

namespace Zalvitec.BET
{
    using System.ComponentModel;
    using System.Reflection;
    using System.Security;
    using System.Text;
    using System.Threading;
    using System.Text.RegularExpressions;
    using Zalvitec.BET.ESXHost;
    using Zalvitec.BET.ESXHost.Commands;
    using Zalvitec.BET.Interfaces;
    using Zalvitec.Common;
    using Zalvitec.Common.ErrorHandler;
    using Zalvitec.Common.ErrorHandler.BET;
    using Zalvitec.Common.Exceptions.Shell;
    using Zalvitec.Common.Utilities;
    using Zalvitec.Shell;
    using Zalvitec.Shell.Arguments;
    using Zalvitec.Shell.Commands;
    using Zalvitec.Shell.Commands.Unix;
    using Zalvitec.Shell.DependencyManagement;
    using Zalvitec.Shell.Interfaces;
    using Zalvitec.Logging;

    public class BETWinShellAdapter : WinShellAdapter
    {
        #region Constants

        /// <summary>
        /// Splits a FATAL or RETRY line into a type, a word id, free content and a trailing
        /// parenthesized detail whose nested parentheses are balanced by the number group. Only
        /// content is used. For "FATAL 42 disk open failed (code 5)", id is "42", content is "disk
        /// open failed " and detail is "(code 5)", so HandleFatalMessage keeps "disk open failed".
        /// A line with no parenthesized tail does not match.
        /// </summary>
        private const string ERROR_DETAILS_REGEX = @"(?<type>FATAL|RETRY)\s(?<id>\w*)\s(?<content>.*)(?<detail>\((?>[^()]+|\( (?<number>)|\)(?<-number>))*(?(number)(?!))\))";

        #endregion

        #region Data Members

        public IDependencyManagers DependencyManagers;

        /// <summary>
        /// Set by OnCommandCancel and read by the polling loop, always under _cancelLock.
        /// </summary>
        private bool _cancel;

        /// <summary>
        /// First fatal text seen on standard error in the current run. Empty means none, so each
        /// Handle method writes it only while it is still empty, and later errors are ignored.
        /// </summary>
        private string _fatalErrorMessage;
        /// <summary>
        /// Reset to -1 each run and set once the child starts; it feeds the log lines.
        /// </summary>
        private int _processId;
        /// <summary>
        /// Untranslated fatal line, overwritten on every fatal line, even after the first.
        /// CheckForFatalMessage wraps it as the inner exception.
        /// </summary>
        private string _fatalRawErrorMessage;
        /// <summary>
        /// Collects the output lines for which the command replied with nothing or with QUIT. It is
        /// null until the first such line and is passed to Parse as it stands.
        /// </summary>
        private string _finalOutput;

        private readonly object _cancelLock = new Object();
        private readonly object _fatalMessageLock = new Object();
        /// <summary>
        /// The monitor thread waits on this lock, and a pulse from EndAsyncProcessing releases it.
        /// </summary>
        private readonly object _processSanityLock = new Object();
        /// <summary>
        /// Value of the VddkDebug app setting, or null when the setting is missing; when present,
        /// it is passed to the child as VDDK_DEBUG.
        /// </summary>
        private readonly string _vddkDebug;

        /// <summary>
        /// Matches lines that start with "*", or with a bracketed token holding a single-quoted
        /// part, followed by whitespace, such as "[x 'y'] text". These lines are only logged.
        /// </summary>
        private static readonly Regex VddkSpamRegex = new Regex(@"^((\[.+'.+'\])|(\*))\s.*");
        /// <summary>
        /// Every logging helper reads this command's ID, so it must be set before any helper runs.
        /// </summary>
        private ShellCommandBET _command;
        private Thread _processTimeToLiveThread;

        #endregion

        #region Constructors

        public BETWinShellAdapter(IDependencyManagers dependencyManagers)
        {
            DependencyManagers = dependencyManagers;
            _vddkDebug = AppConfigHelper.GetValue("VddkDebug", (string)null);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs the dependency checks for every command, but takes the interactive process path
        /// only for ShellCommandBET and passes all other commands to the base adapter.
        /// </summary>
        public override object Execute(Command command)
        {

            VerifyDependencies(command);

            if (command is ShellCommandBET)
            {
                return Execute(command as ShellCommandBET);
            }

            return base.Execute(command);
        }

        private object Execute(ShellCommandBET command)
        {
            // Event handlers on other threads reach the command through this field. The resets
            // below clear state left by an earlier run on this instance, so two runs at once on
            // one instance would share these fields.
            _command = command;

            LogEnteringMethodWithCommand();

            _fatalErrorMessage = string.Empty;
            _processId = -1;
            _finalOutput = null;
            lock (_cancelLock)
            {
                _cancel = false;
            }

            try
            {
                // Subscribed before the process starts, so a cancel raised at any point sets
                // _cancel; the finally block unsubscribes it.
                AddCancelHandler();

                //on localhost we don't have to send the command along via stdin on an ssh session, just treat it as if it were a local command.
                command.Context = null;

                using (Process process = new Process { StartInfo = CreateProcessStartInfo() })
                {
                    LogDebugInfoWithCommand("COMMAND on localhost: {0} {1}", process.StartInfo.FileName, process.StartInfo.Arguments);

                    BeginAsyncProcessing(process);

                    // Polls every 100 ms. A recorded fatal message only ends the polling and
                    // leaves the process to EndAsyncProcessing. A cancel request first writes an
                    // abort line to the process.
                    while (!process.HasExited)
                    {
                        if (FatalMessageHasBeenReceived())
                        {
                            lock (_fatalMessageLock)
                            {
                                LogDebugInfoWithCommand("Loop exiting due to fatal error:  {0}", _fatalErrorMessage);
                                break;
                            }
                        }

                        if (CommandHasBeenCanceled())
                        {
                            LogDebugInfoWithCommand("Loop exiting due to _cancel");
                            SendAbort(process);
                            break;
                        }

                        Thread.Sleep(100);
                    }

                    LogDebugInfoWithCommand("Exited loop");

                    // Waits for the process to end, or kills it, and drains pending output before
                    // the fatal check, so errors in the final lines are still seen.
                    EndAsyncProcessing(process);

                    CheckForFatalMessage();
                }

                LogDebugInfoWithCommand("Exiting.  Final output:  {0} ", _finalOutput);

                // A canceled run returns an empty string without parsing; otherwise _finalOutput,
                // which may be null, goes to the command's parser.
                return CommandHasBeenCanceled() ? string.Empty : command.Parse(_finalOutput);
            }
            catch (Exception ex)
            {
                LogErrorWithCommand(ex);
                // Every failure, including the CommandException from CheckForFatalMessage, leaves
                // through the error handler's Translate.
                throw BackEndToolsErrorHandler.Get().Translate(ex);
            }
            finally
            {
                RemoveCancelHandler();
                EndStatusMonitoring();

                LogLeavingMethodWithCommand();
            }
        }

        /// <summary>
        /// Points the command at the local dependency manager's execution context. When the command
        /// needs a package, it checks that the package is ready and adds library variables for VDDK
        /// and DD Boost packages. Values already present are kept, and nothing is added when the
        /// EnvironmentVariables dictionary is null.
        /// </summary>
        private void VerifyDependencies(Command command)
        {
            var localDepMgr = DependencyManagers.GetLocalDependencyManager();
            command.ExecutionContext = localDepMgr.ExecutionContext;

            Package package = command.RequiredPackage();
            if (package == null)
            {
                return;
            }
            localDepMgr.VerifyReadyToRunCommand(package);

            IVddkPackage vddkPackage = package as IVddkPackage;
            if (vddkPackage != null && command.EnvironmentVariables != null &&
                !command.EnvironmentVariables.ContainsKey("VIX_LIBDIR"))
            {
                SecureString vddk = StringFactory.CreateReadOnlySecureString(vddkPackage.VddkPath);
                command.EnvironmentVariables.Add("VIX_LIBDIR", vddk);
            }

            IDdBoostPackage ddbPackage = package as IDdBoostPackage;
            if (ddbPackage != null && command.EnvironmentVariables != null)
            {
                if (!command.EnvironmentVariables.ContainsKey("ddb_libdir"))
                {
                    SecureString ddb = StringFactory.CreateReadOnlySecureString(ddbPackage.DdbPath);
                    command.EnvironmentVariables.Add("ddb_libdir", ddb);
                }
                // Built from a fixed product text and the first five characters of the executing
                // assembly's version string.
                string ddbInfo = string.Format("ixleVan Backup & Replication {0}", Assembly.GetExecutingAssembly().GetName().Version.ToString().Substring(0, 5));
                if (!command.EnvironmentVariables.ContainsKey("ddb_info"))
                {
                    command.EnvironmentVariables.Add("ddb_info", StringFactory.CreateReadOnlySecureString(ddbInfo));
                }
            }
        }

        /// <summary>
        /// Kills the process with this id if it still runs. GetProcessById throws ArgumentException
        /// when no such process exists, which is logged as nothing to clean. Any other failure,
        /// such as the process ending between lookup and Kill, is logged and swallowed so the
        /// monitor thread carries on.
        /// </summary>
        private static void CleanupLeftoverProcess(int id)
        {
            Logger.Get().EnterMethod("Process::SanityMonitor:CleanupLeftoverProcess");

            try
            {
                try
                {
                    Process p = Process.GetProcessById(id);
                    string procName = p.ProcessName;
                    Logger.Get().WriteDebug("Process::SanityMonitor - attempting to kill process {0} ({1})", procName, id);
                    p.Kill();
                    Logger.Get().WriteDebug(
                        "Process::SanityMonitor - killed process {0} ({1}) successfully.",
                        procName, 
                        id);
                }
                catch (ArgumentException)
                {
                    Logger.Get().WriteDebug(
                        "Process::SanityMonitor -cleanup could not locate the id ({0}); nothing to cleanup.",
                        id);
                }
                catch (Exception ex)
                { 
                    Logger.Get().WriteDebug(
                        "Process::SanityMonitor - cleanup encountered an exception: ");
                    Logger.Get().WriteError(ex);
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("Process::SanityMonitor:CleanupLeftoverProcess");
            }
        }

        private void AddCancelHandler()
        {
            var cmd = _command as ICancelableCommand;
            if (cmd != null)
            {
                cmd.OnCancel += OnCommandCancel;
            }
        }

        private void RemoveCancelHandler()
        {
            var cmd = _command as ICancelableCommand;
            if (cmd != null)
            {
                cmd.OnCancel -= OnCommandCancel;
            }
        }

        /// <summary>
        /// Runs on whatever thread raises OnCancel and only sets the flag; the polling loop acts on
        /// it within about 100 ms.
        /// </summary>
        private void OnCommandCancel(object sender, EventArgs e)
        {
            LogEnteringMethodWithCommand("Win32:WinShellAdapter:CancelCommandOnCancel");

            try
            {
                lock (_cancelLock)
                {
                    _cancel = true;
                }
            }
            finally
            {
                LogLeavingMethodWithCommand("Win32:WinShellAdapter:CancelCommandOnCancel");
            }
        }

        /// <summary>
        /// Splits the built command line at the first space after the first "vzbin". For
        /// "C:\x\vzbin\tool.exe -a b", filename is "C:\x\vzbin\tool.exe" and args is " -a b". A
        /// line without "vzbin", or without a space after it, makes IndexOf or Substring throw.
        /// </summary>
        private ProcessStartInfo CreateProcessStartInfo()
        {
            LogEnteringMethodWithCommand();

            try
            {
                string commandLine = _command.Build(GetShellEscaper());
                int commandStart = commandLine.IndexOf(" ", commandLine.IndexOf("vzbin"));
                string filename = commandLine.Substring(0, commandStart);
                // Replace removes every occurrence of the filename text, not only the leading one.
                string args = commandLine.Replace(filename, string.Empty);

                LogDebugInfoWithCommand("Filename: {0}", filename);
                LogDebugInfoWithCommand("Args: {0}", args);

                ProcessStartInfo startInfo = CreateBaseProcessStartInfo(filename, args);

                AddEnvironmentVariables(startInfo, _command);
                AddVddkEnvironmentVariables(startInfo);
                AddDdbEnvironmentVariables(startInfo, _command);

                return startInfo;
            }
            finally
            {
                LogLeavingMethodWithCommand();
            }
        }

        /// <summary>
        /// Prepends the VDDK directory and its plugins subfolder to PATH. "D:\v" turns PATH "P"
        /// into "D:\v\plugins;D:\v;P", or into "D:\v\plugins;D:\v" when PATH is absent. Nothing
        /// changes without VIX_LIBDIR. Any exception is logged and swallowed, so the process still
        /// starts without these entries.
        /// </summary>
        private void AddVddkEnvironmentVariables(ProcessStartInfo startInfo)
        {
            LogEnteringMethodWithCommand();
            try
            {
                SecureString vddkDir;
                _command.EnvironmentVariables.TryGetValue("VIX_LIBDIR", out vddkDir);

                if (vddkDir == null)
                {
                    return;
                }

                string vddk = StringFactory.DecryptSecureString(vddkDir);

                //Add the VDDK libraries to the path so they can get found by modern version VDDK libraries
                if (startInfo.EnvironmentVariables.ContainsKey("PATH"))
                {
                    startInfo.EnvironmentVariables["PATH"] = vddk + ";" + startInfo.EnvironmentVariables["PATH"];
                    // Runs after the line above, so the plugins folder comes first in the search
                    // order.
                    startInfo.EnvironmentVariables["PATH"] = vddk + "\\plugins;" + startInfo.EnvironmentVariables["PATH"];
                }
                else
                {
                    startInfo.EnvironmentVariables.Add("PATH", vddk);
                    startInfo.EnvironmentVariables["PATH"] = vddk + "\\plugins;" + startInfo.EnvironmentVariables["PATH"];
                }

                if (_vddkDebug != null)
                {
                    if (startInfo.EnvironmentVariables.ContainsKey("VDDK_DEBUG"))
                    {
                        startInfo.EnvironmentVariables["VDDK_DEBUG"] = _vddkDebug;
                    }
                    else
                    {
                        startInfo.EnvironmentVariables.Add("VDDK_DEBUG", _vddkDebug);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("Env vars exception ({0}).", ex.Message);
                Logger.Get().WriteError(ex);
            }
            finally
            {
                LogLeavingMethodWithCommand();
            }
        }

        /// <summary>
        /// Handlers are attached before Start so no line is missed. The read loops begin only after
        /// Start, because BeginOutputReadLine needs a running process with redirected streams.
        /// </summary>
        private void BeginAsyncProcessing(Process process)
        {
            LogEnteringMethodWithCommand();

            try
            {
                process.OutputDataReceived += OnDataReceivedOnStandardOutput;
                process.ErrorDataReceived += OnDataReceivedOnStandardError;
                bool newProcessCreated = process.Start();
                _processId = process.Id;
                LogDebugInfoWithCommand("A new process was created: {0}", newProcessCreated ? "true" : "false");
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
            }
            finally
            {
                LogLeavingMethodWithCommand();
            }
        }

        /// <summary>
        /// Runs as a background thread, so an unfinished monitor does not keep the application
        /// alive; it allows one minute before cleanup.
        /// </summary>
        private void ProcessSanityMonitor(int pId, string name, AutoResetEvent sanityMonitorReady)
        {
            TimeSpan processTimeout = new TimeSpan(0, 1, 0);

            _processTimeToLiveThread = new Thread(() => SanityMonitor(processTimeout, name, pId, sanityMonitorReady))
                                           {
                                               Name = string.Format("Process sanity timer {0}::{1}", name, pId),
                                               IsBackground = true,
                                           };
            _processTimeToLiveThread.Start();


        }

        /// <summary>
        /// Holds _processSanityLock and signals readiness; Monitor.Wait then releases the lock for
        /// up to sanityTimeout. A pulse ends the wait quietly. A timeout means no pulse came in
        /// time, so the monitor kills the main process and each id in ChildProcessIds, then clears
        /// that list. Exceptions are logged, so the thread ends without crashing the application.
        /// </summary>
        private void SanityMonitor(TimeSpan sanityTimeout, string processName, int processId, AutoResetEvent sanityMonitorReady)
        {
            Logger.Get().EnterThread(Thread.CurrentThread.Name);
            Logger.Get().EnterMethod("Process::SanityMonitor->" + processName);

            try
            {
                try
                {
                    lock (_processSanityLock)
                    {
                        Logger.Get().WriteDebug("Process::SanityMonitor({0}) - Entering Wait State.",processName);
                        //Hey I went and got what I needed
                        sanityMonitorReady.Set();
                        
                        bool pulsed = Monitor.Wait(_processSanityLock, sanityTimeout);

                        if (pulsed)
                        {
                            Logger.Get().WriteDebug("Process::SanityMonitor({0}) - Wait has been released via a pulse.", processName);
                            return;
                        }

                        Logger.Get().WriteDebug("Process::SanityMonitor({0}) - Wait has been released via the process timeout check.", processName);
                        CleanupLeftoverProcess(processId);
                        _command.ChildProcessIds.ForEach(CleanupLeftoverProcess);
                        _command.ChildProcessIds.Clear();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteDebug("Process::SanityMonitor({0}) - Exited unexpectedly!  Exception detail follows:", processName);
                    Logger.Get().WriteError(ex);
                }
            }
            finally 
            {
                Logger.Get().LeaveMethod("Process::SanityMonitor->" + processName);
                Logger.Get().LeaveThread(Thread.CurrentThread.Name);
            }
        }


        /// <summary>
        /// Waits up to VddkCleanupTimeoutInSeconds for the process to end; the default of 3600 s
        /// becomes 3,600,000 ms. On exit it drains the output, with the sanity monitor as a guard.
        /// Otherwise it kills the process and allows one more minute. Either way it stops the read
        /// loops, closes stdin, detaches the handlers and closes the process.
        /// </summary>
        private void EndAsyncProcessing(Process process)
        {
            LogEnteringMethodWithCommand();

            try
            {
                if (process.WaitForExit(AppConfigHelper.GetValue("VddkCleanupTimeoutInSeconds", 60 * 60) * 1000))
                {
                    LogDebugInfoWithCommand("Process has exited;  waiting for outstanding events");
                    AutoResetEvent started = new AutoResetEvent(false);
                    try
                    {
                        int id = process.Id;
                        // The monitor must already be waiting before the pulse below. A
                        // Monitor.Pulse with no waiter is lost, and the monitor would then time
                        // out and run its cleanup.
                        ProcessSanityMonitor(id, _command.ID.ToString(), started);
                        //Give a handshake opportunity
                        started.WaitOne(15000);
                    }
                    finally
                    {
                        //Don't leave this to risk another exception
                        started.Close();
                    }

                    // The parameterless overload also waits until redirected output has been read
                    // to the end, so the last lines reach the handlers before the fatal check.
                    process.WaitForExit();
                    lock (_processSanityLock)
                    {
                        // Releases the monitor so it returns without killing anything.
                        Monitor.Pulse(_processSanityLock);
                    }
                    LogDebugInfoWithCommand("Outstanding events processed.");
                }
                else
                {
                    LogDebugInfoWithCommand("Killing a hung process");
                    try
                    {
                        process.Kill();
                        if (!process.WaitForExit(1000 * 60))
                        {
                            LogDebugInfoWithCommand("External process didn't respond to kill signal");
                        }
                    }
                    catch (Win32Exception)
                    {
                        // Kill can fail when the process has already exited; this is logged and
                        // treated as done.
                        LogRaceConditionOnProcessKill();
                    }
                    catch (InvalidOperationException)
                    {
                        LogRaceConditionOnProcessKill();
                    }
                }

                process.CancelOutputRead();
                process.CancelErrorRead();
                process.StandardInput.Close();
                process.OutputDataReceived -= OnDataReceivedOnStandardOutput;
                process.ErrorDataReceived -= OnDataReceivedOnStandardError;
            }
            finally
            {
                process.Close();
                LogLeavingMethodWithCommand();
            }
        }

        private void LogRaceConditionOnProcessKill()
        {
            LogDebugInfoWithCommand("Race condition encountered.  Process exited between check for exit and calling kill.  Either way, the process has exited, so we can continue.");
        }

        private void BeginStatusMonitoring()
        {
            if (_command.StatusEnabled)
            {
                _command.OnCommandSent();
            }
        }

        private void EndStatusMonitoring()
        {
            if (_command.StatusEnabled)
            {
                _command.OnCommandEnded();
            }
        }

        /// <summary>
        /// Reads under _fatalMessageLock. The Handle methods call it while already holding that
        /// lock, which works because C# locks are reentrant on the same thread.
        /// </summary>
        private bool FatalMessageHasBeenReceived()
        {
            bool hasFatalMessage;
            lock (_fatalMessageLock)
            {
                hasFatalMessage = !string.IsNullOrEmpty(_fatalErrorMessage);
            }
            return hasFatalMessage;
        }

        private bool CommandHasBeenCanceled()
        {
            bool commandHasBeenCanceled;
            lock (_cancelLock)
            {
                commandHasBeenCanceled = _cancel;
            }
            return commandHasBeenCanceled;
        }

        /// <summary>
        /// Throws with the stored message and the raw line as the inner exception; returns quietly
        /// when nothing fatal was recorded.
        /// </summary>
        private void CheckForFatalMessage()
        {
            LogEnteringMethodWithCommand();

            try
            {
                if (!FatalMessageHasBeenReceived())
                {
                    return;
                }

                lock (_fatalMessageLock)
                {
                    LogDebugInfoWithCommand("Command failed with message:  {0}", _fatalErrorMessage);
                    throw new CommandException(_fatalErrorMessage, new Exception(_fatalRawErrorMessage));
                }
            }
            finally
            {
                LogLeavingMethodWithCommand();
            }
        }

        /// <summary>
        /// Vmbatch backups that still use vmbatch get "PASS ABORT". Every other command gets
        /// "ABORT", including vmbatch backups with DoNotUseVmBatch set.
        /// </summary>
        private void SendAbort(Process process)
        {
            ShellCommandVmbatchBackup vmbatch = _command as ShellCommandVmbatchBackup;
            if (vmbatch != null && !vmbatch.DoNotUseVmBatch)
            {
                WriteToProcess(process, "PASS ABORT");
            }
            else
            {
                WriteToProcess(process, "ABORT");
            }
        }

        /// <summary>
        /// Runs on an event thread for each stdout line, and blank lines are skipped. A null or
        /// empty reply from Respond records the line and sends nothing. "QUIT" records the line and
        /// sends QUIT. A whitespace-only reply is neither recorded nor sent. Any other text is sent
        /// to stdin.
        /// </summary>
        private void OnDataReceivedOnStandardOutput(object sender, DataReceivedEventArgs args)
        {
            Process process = (Process)sender;
            string message = args.Data;

            if (IsDiscardableOutput(message))
            {
                return;
            }

            LogDebugInfoWithCommand("Received on standard output:  {0}", message);

            string response = _command.Respond(message);

            if (ReadyToExit(response))
            {
                _finalOutput += message;
            }

            if (string.IsNullOrEmpty(response) || response.Trim() == string.Empty)
            {
                LogDebugInfoWithCommand("Determined response: no response necessary; nothing to send.");
                return;
            }

            LogDebugInfoWithCommand("Determined response and sending to standard input:  {0}", response);

            WriteToProcess(process, response);
        }

        /// <summary>
        /// Each stderr line goes to the first branch that matches, so the order decides the
        /// outcome; spam is tested before warnings and fatals. Fatal, bind-failure, "[error]",
        /// "???" and access-violation lines are recorded as the run's fatal message. Fatal, "RETRY
        /// aborted" and "???" lines also make a vmbatch backup receive QUIT.
        /// </summary>
        private void OnDataReceivedOnStandardError(object sender, DataReceivedEventArgs args)
        {
            Process process = (Process)sender;
            string message = args.Data;

            if (IsDiscardableOutput(message))
            {
                return;
            }

            if (IsVddkSpam(message))
            {
                HandleVddkSpam(message);
            }
            else if (ErrorHandlerBase.IsWarning(message))
            {
                HandleWarningMessage(message);
            }
            else if (ErrorHandlerBase.IsFatal(message) || message.Contains("RETRY timedout operation timed out"))
            {
                HandleFatalMessage(message);

                if (_command is ShellCommandVmbatchBackup)
                {
                    LogDebugInfoWithCommand("Sending to standard input:  QUIT");
                    WriteToProcess(process, "QUIT");
                }
            }
            else if (message.Contains("RETRY aborted operation aborted"))
            {
                if (_command is ShellCommandVmbatchBackup)
                {
                    LogDebugInfoWithCommand("Sending to standard input:  QUIT");
                    WriteToProcess(process, "QUIT");
                }
            }
            else if (message.ToLower().Contains("status daemon couldn't bind"))
            {
                HandleRetryMonitorCantBindMessage(message);
            }
            else if (message.StartsWith("[error]"))
            {
                HandleVddkError(message);
            }
            else if (message.StartsWith("???"))
            {
                HandleUnknownError(message);

                if (_command is ShellCommandVmbatchBackup)
                {
                    LogDebugInfoWithCommand("Sending to standard input(type 2):  QUIT");
                    WriteToProcess(process, "QUIT");
                }
            }
            else if (message.Contains("STATUS_ACCESS_VIOLATION"))
            {
                HandleStatusAccessViolation(message);
            }
            else
            {
                LogDebugInfoWithCommand("Received on standard error:  {0}", message);
            }
        }

        /// <summary>
        /// True for null, empty or "QUIT"; a whitespace-only reply does not count.
        /// </summary>
        private static bool ReadyToExit(string commandResponse)
        {
            return string.IsNullOrEmpty(commandResponse) || commandResponse == "QUIT";
        }

        /// <summary>
        /// A null line arrives when the stream reaches its end; blank lines are dropped too.
        /// </summary>
        private static bool IsDiscardableOutput(string output)
        {
            return output == null || string.IsNullOrEmpty(output.Trim());
        }

        /// <summary>
        /// Adds a missing newline and encodes the text with ShellEncoding.EncodingFormat. It writes
        /// the bytes straight to the base stream and flushes, so the process sees the line at once.
        /// It is called from both the polling thread and the event threads.
        /// </summary>
        private static void WriteToProcess(Process process, string message)
        {
            if (!message.EndsWith("\n"))
            {
                message += "\n";
            }

            byte[] buffer = ShellEncoding.EncodingFormat.GetBytes(message);
            process.StandardInput.BaseStream.Write(buffer, 0, buffer.Length);
            process.StandardInput.BaseStream.Flush();
        }

        private static bool IsVddkSpam(string msg)
        {
            Match vddkSpamMatch = VddkSpamRegex.Match(msg);
            return vddkSpamMatch.Success;
        }

        private void HandleVddkSpam(string message)
        {
            LogDebugInfoWithCommand("VDDK spam:  {0}", message);
        }

        /// <summary>
        /// The nbd transport warning gets a fixed status text. Other warnings are translated, and
        /// an empty translation sends no status update.
        /// </summary>
        private void HandleWarningMessage(string message)
        {
            LogWarningWithCommand("Warning:  {0}", message);
            if (message.Contains("WARN vix_transport using transport type nbd"))
            {
                _command.ManualStatusUpdate("Warning: Transport over SAN failed; switching to network transport.");
            }
            else
            {
                string warningMessage = BackEndToolsErrorHandler.Get().TranslateToWarning(message);
                if (!string.IsNullOrEmpty(warningMessage))
                {
                    _command.ManualStatusUpdate(warningMessage);
                }
            }
        }

        /// <summary>
        /// Keeps the raw line and translates it. When the regex matches, the message is cut down to
        /// its content, and content mentioning an unavailable SAN transport becomes a fixed text.
        /// The result is stored only if no fatal message exists yet; an empty result leaves the run
        /// looking error-free.
        /// </summary>
        private void HandleFatalMessage(string message)
        {
            LogErrorWithCommand("Fatal:  {0}", message);
            _fatalRawErrorMessage = message;
            message = BackEndToolsErrorHandler.Get().TranslateToError(message);

            Regex regex = new Regex(ERROR_DETAILS_REGEX);
            Match match = regex.Match(message);

            if (match.Success)
            {
                string content = match.Groups["content"].Value.Trim();

                message = content.Contains("SAN transport unavailable")
                    ? "Can't open target; the SAN transport is unavailable."
                    : content;
            }

            lock (_fatalMessageLock)
            {
                if (!FatalMessageHasBeenReceived())
                {
                    _fatalErrorMessage = message;
                }
            }
        }

        private void HandleRetryMonitorCantBindMessage(string message)
        {
            LogDebugInfoWithCommand("Fatal status monitor can't bind:  {0}", message);
            message = BackEndToolsErrorHandler.Get().Translate("monitor_cant_bind", message);

            lock (_fatalMessageLock)
            {
                if (!FatalMessageHasBeenReceived())
                {
                    _fatalErrorMessage = message;
                }
            }
        }

        /// <summary>
        /// Stores the line untranslated when no fatal message is recorded yet.
        /// </summary>
        private void HandleVddkError(string message)
        {
            LogErrorWithCommand(message);

            lock (_fatalMessageLock)
            {
                if (!FatalMessageHasBeenReceived())
                {
                    _fatalErrorMessage = message;
                }
            }
        }

        private void HandleUnknownError(string message)
        {
            LogErrorWithCommand(message);

            lock (_fatalMessageLock)
            {
                if (!FatalMessageHasBeenReceived())
                {
                    _fatalErrorMessage = message;
                }
            }
        }

        private void HandleStatusAccessViolation(string message)
        {
            LogErrorWithCommand("Fatal:  {0}", message);

            lock (_fatalMessageLock)
            {
                if (!FatalMessageHasBeenReceived())
                {
                    _fatalErrorMessage = message;
                }
            }
        }

        /// <summary>
        /// Each log line carries the command id and the current _processId, which is -1 before the
        /// process starts.
        /// </summary>
        private void LogDebugInfoWithCommand(string message)
        {
           Logger.Get().WriteDebug("{0} | Command: {1} | ProcessId: {2}", message, _command.ID.ToString(), _processId);
        }

        private void LogDebugInfoWithCommand(string stringFormat, params object[] args)
        {
            LogDebugInfoWithCommand(string.Format(stringFormat, args));
        }

        private void LogWarningWithCommand(string message)
        {
            Logger.Get().WriteWarning("{0} | Command:  {1} | ProcessId: {2}", message, _command.ID.ToString(), _processId);
        }

        private void LogWarningWithCommand(string stringFormat, params object[] args)
        {
            LogWarningWithCommand(string.Format(stringFormat, args));
        }

        /// <summary>
        /// Logs the message and, when present, only the first inner exception's message.
        /// </summary>
        private void LogErrorWithCommand(Exception ex)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format("Exception message:  {0} | Command:  {1} | ProcessId: {2}", ex.Message, _command.ID, _processId));

            if (ex.InnerException != null)
            {
                sb.AppendLine(string.Format("Inner exception message:  {0} | Command:  {1} | ProcessId: {2}", ex.InnerException.Message, _command.ID, _processId));
            }

            Logger.Get().WriteError(sb.ToString());
        }

        private void LogErrorWithCommand(string message)
        {
            Logger.Get().WriteError("{0} | Command:  {1} | ProcessId: {2}", message, _command.ID.ToString(), _processId);
        }

        private void LogErrorWithCommand(string stringFormat, params object[] args)
        {
            LogErrorWithCommand(string.Format(stringFormat, args));
        }

        private void LogEnteringMethodWithCommand(string methodName)
        {
            Logger.Get().EnterMethod(string.Format("{0} | Command: {1} | ProcessId: {2}", methodName, _command.ID, _processId));
        }

        private void LogLeavingMethodWithCommand(string methodName)
        {
            Logger.Get().LeaveMethod(string.Format("{0} | Command: {1} | ProcessId: {2}", methodName, _command.ID, _processId));
        }

        /// <summary>
        /// Names the calling method from the stack frame one level up, so it must be called
        /// directly from the method being traced.
        /// </summary>
        private void LogEnteringMethodWithCommand()
        {
            MethodBase method = new StackFrame(1).GetMethod();
            Logger.Get().EnterMethod(string.Format("{0} | Command: {1} | ProcessId: {2}", method.Name, _command.ID, _processId));
        }

        private void LogLeavingMethodWithCommand()
        {
            MethodBase method = new StackFrame(1).GetMethod();
            Logger.Get().LeaveMethod(string.Format("{0} | Command: {1} | ProcessId: {2}", method.Name, _command.ID, _processId));
        }

        #endregion
    }
}
