/*
 * Process entry point that configures logging, chooses between running as a Windows service and as
 * a debug window, and hosts the chosen one until it returns. Main first sets up crash handling,
 * then InitializeLogs replaces the global logger settings, then ManagerModule builds the
 * dependency container, and finally the service or window runs on the calling thread. Static
 * fields record the chosen mode and the support log destination, which SetupSupportLogging and
 * GetSupportLog read later while the process runs. After either host returns, Main disposes the
 * logger and kills its own process.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Zalvitec.Common;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Service.ConstantsEnums;
using Logger = Zalvitec.Logging.Logger;
using System.ServiceProcess;
using System.IO;

namespace Zalvitec.ixleVan.Service
{
    public class Startup
    {
        #region Fields
        // App.config fields
        private const string AppConfigKeySupportLogMaxParts = "SupportLogMaxParts";
        /// <summary>
        /// Both keys are read in InitializeLogs, which falls back to 20 parts and 10 MB when a key
        /// is absent.
        /// </summary>
        private const string AppConfigKeySupportLogMaxSize = "SupportLogMaxSize";

        private static Debugger _debugApp;
        /// <summary>
        /// Used as a mode marker: Win32NT when running as a service, Win32Windows when running as
        /// the debug window.
        /// </summary>
        private static PlatformID _runningState;
        /// <summary>
        /// Created once in InitializeLogs whether or not support logging starts on, so
        /// SetupSupportLogging can attach or detach this same object later.
        /// </summary>
        private static Zalvitec.Logging.SmartInspectTraceDestination _supportTraceDestination;
        private static ManagerModule _managerModule;  
        private static bool supportLogging;
        #endregion

        #region Properties
        internal static PlatformID RunningState
        {
            get { return _runningState; }
        }

        internal static bool SupportLoggingEnabled
        {
            get
            {
                return supportLogging;
            }
            private set
            {
                supportLogging = value;
            }
        }
        #endregion

        #region Methods
        public static void Main()
        {
            string[] args = Environment.GetCommandLineArgs();

            // Be default the app operates as a service
            ServiceWinMode mode = ServiceWinMode.WinService;

            // Crashes are reported but do not end the process, and because IgnoreDebugErrors is
            // false before AddHandler, the handlers attach even when a debugger is attached.
            UnhandledExceptionManager.KillAppOnException = false;
            UnhandledExceptionManager.IgnoreDebugErrors = false;
            UnhandledExceptionManager.AddHandler();

            MemoryLogger memoryLogger = new MemoryLogger();
            
            try
            {
                // Relative paths resolve against the executable's folder rather than wherever the
                // process was launched from.
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;

                Environment.SetEnvironmentVariable("CYGWIN", "nodosfilewarning");

                // Must run before LogSystem and EnterProcess so that those entries go to the
                // configured destinations.
                InitializeLogs();

                Logger.Get().LogSystem();
                Logger.Get().EnterProcess();
                memoryLogger.Start();

                bool delayDebugStartup = false;

                // Arguments are matched without regard to case. GetCommandLineArgs lists the
                // program path first, and it matches neither value. DEBUG alone gives the window
                // with no delay, while DEBUG_DELAYED anywhere in the list sets the delay.
                foreach (string currentArg in args)
                {

                    var arg = currentArg;
                    if (arg.ToUpper() == "DEBUG")
                    {
                        mode = ServiceWinMode.WinApplication;
                    }
                    if (arg.ToUpper() == "DEBUG_DELAYED")
                    {
                        mode = ServiceWinMode.WinApplication;
                        delayDebugStartup = true;
                    }
                }
                // Built only after logging is configured; both run modes take their host object
                // from it.
                _managerModule = new ManagerModule();
                
                if (mode == ServiceWinMode.WinApplication)
                {
                    RunAsWindowsApplication(delayDebugStartup);
                }
                else
                {
                    RunAsWindowsService();
                }
            }
            catch (Exception ex)
            {
                // WriteText reaches only the debug window, so in service mode the Logger calls
                // below are the only record of the failure.
                WriteText(ex.Message, Color.Red);
                WriteText(ex.StackTrace, Color.Red);
                Logger.Get().WriteError("M exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
            finally
            {
                memoryLogger.Stop();
                Logger.Get().LeaveProcess();
            }
            // Dispose and finalize the logger for internal process cleanup
            ((LoggerBase)Logger.Get()).Dispose();
            // Ends the process outright once the host returns, so threads that are still running
            // cannot keep it alive.
            Process.GetCurrentProcess().Kill();
        }

        internal static void SetupSupportLogging(bool enable)
        {
            var found = false;
            // Looks for the support destination among the active ones by comparing each to the
            // stored object.
            foreach (var dest in Logger.Get().Settings.LoggerDestinations)
            {
                if (dest != _supportTraceDestination)
                    continue;
                found = true;
                break;
            }

            // Check whether we should add it
            if (enable && !found)
            {
                Logger.Get().Settings.AddTraceDestination(_supportTraceDestination);
                SupportLoggingEnabled = true;
                Logger.Get().WriteDebug("Service support logging enabled by user");
            }

            // Check whether we should remove it
            else if (!enable && found)
            {
                // Logged before removal so this message still reaches the support file.
                Logger.Get().WriteDebug("Service support logging now disabled by user");
                Logger.Get().Settings.RemoveTraceDestination(_supportTraceDestination);
                SupportLoggingEnabled = false;
            }
        }

        internal static string GetSupportLog()
        {
            // Stays empty when no memory destination exists; otherwise the method returns the text
            // of the first memory destination found.
            var retVal = string.Empty;
            foreach (var dest in Logger.Get().Settings.LoggerDestinations)
            {
                if (!dest.IsMemoryDestination)
                    continue;
                using (var ms = new MemoryStream())
                {
                    dest.GetLogContents(ms);
                    // Rewound so reading starts at the first byte written rather than where
                    // writing stopped.
                    ms.Position = 0;

                    retVal = new StreamReader(ms).ReadToEnd();
                }
                break;
            }
            return retVal;
        }
        #endregion

        #region Helpers
        static void InitializeLogs()
        {
            // Read these settings from the App.config
            int maxLogParts = AppConfigHelper.GetValue(AppConfigKeySupportLogMaxParts, 20);
            int maxLogSize = AppConfigHelper.GetValue(AppConfigKeySupportLogMaxSize, 10); // in MB

            // New Log file
            LoggerSettings logSetting = new LoggerSettings()
            {
                Name = "ServiceLog",
            };

            // Create the support logger
            _supportTraceDestination = new EncryptedFileTraceDestination(Zalvitec.Logging.LogLevel.Debug,
                Logger.LoggerSupportServicePath + "SupportOnly_Service_Debug.vzl", maxLogSize, maxLogParts);
            // Reset before the flag check so the property matches whether or not the destination
            // is attached.
            SupportLoggingEnabled = false;

            // Check support logging flag and add to the logger destinations
            if (SupportLoggingFlag.IsTurnedOn)
            {
                logSetting.AddTraceDestination(_supportTraceDestination);
                SupportLoggingEnabled = true;
            }

            // Create the support error file logger
            EncryptedFileTraceDestination errorTraceDestination = new EncryptedFileTraceDestination(Zalvitec.Logging.LogLevel.Error,
                Logger.LoggerSupportServicePath + "SupportOnly_Service_Error.vzl", maxLogSize, maxLogParts);
            // The error file is always attached, whatever the support flag says.
            logSetting.AddTraceDestination(errorTraceDestination);

            // Always add the memory trace destination at the debug level
            // The available trace sessions will be converted to support logs for error capture feedback
            logSetting.AddTraceDestination(new MemoryTraceDestination(Zalvitec.Logging.LogLevel.Debug, 0x1000));

            // Dynamically attach it to the global logger for use throughout the service
            Logger.Get().Settings = logSetting;

            Logger.Get().WriteDebug("The service log has been initialized.");
        }

        static void RunAsWindowsService()
        {
            _runningState = PlatformID.Win32NT;
            // Blocks until the service control manager stops the service.
            ServiceBase.Run(_managerModule.GetWindowsService());
        }

        static void RunAsWindowsApplication(bool startDelayed)
        {
            _runningState = PlatformID.Win32Windows;
            Application.EnableVisualStyles();
            Application.DoEvents();
            _debugApp = _managerModule.GetDebuggerApp(startDelayed);
            // Lets the crash handlers echo their reports into this window.
            UnhandledExceptionManager.AddDebugger(_debugApp);
            // Blocks until the window closes.
            Application.Run(_debugApp);
        }

        static void WriteText(string text, Color color)
        {
            // Does nothing in service mode, where _debugApp is never set, and in that case the
            // debug log line is skipped too.
            if (_debugApp == null)
                return;
            _debugApp.WriteLineText(text, color);
            Logger.Get().WriteDebug(text);
        }
        #endregion
    }
}
