/*
 * Runs a WinCommand as a local Windows process and returns that command's parse of the output.
 * Execute builds the start info: the command's filename and arguments are escaped with
 * WindowsShellCommandEscaper, the command's decrypted environment variables are copied in, and any
 * ddb_libdir value is prepended to PATH. The process then starts with all three standard streams
 * redirected. Input is written or closed, both output streams are drained, and the process gets up
 * to a minute to exit. Standard error is parsed when it holds more than SSH warnings, the exit
 * code is stored on the command, and the parse of standard output is returned. Failures are logged
 * and rethrown through BackEndToolsErrorHandler, while the timeout, no-throw and blocking members
 * throw NotSupportedException.
 */
using System;
using System.Diagnostics;
using IO = System.IO;
using System.Reflection;
using System.Security;
using Zalvitec.Common.Utilities;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Windows;
using Zalvitec.Common.FileSystem.Unix;
using Zalvitec.Common.ErrorHandler.BET;
using Zalvitec.Logging;
using Zalvitec.Shell.Arguments;
using Zalvitec.Shell.Commands;
using Zalvitec.Shell.Commands.Windows;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.Interfaces;
using Zalvitec.Common;
using Thread=System.Threading.Thread;
using Timer=System.Timers.Timer;


namespace Zalvitec.Shell
{
	[Serializable]
	public class WinShellAdapter
		: ICommandAdapter
	{
		#region Consts
		/// <summary>
		/// Upper bound for WaitForExit after both output streams have been read: 60000 ms is one
		/// minute.
		/// </summary>
		protected const int MillisecondsToWaitForProcessExit = 60000;
		#endregion

		#region Property Bag
		protected Logger SystemLog { get; private set; }
		#endregion

		#region Construction
		public WinShellAdapter()
		{
			// get a logger 
			this.SystemLog = Logger.Get();
		}
		#endregion

		#region Execute
		/// <summary>
		/// Executes the command and returns an object that represents the results of the command. The 
		/// object must derive from the IParseResults interface.
		/// </summary>
		/// <param name="command"></param>
		/// <returns></returns>
		public virtual object Execute(Command command)
		{
			// A Command that is not a WinCommand becomes null here; that null fails inside the try
			// block of Execute(WinCommand, string) and surfaces as the translated exception.
			return Execute(command as WinCommand);
		}

		public object Execute(WinCommand winCommand)
		{
			// Without explicit input the empty string is used, so a StdIn command receives zero
			// bytes before its input is closed.
			return Execute(winCommand, String.Empty);
		}

        /// <summary>
        /// Runs the whole process lifecycle in one pass. It starts the process, feeds or closes
        /// standard input, drains standard error and standard output, waits for exit and then
        /// parses the output. The Process is disposed by the using block on every path, including
        /// exceptions.
        /// </summary>
        public object Execute(WinCommand winCommand, string input)
        {
            try
            {
                this.SystemLog.EnterMethod("(Win32)ShellAdapter:Execute 1 params");

                using (var process = new Process { StartInfo = this.CreateProcessStartInfo(winCommand) })
                {
                    // start the process
                    process.Start();

                    // The input is encoded with ShellEncoding.EncodingFormat and written as raw
                    // bytes to the base stream. Closing the stream signals end of input so that a
                    // child reading stdin can finish.
                    if (winCommand.StdIn)
                    {
                        var sw = process.StandardInput.BaseStream;
                        var inputBytes = ShellEncoding.EncodingFormat.GetBytes(input);
                        sw.Write(inputBytes, 0, inputBytes.Length);
                        sw.Close();
                    }

                    // Input is closed immediately for commands without StdIn so that a child that
                    // reads stdin gets end of input rather than waiting on it.
                    if(!winCommand.StdIn)
                        process.StandardInput.Close();

                    // Get output
                    var stdErrTask = process.StandardError.ReadToEndAsync();

                    // Standard error is drained asynchronously while standard output is read here.
                    // Reading both synchronously in turn could block for good if the child filled
                    // the standard error pipe while this thread waited on standard output.
                    var stdOut = process.StandardOutput.ReadToEnd();

                    // Blocks until standard error has also reached end of stream, so both texts
                    // are complete before the process is awaited.
                    var stdErr = stdErrTask.Result;

                    process.StandardOutput.Close();
                    process.StandardError.Close();
                    

                    // wait for process to exit without waiting indefinately
                    process.WaitForExit(MillisecondsToWaitForProcessExit);

                    // Informational messages may also be written on standard error
                    if (IsError(stdErr))
                    {
                        // Standard error is parsed only when it holds more than SSH warnings. The
                        // result of that parse is not returned; only the standard output parse
                        // below is.
                        SystemLog.WriteDebug("StandardError: {0}", stdErr);

                        winCommand.Parse(stdErr);
                    }
                    
                    SystemLog.WriteDebug("StandardOutput: {0}", stdOut);
                    //Save exit code.
                    winCommand.ExitCode = process.ExitCode;
                    // Every occurrence of the encoding's preamble, decoded as text, is removed
                    // before parsing, so parsers do not see those characters in the output.
                    stdOut = stdOut.Replace(ShellEncoding.EncodingFormat.GetString(ShellEncoding.EncodingFormat.GetPreamble()), ""); //Remove GarbageText
                    return winCommand.Parse(stdOut);
                }
            }
            catch (Exception ex)
            {
                // The inner exception is logged separately because it often carries the underlying
                // cause.
                this.SystemLog.WriteError(ex);

                if (ex.InnerException != null)
                {
                    this.SystemLog.WriteError(ex.InnerException);
                }

                // Callers receive the exception translated by BackEndToolsErrorHandler rather than
                // the raw one.
                throw BackEndToolsErrorHandler.Get().Translate(ex);
            }
            finally
            {
                this.SystemLog.LeaveMethod("(Win32)ShellAdapter:Execute 1 params");
            }
        }
        
        /// <summary>
        /// Identify output on standard err that is really an error.
        /// </summary>
        private static bool IsError(string msg)
        {
            // Output on standard error counts as an error only when something remains after SSH
            // warnings are removed and whitespace is trimmed; an all-whitespace or warning-only
            // stream is treated as informational.
            var trimmedMessage = Command.CleanupSshWarnings(msg).Trim();

            return !string.IsNullOrEmpty(trimmedMessage);
        }
		#endregion

		#region Private Methods

		/// <summary>
		/// Builds the full start info in a fixed order: escaped filename and arguments, then the
		/// base settings, then the command's environment variables, and finally the ddb_libdir PATH
		/// prefix.
		/// </summary>
		private ProcessStartInfo CreateProcessStartInfo(WinCommand winCommand)
		{
			LogEnteringMethodWithCommand(winCommand);

			try
			{
				// The same escaper type that GetShellEscaper returns is used, so quoting here
				// matches what callers get from the adapter.
				var commandEscaper = new WindowsShellCommandEscaper();
				var filename = winCommand.RetrieveFilename(commandEscaper);
				var arguments = winCommand.RetrieveArguments(commandEscaper);

				SystemLog.WriteDebug("FileName: {0}", filename);
				SystemLog.WriteDebug("Arguments: {0}", arguments);

				var startInfo = CreateBaseProcessStartInfo(filename, arguments);
				AddEnvironmentVariables(startInfo, winCommand);
                // This must follow AddEnvironmentVariables, because a PATH set by the command is
                // copied in first and the ddb_libdir directory is then prepended to it.
                AddDdbEnvironmentVariables(startInfo, winCommand);
				return startInfo;
			}
			finally
			{
				LogLeavingMethodWithCommand(winCommand);
			}
		}

		/// <summary>
		/// Redirecting the streams and setting their encodings requires UseShellExecute to be
		/// false. The working directory is the application's base directory, not the caller's
		/// current directory.
		/// </summary>
		protected static ProcessStartInfo CreateBaseProcessStartInfo(string filename, string args)
		{
            return new ProcessStartInfo(filename, args)
			{
				WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
				RedirectStandardError = true,
				RedirectStandardOutput = true,
                RedirectStandardInput = true,
				StandardOutputEncoding = ShellEncoding.EncodingFormat,
				StandardErrorEncoding = ShellEncoding.EncodingFormat,
				CreateNoWindow = true,
				UseShellExecute = false,
			};
		}
		
		/// <summary>
		/// Copies every command environment variable into the start info after decrypting its
		/// SecureString value. A key that already exists is overwritten and a new key is added,
		/// because Add would throw on a duplicate key.
		/// </summary>
		protected void AddEnvironmentVariables(ProcessStartInfo startInfo, Command command)
		{
			LogEnteringMethodWithCommand(command);

			try
			{
				foreach (var kvp in command.EnvironmentVariables)
				{
					if (startInfo.EnvironmentVariables.ContainsKey(kvp.Key))
					{
						startInfo.EnvironmentVariables[kvp.Key] = StringFactory.DecryptSecureString(kvp.Value);
					}
					else
					{
						startInfo.EnvironmentVariables.Add(kvp.Key, StringFactory.DecryptSecureString(kvp.Value));
					}
				}
			}
			finally
			{
				LogLeavingMethodWithCommand(command);
			}
		}

        /// <summary>
        /// Prepends the ddb_libdir directory of the command, when given, to the PATH of the process.
        /// </summary>
        /// <param name="startInfo"></param>
        /// <param name="command"></param>
        protected void AddDdbEnvironmentVariables(ProcessStartInfo startInfo, Command command)
        {
            // Any failure in this method is logged and swallowed, so the process still starts,
            // only without the PATH change.
            LogEnteringMethodWithCommand(command);

            try
            {
                SecureString trackerSs;
                // TryGetValue leaves the value null when ddb_libdir is absent; the early return
                // still runs the finally block, so leaving the method is logged.
                command.EnvironmentVariables.TryGetValue("ddb_libdir",out trackerSs);

                if (trackerSs == null) return;

                var commandDdbPath = StringFactory.DecryptSecureString(trackerSs);

                if (startInfo.EnvironmentVariables.ContainsKey("PATH"))
                {
                    // For example, ddb_libdir "C:\lib" and an existing PATH of "C:\Windows" give
                    // "C:\lib;C:\Windows", so the command's library directory is searched first.
                    startInfo.EnvironmentVariables["PATH"] = commandDdbPath + ";" + startInfo.EnvironmentVariables["PATH"];
                }
                else
                {
                    startInfo.EnvironmentVariables.Add("PATH", commandDdbPath);
                }
            }
            catch (Exception e)
            {
                Logger.Get().WriteError("Env vars exception ({0}).",e.Message);
                Logger.Get().WriteError(e);
            }
            finally
            {
                LogLeavingMethodWithCommand(command);
            }
        }

		protected void LogEnteringMethodWithCommand(Command command)
		{
			// Frame 1 is the caller, so the log entry carries the name of the method that asked
			// for logging, such as CreateProcessStartInfo.
			var method = new StackFrame(1).GetMethod();
			SystemLog.EnterMethod(String.Format("{0} | Command: {1}", method.Name, command));
		}

		protected void LogLeavingMethodWithCommand(Command command)
		{
			var method = new StackFrame(1).GetMethod();
			SystemLog.LeaveMethod(String.Format("{0} | Command: {1}", method.Name, command));
		}
		#endregion


		#region Dispose
		/// <summary>
		/// Set once by Dispose(true); the adapter holds no other disposable state.
		/// </summary>
		bool disposed;
		
		public void Dispose()
        {
        	Dispose(true);

			GC.SuppressFinalize(this);
        }
		
		/// <summary>
		/// A call with disposing false returns without marking the adapter as disposed.
		/// </summary>
		protected void Dispose(bool disposing)
        {
			if (this.disposed)
				return;

            if (!disposing)
                return;

            // dispose the managed
            this.disposed = true;
        }
		#endregion

		/// <summary>
		/// Returns a new escaper on each call.
		/// </summary>
		public IShellEscaper GetShellEscaper()
		{
			return new WindowsShellCommandEscaper();
		}

		/// <summary>
		/// Only Execute(Command) and the WinCommand overloads do work; this member and the two
		/// below always throw NotSupportedException.
		/// </summary>
		public object Execute(Command command, int millisecondsTimeout)
		{
			throw new NotSupportedException();
		}

		public object ExecuteNoThrow(Command command)
		{
			throw new NotSupportedException();
		}

		public object ExecuteBlocking(ShellCommand command, int millisecondsTimeout)
		{
			throw new NotSupportedException();
		}
	}
}
