/*
 * Routes unhandled exceptions from Windows Forms threads and from the app domain into one handler
 * that reports them, logs them and may end the process. The settings are static and must be set
 * before AddHandler, which reads IgnoreDebugErrors to decide whether to attach at all. When a
 * debug window has been registered through AddDebugger, each report is also echoed to it in red.
 * Reports go to the logger and to the Windows event log through EventLogNotificationAgent.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Service.Notifications;

namespace Zalvitec.ixleVan.Service
{
    public class UnhandledExceptionManager
    {
        static private Assembly _parentAssembly;
        /// <summary>
        /// Both default to true; Startup sets both to false before calling AddHandler.
        /// </summary>
        private static bool _ignoreDebugErrors = true;
        private static bool _killAppOnException = true;
        private static Debugger _debugger;

        #region Interface

        public static void AddHandler()
        {
            if (_ignoreDebugErrors)
            {
                // With the default settings, an attached debugger keeps these handlers off so that
                // it sees the exceptions itself.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    //can't have both handlers attached
                    return;
                }
            }
            ParentAssembly(); //get parent assembly so stack trace will be clean

            // Removing the handler first means a second AddHandler call cannot subscribe twice and
            // report each crash twice.
            Application.ThreadException -= ThreadExceptionHandler;
            Application.ThreadException += ThreadExceptionHandler;

            AppDomain.CurrentDomain.UnhandledException -= UnhandledExceptionHandler;
            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;
        }

        public static void AddDebugger(Debugger debugger)
        {
            _debugger = debugger;
        }

        public static bool IgnoreDebugErrors
        {
            get { return _ignoreDebugErrors; }
            set { _ignoreDebugErrors = value; }
        }

        public static bool KillAppOnException
        {
            get { return _killAppOnException; }
            set { _killAppOnException = value; }
        }

        #endregion

        private static Assembly ParentAssembly()
        {
            // Resolved once, then cached for the life of the process.
            if (_parentAssembly == null)
            {
                //use entry assembly, if running within IIS, we'll get Assembly.GetCallingAssembly instead
                _parentAssembly = Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly();
            }

            return _parentAssembly;
        }

        private static void ThreadExceptionHandler(Object sender, ThreadExceptionEventArgs e)
        {
            GenericExceptionHandler(e.Exception);
        }

        private static void UnhandledExceptionHandler(Object sender, UnhandledExceptionEventArgs args)
        {
            Exception e = (Exception)args.ExceptionObject;
            // Thread aborts are not reported.
            if (e is ThreadAbortException) return;

            GenericExceptionHandler(e);
        }

        static void GenericExceptionHandler(Exception ex)
        {
            // Exceptions raised because the app domain is unloading are not reported either.
            if (ex is AppDomainUnloadedException) return;

            string errorMessage;
            string errorTitle;
            // Building the message can itself throw; in that case a fallback message with an empty
            // title is used so that reporting still goes ahead.
            try
            {
                errorMessage = ErrorHandlerBase.ToSupportString(ex);
                errorTitle = ex.GetType().FullName;
            }
            catch (Exception handlerExceptions)
            {
                // the error handler exceptions
                errorMessage = "Error '" + handlerExceptions.Message + "' while generating exception string";
                errorTitle = "";
                WriteToDebugger(errorMessage, Color.Red);
            }
            // Failures while logging or writing the event log are caught here and only echoed to
            // the debug window.
            try
            {
                WriteToDebugger(errorTitle, Color.Red);
                WriteToDebugger(errorMessage, Color.Red);
                Logger.Get().WriteError("GEH exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                EventLogNotificationAgent.Notify(string.Format("ixleVan has encountered a problem.  The exact error message was: {0}  If you cannot resolve this problem on your own contact the Contoso support team to advise you on the resolution.  Regards, The Contoso Team", ex.Message), EventLogEntryType.Error);
            }
            catch(Exception generalExceptions)
            {
               WriteToDebugger(generalExceptions.Message, Color.Red);
            }
            // With Startup's settings this returns, leaving the process running after the report.
            if( !KillAppOnException )
                return;

            KillApp();
            Application.Exit();
        }

        static void KillApp()
        {
            Process.GetCurrentProcess().Kill();
        }

        static void WriteToDebugger(string message, Color color)
        {
            if (_debugger == null)
                return;

            // Skipped silently when no debug window has been registered.
            _debugger.WriteLineText(message, color);
        }
    }
}
