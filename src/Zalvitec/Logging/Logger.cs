using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using Gurock.SmartInspect;
using Microsoft.Win32;
using Zalvitec.Common;

namespace Zalvitec.Logging
{
    public class Logger : LoggerBase
    {
        private const string DEFAULT_PROCESS_NAME = "ZalvitecTesting";

        private static readonly Logger _instance = new Logger();
        private LoggerSettings _settings;
        private bool _isDisposed;

        /// <summary>
        /// 
        /// Ex..logger.WatchInt("foo", 33);
        /// </summary>
        public static Logger Get()
        {
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo( Thread.CurrentThread.CurrentCulture.Name, false );
            return _instance;
        }

        public override void Dispose()
        {
            GC.SuppressFinalize(this);
            Dispose(true);
        }

        protected void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (disposing)
                {
                    foreach (var td in _settings.LoggerDestinations)
                    {
                        td.Dispose();
                    }
                }

                _isDisposed = true;
            }
        }

        public LoggerSettings Settings
        {
            get { return _settings; }
            set { _settings = value;}
        }
        #region LoggerPaths
        public static string LoggerRootPath
        {
            get
            {
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Logs\");
            }
        }
        public static string LoggerSupportServicePath
        {
            get
            {
                return LoggerRootPath + @"Support\Service\";
            }
        }
        public static string LoggerUserTaskPath
        {
            get
            {
                return LoggerRootPath + @"User\Tasks\";
            }
        }
        public static string LoggerUserJobPath
        {
            get
            {
                return LoggerRootPath + @"User\Jobs\";
            }
        }
        public static string LoggerUserFLRPath
        {
            get
            {
                return LoggerRootPath + @"User\FLR\";
            }
        }
        public static string LoggerSupportClientPath
        {
            get
            {
                return LoggerRootPath + @"Support\Client\";
            }
        }
        public static string LoggerUserDatabaseInstallerPath
        {
            get
            {
                return LoggerRootPath + @"User\DatabaseInstaller\";
            }
        }
        #endregion
        #region Debug
        /// <summary>
        /// Writes a debug message to the default session.
        /// </summary>
        /// <param name="message">The message to write.</param>

        public void WriteDebug(string message)
        {
            WriteDebugWithSession(GetDefaultSessionName, message);
        }
        /// <summary>
        /// Writes a debug message with the specified session.
        /// </summary>
        /// <param name="sessionName">The session name.</param>
        /// <param name="message">The message to write.</param>
        public void WriteDebugWithSession(String sessionName, String message)
        {
            WriteDebugWithSession(sessionName, message, null);
        }
        /// <summary>
        /// Writes a debug message to the default session with the specified off and arguments.
        /// </summary>
        /// <param name="stringFormat">The string format.</param>
        /// <param name="args">The arguments.</param>
        public void WriteDebug(string stringFormat, params object[] args)
        {
            WriteDebugWithSession(GetDefaultSessionName, stringFormat, args);
        }

        /// <summary>
        /// Writes a debug message to the specified session with the specified off and arguments.
        /// </summary>
        /// <param name="sessionName">The session name.</param>
        /// <param name="stringFormat">The string format.</param>
        /// <param name="args">The arguments.</param>
        public void WriteDebugWithSession(String sessionName, string stringFormat, params object[] args)
        {
            MethodForDestination methodForDestination = CreateDestinationMethod(s => s.LogDebug, stringFormat, args);
            ToAllDestination(sessionName, methodForDestination);
        }
        #endregion
        #region Verbose
        /// <summary>
        /// Writes a verbose message to the default session.
        /// </summary>
        /// <param name="message">The message to write.</param>
        public void WriteVerbose(string message)
        {
            WriteVerboseWithSession(GetDefaultSessionName, message, new object[2]);
        }
        /// <summary>
        /// Writes a verbose message with the specified session.
        /// </summary>
        /// <param name="sessionName">The session name.</param>
        /// <param name="message">The message to write.</param>
        public void WriteVerboseWithSession(String sessionName, String message)
        {
            WriteVerboseWithSession(sessionName, message, null);
        }
        /// <summary>
        /// Writes a verbose message to the default session with the specified off and arguments.
        /// </summary>
        /// <param name="stringFormat">The string format.</param>
        /// <param name="args">The arguments.</param>
        public void WriteVerbose(string stringFormat, params object[] args)
        {
            WriteVerboseWithSession(GetDefaultSessionName, stringFormat, args);
        }

        /// <summary>
        /// Writes a verbose message to the specified session with the specified off and arguments.
        /// </summary>
        /// <param name="sessionName">The session name.</param>
        /// <param name="stringFormat">The string format.</param>
        /// <param name="args">The arguments.</param>
        public void WriteVerboseWithSession(String sessionName, string stringFormat, params object[] args)
        {
            MethodForDestination methodForDestination = CreateDestinationMethod(s => s.LogVerbose, stringFormat, args);
            ToAllDestination(sessionName, methodForDestination);
        }
        #endregion
        #region Message
        /// <summary>
        /// Writes a message to the default session.
        /// </summary>
        /// <param name="message">The message to write.</param>
        public void WriteMessage(string message)
        {
            WriteMessageWithSession(GetDefaultSessionName, message);
        }
        /// <summary>
        /// Writes a message with the specified session.
        /// </summary>
        /// <param name="sessionName">The session name.</param>
        /// <param name="message">The message to write.</param>
        public void WriteMessageWithSession(String sessionName, String message)
        {
            WriteMessageWithSession(sessionName, message, null);
        }
        /// <summary>
        /// Writes a message to the default session with the specified off and arguments.
        /// </summary>
        /// <param name="stringFormat">The string format.</param>
        /// <param name="args">The arguments.</param>
        public void WriteMessage(string stringFormat, params object[] args)
        {
            WriteMessageWithSession(GetDefaultSessionName, stringFormat, args);
        }

        public void WriteInfo(string stringFormat, params object[] args)
        {
            WriteMessage(stringFormat, args);
        }

        public IDisposable DebugStatement(string statement)
        {
            WriteDebug(statement);
            return new Tracer();
        }

        /// <summary>
        /// Writes a message to the specified session with the specified off and arguments.
        /// </summary>
        /// <param name="sessionName">The session name.</param>
        /// <param name="stringFormat">The string format.</param>
        /// <param name="args">The arguments.</param>
        public void WriteMessageWithSession(String sessionName, string stringFormat, params object[] args)
        {
            MethodForDestination methodForDestination = CreateDestinationMethod(s => s.LogMessage, stringFormat, args);
            ToAllDestination(sessionName, methodForDestination);
        }
        #endregion
        #region Warning
        /// <summary>
        /// Writes a warning message to the default session.
        /// </summary>
        /// <param name="message">The message to write.</param>
        public void WriteWarning(string message)
        {
            WriteWarningWithSession(GetDefaultSessionName, message);
        }
        /// <summary>
        /// Writes a warning message with the specified session.
        /// </summary>
        /// <param name="sessionName">The session name.</param>
        /// <param name="message">The message to write.</param>
        public void WriteWarningWithSession(String sessionName, String message)
        {
            WriteWarningWithSession(sessionName, message, null);
        }
        /// <summary>
        /// Writes a warning message to the default session with the specified off and arguments.
        /// </summary>
        /// <param name="stringFormat">The string format.</param>
        /// <param name="args">The arguments.</param>
        public void WriteWarning(string stringFormat, params object[] args)
        {
            WriteWarningWithSession(GetDefaultSessionName, stringFormat, args);
        }

        /// <summary>
        /// Writes a warning message to the specified session with the specified off and arguments.
        /// </summary>
        /// <param name="sessionName">The session name.</param>
        /// <param name="stringFormat">The string format.</param>
        /// <param name="args">The arguments.</param>
        public void WriteWarningWithSession(String sessionName, string stringFormat, params object[] args)
        {
            MethodForDestination methodForDestination = CreateDestinationMethod(s => s.LogWarning, stringFormat, args);
            ToAllDestination(sessionName, methodForDestination);
        }

        public void WriteWarning(Exception ex, string stringFormat, params object[] args)
        {
            WriteWarning(stringFormat, args);
            WriteWarningWithSession(GetDefaultSessionName, ex);
        }

        public void WriteWarning( Exception ex )
        {
            WriteWarningWithSession( GetDefaultSessionName, ex );
        }

        public void WriteWarningWithSession(String sessionName, Exception ex)
        {
            MethodForDestination messageMethodForDestination = CreateCheckedDestinationMethod(s => s.LogWarning, ex.Message, null);
            ToAllDestination(sessionName, messageMethodForDestination);
        } 
        #endregion
        #region Error
        public void WriteError(Exception ex, string stringFormat, params object[] args)
        {
            WriteError(stringFormat, args);
            WriteErrorWithSession(GetDefaultSessionName, ex);
        }
        public void WriteError(Exception ex)
        {
            WriteErrorWithSession(GetDefaultSessionName, ex);
        }
        public void WriteErrorWithSession(String sessionName, Exception ex)
        {
            Exception processingEx = ex;

            do
            {
                MethodForDestination messageMethodForDestination = CreateCheckedDestinationMethod(s => s.LogError, processingEx.Message, null);
                MethodForDestination stackMethodForDestination = CreateCheckedDestinationMethod(s => s.LogError, processingEx.StackTrace, null);
                ToAllDestination(sessionName, messageMethodForDestination);
                ToAllDestination(sessionName, stackMethodForDestination);
                processingEx = processingEx.InnerException;
            } while (processingEx != null);
        }

        /// <summary>
        /// Writes a error message to the default session.
        /// </summary>
        /// <param name="message">The message to write.</param>
        public void WriteError(string message)
        {
            WriteErrorWithSession(GetDefaultSessionName, message);
        }
        /// <summary>
        /// Writes a error message with the specified session.
        /// </summary>
        /// <param name="sessionName">The session name.</param>
        /// <param name="message">The message to write.</param>
        public void WriteErrorWithSession(String sessionName, String message)
        {
            WriteErrorWithSession(sessionName, message, null);
        }
        /// <summary>
        /// Writes a error message to the default session with the specified off and arguments.
        /// </summary>
        /// <param name="stringFormat">The string format.</param>
        /// <param name="args">The arguments.</param>
        public void WriteError(string stringFormat, params object[] args)
        {
            WriteErrorWithSession(GetDefaultSessionName, stringFormat, args);
        }

        /// <summary>
        /// Writes a error message to the specified session with the specified off and arguments.
        /// </summary>
        /// <param name="sessionName">The session name.</param>
        /// <param name="stringFormat">The string format.</param>
        /// <param name="args">The arguments.</param>
        public void WriteErrorWithSession(String sessionName, string stringFormat, params object[] args)
        {
            MethodForDestination methodForDestination = CreateCheckedDestinationMethod(s => s.LogError, stringFormat, args);
            ToAllDestination(sessionName, methodForDestination);
        }


        #endregion
        #region Fatal
        /// <summary>
        /// Writes a fatal error message to the default session.
        /// </summary>
        /// <param name="message">The message to write.</param>
        public void WriteFatal(string message)
        {
            WriteFatalWithSession(GetDefaultSessionName, message);
        }
        /// <summary>
        /// Writes a fatal error message with the specified session.
        /// </summary>
        /// <param name="sessionName">The session name.</param>
        /// <param name="message">The message to write.</param>
        public void WriteFatalWithSession(String sessionName, String message)
        {
            WriteFatalWithSession(sessionName, message, null);
        }
        /// <summary>
        /// Writes a fatal error message to the default session with the specified off and arguments.
        /// </summary>
        /// <param name="stringFormat">The string format.</param>
        /// <param name="args">The arguments.</param>
        public void WriteFatal(string stringFormat, params object[] args)
        {
            WriteFatalWithSession(GetDefaultSessionName, stringFormat, args);
        }

        /// <summary>
        /// Writes a fatal error message to the specified session with the specified off and arguments.
        /// </summary>
        /// <param name="sessionName">The session name.</param>
        /// <param name="stringFormat">The string format.</param>
        /// <param name="args">The arguments.</param>
        public void WriteFatalWithSession(String sessionName, string stringFormat, params object[] args)
        {
            MethodForDestination methodForDestination = CreateDestinationMethod(s => s.LogFatal, stringFormat, args);
            ToAllDestination(sessionName, methodForDestination);
        }
        #endregion
        #region Object Watching

        public void WriteObject(string objectName, object obj, bool nonPublic = false)
        {
            WriteObjectWithSession(GetDefaultSessionName, objectName, obj, nonPublic);
        }

        public void WriteObjectWithSession(String sessionName, string objectName, object obj, bool nonPublic)
        {
            if ( AppConfigHelper.GetValue( "AllowWriteObject", false ) == false )
            {
                return;
            }

            ToAllDestination(sessionName, (dest, theSessionToLogTo) => theSessionToLogTo.LogObject(Level.Debug, objectName, obj, nonPublic));
        }
        #endregion
        #region Separator
        public void WriteSeparator()
        {
            WriteSeparatorWithSession(GetDefaultSessionName);
        }

        public void WriteSeparatorWithSession(String sessionName)
        {
            ToAllDestination(sessionName, (dest, theSessionToLogTo) => theSessionToLogTo.LogSeparator(Level.Message));
        }
        #endregion
        #region Checkpoint Functions

        /// <summary>
        /// Adds a checkpoint indicating the time
        /// of the last operation and the time that the checkpoint
        /// was added.
        /// </summary>
        public void WriteCheckpoint()
        {
            WriteCheckpointWithSession(GetDefaultSessionName);
        }

        /// <summary>
        /// Adds a checkpoint indicating the time of the last operation and 
        /// the time that the checkpoint was added to the specifed session
        /// </summary>
        public void WriteCheckpointWithSession(String sessionName)
        {
            ToAllDestination(sessionName, (dest, theSessionToLogTo) => theSessionToLogTo.AddCheckpoint(Level.Debug));
        }

        /// <summary>
        /// Resets the calculation for the time of the
        /// last operation to the current time.
        /// </summary>
        public void ResetCheckpoint()
        {
            ResetCheckpointWithSession(GetDefaultSessionName);
        }

        /// <summary>
        /// Resets the calculation for the time of the last operaton to the current time in the specified session
        /// </summary>
        public void ResetCheckpointWithSession(String sessionName)
        {
            ToAllDestination(sessionName, (dest, theSessionToLogTo) => theSessionToLogTo.ResetCheckpoint());
        }
        #endregion
        #region LogSystem Functions

        /// <summary>
        /// Inserts some information about the current system
        /// </summary>
        public void LogSystem()
        {
            LogSystemWithSession(GetDefaultSessionName);
        }

        /// <summary>
        /// Inserts some information about the current system in the specifed session
        /// </summary>
        public void LogSystemWithSession(String sessionName)
        {
            ToAllDestination(sessionName, (dest, theSessionToLogTo) => theSessionToLogTo.LogSystem(Level.Debug));
        }
        #endregion
        #region LogAppDomain Funtcions

        /// <summary>
        /// Inserts information about the given AppDomain into this session.
        /// </summary>
        /// <param name="title">Debugger display title of the log entry</param>
        /// <param name="domain">AppDomain to insert information for</param>
        public void LogAppDomain(String title, AppDomain domain)
        {
            LogAppDomain(GetDefaultSessionName, title, domain);
        }

        /// <summary>
        /// Inserts information about the given AppDomain into this session in the specifed session
        /// </summary>
        /// <param name="title">Debugger display title of the log entry</param>
        /// <param name="domain">AppDomain to insert information for</param>
        public void LogAppDomain(String sessionName, String title, AppDomain domain)
        {
            ToAllDestination(sessionName, (dest, theSessionToLogTo) => theSessionToLogTo.LogAppDomain(Level.Debug, title, domain));
        }
        #endregion
        #region Watch Object Functions

        /// <summary>
        /// Watches a value of the specified object and adds the resulting log entry to the log.
        /// </summary>
        /// <param name="watchName">The name of the watch to create, identifying the object being watched in the Main Form.</param>
        /// <param name="objectToWatch">The object to watch.</param>

        public void WatchObject(string watchName, object objectToWatch)
        {
            WatchObjectWithSession(GetDefaultSessionName, watchName, objectToWatch);
        }

        public void WatchObjectWithSession(String sessionName, string watchName, object objectToWatch)
        {
            ToAllDestination(sessionName, (dest, theSessionToLogTo) => theSessionToLogTo.Watch(Level.Verbose, watchName, objectToWatch));
        }
        #endregion

        #region Watch String Functions

        /// <summary>
        /// Watches the given string and adds the resulting logentry to the log.
        /// </summary>
        /// <param name="watchName">The name of this watch</param>
        /// <param name="theThingToWatch">The value of the watch</param>
        public void WatchString(string watchName, string theThingToWatch)
        {
            WatchStringWithSession(GetDefaultSessionName, watchName, theThingToWatch);
        }

        public void WatchStringWithSession(String sessionName, string watchName, string theThingToWatch)
        {
            ToAllDestination(sessionName, (dest, theSessionToLogTo) => theSessionToLogTo.WatchString(Level.Debug, watchName, theThingToWatch));
        }
        #endregion
        #region Watch Int Functions

        public void WatchInt(string watchName, int theThingToWatch)
        {
            WatchIntWithSession(GetDefaultSessionName, watchName, theThingToWatch);
        }

        public void WatchIntWithSession(String sessionName, string watchName, int theThingToWatch)
        {
            ToAllDestination(sessionName, (dest, theSessionToLogTo) => theSessionToLogTo.WatchInt(Level.Debug, watchName, theThingToWatch));
        } 
        #endregion
        #region Watch Double Functions

        /// <summary>
        /// Watches the given double precision float-point value.
        /// </summary>
        /// <param name="watchName">The name of this watch</param>
        /// <param name="theThingToWatch">The value of the watch</param>
        public void WatchDouble(string watchName, double theThingToWatch)
        {
            WatchDoubleWithSession(GetDefaultSessionName, watchName, theThingToWatch);
        }

        /// <summary>
        /// Watches the given double precision float-point value.
        /// </summary>
        /// <param name="watchName">The name of this watch</param>
        /// <param name="theThingToWatch">The value of the watch</param>
        public void WatchDoubleWithSession(String sessionName, string watchName, double theThingToWatch)
        {
            ToAllDestination(sessionName, (dest, theSessionToLogTo) => theSessionToLogTo.WatchDouble(Level.Debug, watchName, theThingToWatch));
        }
        #endregion
        #region Watch DateTime Functions

        public void WatchDateTime(string watchName, DateTime theThingToWatch)
        {
            WatchDateTimeWithSession(GetDefaultSessionName, watchName, theThingToWatch);
        }

        public void WatchDateTimeWithSession(String sessionName, string watchName, DateTime theThingToWatch)
        {
            ToAllDestination(sessionName, (dest, theSessionToLogTo) => theSessionToLogTo.WatchDateTime(Level.Debug, watchName, theThingToWatch));
        }
        #endregion
        #region Enter Method Watching
        internal void TracerEnterMethod()
        {
            TracerEnterMethodWithSession(GetDefaultSessionName);
        }

        #region Tracing Functions

        /// <summary>
        /// Writes a log entry which marks the current method as entered. Enter method calls are
        /// typically placed in the first line of a method and always have to to be beared by a 
        /// corresponding LeaveMethod call.
        /// </summary>
        internal void TracerEnterMethodWithSession(String sessionName)
        {
            StackTrace trace = new StackTrace(2, false);
            object[] args = new object[] { trace.GetFrame(0).GetMethod().Name };
            ToAllDestination(sessionName, (dest, theSessionToLogTo) => theSessionToLogTo.EnterMethod(Level.Debug, args[0].ToString()));
        }
        #endregion

        #region Leave Method Watching
        internal void TracerLeaveMethod()
        {
            TracerLeaveMethodWithSession(GetDefaultSessionName);
        }

        internal void TracerLeaveMethodWithSession(String sessionName)
        {
            StackTrace trace = new StackTrace(2, false);
            object[] args = new object[] { trace.GetFrame(0).GetMethod().Name };
            ToAllDestination(sessionName, (dest, theSessionToLogTo) => theSessionToLogTo.LeaveMethod(Level.Debug, args[0].ToString()));
        }

        public void ExitLogger()
        {
            ExitLoggerWithSession(GetDefaultSessionName);
        }

        public void ExitLoggerWithSession(String sessionName)
        {
            ToAllDestination(sessionName, (dest, theSessionToLogTo) => dest.Dispose());
        }

        #endregion
        #endregion

        public void EnterMethod(string methodName)
        {
            EnterMethodWithSession(GetDefaultSessionName, methodName);
        }

        public void EnterMethodWithSession(String sessionName, string methodName)
        {
            if ((null == methodName) || (string.IsNullOrEmpty(methodName)))
            {
                EnterMethod(sessionName);
                return;
            }

            ToAllDestination(sessionName, (dest, theSessionToLogTo) => theSessionToLogTo.EnterMethod(Level.Debug, methodName));
        }

        public void EnterMethod()
        {
            EnterMethodWithSession(GetDefaultSessionName, new StackTrace(1).GetFrame(0).GetMethod().Name);
        }

        public void EnterMethodWithSession(String sessionName)
        {
            StackTrace trace = new StackTrace(1);
            object[] args = new object[] { trace.GetFrame(0).GetMethod().Name };
            ToAllDestination(sessionName, (dest, theSessionToLogTo) => theSessionToLogTo.EnterMethod(Level.Debug, args[0].ToString()));
        }

        public void LeaveMethod(string methodName)
        {
            LeaveMethodWithSession(GetDefaultSessionName, methodName);
        }

        public void LeaveMethodWithSession(String sessionName, string methodName)
        {
            if ((null == methodName) || (string.IsNullOrEmpty(methodName)))
            {
                LeaveMethod(sessionName);
                return;
            }

            ToAllDestination(sessionName, (dest, theSessionToLogTo) => theSessionToLogTo.LeaveMethod(Level.Debug, methodName));
        }

        public void LeaveMethod()
        {
            LeaveMethodWithSession(GetDefaultSessionName, new StackTrace(1).GetFrame(0).GetMethod().Name);
        }

        public void LeaveMethodWithSession(String sessionName)
        {
            StackTrace trace = new StackTrace(1);
            object[] args = new object[] { trace.GetFrame(0).GetMethod().Name };
            ToAllDestination(sessionName, (dest, theSessionToLogTo) => theSessionToLogTo.LeaveMethod(Level.Debug, args[0].ToString()));
        }

        #region Enter Thread/ Leave Thread

        public void EnterThread()
        {
            EnterThreadWithSession(GetDefaultSessionName);
        }

        public void EnterThreadWithSession(String sessionName)
        {
            EnterThreadWithSession(sessionName, Thread.CurrentThread.Name);
        }

        public void EnterThread(String threadName)
        {
            EnterThreadWithSession(GetDefaultSessionName, threadName);
        }

        public void EnterThreadWithSession(String sessionName, String threadName)
        {
            if (string.IsNullOrEmpty(threadName))
            {
                threadName = string.Empty;
            }

            ToAllDestination(sessionName, (dest, theSessionToLogTo) => theSessionToLogTo.EnterThread(Level.Debug, threadName));
        }

        public void LeaveThread()
        {
            LeaveThreadWithSession(GetDefaultSessionName);
        }

        public void LeaveThreadWithSession(String sessionName)
        {
            LeaveThreadWithSession(sessionName, Thread.CurrentThread.Name);
        }

        public void LeaveThread(String threadName)
        {
            LeaveThreadWithSession(GetDefaultSessionName , threadName);
        }

        public void LeaveThreadWithSession(String sessionName, String threadName)
        {
            if (string.IsNullOrEmpty(threadName))
            {
                threadName = string.Empty;
            }

            ToAllDestination(sessionName, (dest, theSessionToLogTo) => theSessionToLogTo.LeaveThread(Level.Debug, threadName));
        }
        #endregion

        #region Enter Process / Leave Process
        public void EnterProcess() 
        {
            EnterProcessWithSession( GetDefaultSessionName);
        }

        public void EnterProcessWithSession(String sessionName)
        {
            string processName = GetProcessName();
            ToAllDestination(sessionName, (dest, theSessionToLogTo) => theSessionToLogTo.EnterProcess(Level.Debug, processName));
        }
        public void LeaveProcess() 
        {
            LeaveProcessWithSession(GetDefaultSessionName);
        }

        public void LeaveProcessWithSession(String sessionName) 
        {
            string processName = GetProcessName();
            ToAllDestination(sessionName, (dest, theSessionToLogTo) => theSessionToLogTo.LeaveProcess(Level.Debug, processName));
        }
        #endregion

        public void ReadUserLog(Guid id, bool job, bool backup, ref string logText)
        {
            logText = string.Empty;
            string path = (job ? LoggerUserJobPath : LoggerUserTaskPath) + (backup ? @"Backup\" : @"Restore\");
            path = path.Replace('\\', Path.DirectorySeparatorChar); // the log writer makes the folders so (Windows separators)
            string logFile = string.Empty;
            FileStream fs = null;

            try
            {
                string searchFilter = string.Format("*{0}.log", id);
                string[] logFiles = Directory.GetFiles(path, searchFilter, SearchOption.TopDirectoryOnly);
                if (logFiles.GetUpperBound(0).Equals(0))
                {
                    logFile = logFiles[0];
                    fs = File.Open(logFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    if (fs.CanRead)
                    {
                        UTF8Encoding encoding = new UTF8Encoding(true);
                        Byte[] b = new Byte[fs.Length];
                        fs.Read(b, 0, (int)fs.Length);
                        logText = encoding.GetString(b);
                    }
                }
            }

            catch
            {
                logText = String.Format(Zalvitec.ixleVanExternals.Localization.Properties.ixleVanExternalsCommonStrings.UnableToFindLogFile, logFile);
            }

            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        public string ReadUserLog(string path, Guid id)
        {
            path = path.Replace('\\', Path.DirectorySeparatorChar); // the log writer makes the folders so (Windows separators)
            FileStream fs = null;

            try
            {
                string searchFilter = string.Format("*{0}.log", id);
                string[] logFiles = Directory.GetFiles(path, searchFilter, SearchOption.TopDirectoryOnly);
                if (logFiles.GetUpperBound(0).Equals(0))
                {
                    string logFile = logFiles[0];
                    fs = File.Open(logFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    if (fs.CanRead)
                    {
                        UTF8Encoding encoding = new UTF8Encoding(true);
                        Byte[] b = new Byte[fs.Length];
                        fs.Read(b, 0, (int)fs.Length);
                        return encoding.GetString(b);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(ex);
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }

            return String.Format(Zalvitec.ixleVanExternals.Localization.Properties.ixleVanExternalsCommonStrings.UnableToFindLogFile, path);
        }

        #region Private Methods
        private static String GetDefaultSessionName
        {
            get { return "Default"; }
        }

        private delegate SessionLoggingMethod CreateLoggingMethod(Gurock.SmartInspect.Session theSession);

        private static string GetProcessName()
        {
            string appName = null;
            var entryAssembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            if (entryAssembly != null)
            {
                appName = entryAssembly.FullName;
            }

            if (appName == null)
            {
                appName = DEFAULT_PROCESS_NAME;
            }

            return appName;
        }

        private void ToAllDestination(String sessionName, MethodForDestination toDo)
        {
            if (Settings == null || Settings.LoggerDestinations == null)
            {
                return;
            }

            foreach (SmartInspectTraceDestination td in Settings.LoggerDestinations)
            {
                if (!td.IsUserDestination || !td.LogThreadOnly || (td.ThreadId == Thread.CurrentThread.ManagedThreadId))
                {
                    Gurock.SmartInspect.Session sessionToLogTo = td.Session(sessionName);
                    if (sessionToLogTo == null)
                    {
                        continue;
                    }
                    toDo(td, sessionToLogTo);
                }
            }
        }

        private delegate void MethodForDestination(SmartInspectTraceDestination dest, Gurock.SmartInspect.Session theSessionToLogTo);

        private MethodForDestination CreateDestinationMethod(CreateLoggingMethod loggingMethod, string stringFormat, object[] args)
        {
            MethodForDestination retVal = (destination, theSessionToLogTo) =>
            {
                var loggingMethodForSession = loggingMethod(theSessionToLogTo);
                var message = FormatLogMessage(stringFormat, args);
                if (string.IsNullOrEmpty(message) == false)
                {
                    loggingMethodForSession(message);
                }
            };

            return retVal;
        }

        private MethodForDestination CreateCheckedDestinationMethod(CreateLoggingMethod loggingMethod, string stringFormat, object[] args)
        {
            MethodForDestination retVal = (destination, theSessionToLogTo) =>
                                                 {
                                                     if (destination.LogThreadOnly &&  destination.ThreadId != Thread.CurrentThread.ManagedThreadId)
                                                     {
                                                         return;
                                                     }
                                                    
                                                     var method = CreateDestinationMethod(loggingMethod, stringFormat, args);
                                                     method(destination, theSessionToLogTo);
                                                 };

            return retVal;
        }

        private delegate void SessionLoggingMethod(String message);

        private static List<char> FindAllIllegalCharsinFileName(string inputStr)
        {
            var illegalCharList = new List<char>();
            var strWorkingString = inputStr; 
            var index = 0;
            while(true)
            {
                index = strWorkingString.IndexOfAny(Path.GetInvalidFileNameChars(), index++);
                if(index == -1) break;
                illegalCharList.Add(strWorkingString[index]);
                if (index >= strWorkingString.Length - 1) break; 
                index++;
            }
            return illegalCharList;
        }

        public static string RemoveInvalidChars(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path", "The path passed in cannot be null");
            }

            List<char> illegalCharList = FindAllIllegalCharsinFileName(path);

            if (illegalCharList.Count > 0)
            {
                //Remove all the Illegal chars
                foreach (var illegalChar in illegalCharList)
                {
                    path = path.Remove(path.IndexOf(illegalChar), 1);

                }
            }

            return path;
        }
        #endregion
    }
}
