using System;
using System.Drawing;
using System.Windows.Forms;
using Zalvitec.Common;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Service;
using Zalvitec.ixleVan.Client.Shell.Properties;

namespace Zalvitec.ixleVan.Client.Shell
{
    /// <summary>
    /// Starts the client: its logs, the splash screen, the CAB shell application (ShellApplication) with the shell and
    /// the modules; and turns the client's support logging on and off.
    /// </summary>
    public static class ShellLauncher
    {
        private const string AppConfigKeySupportLogMaxParts = "SupportLogMaxParts";
        private const string AppConfigKeySupportLogMaxSize = "SupportLogMaxSize";

        private static SmartInspectTraceDestination _supportTraceDestination;
        private static Form _splashScreen;

        public static bool SupportLogEnabled { get; private set; }

        /// <summary>
        /// The client's start (called by the client program's Main).
        /// </summary>
        public static void Run()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            InitializeLogs();
            Logger.Get().EnterProcess();
            Application.ThreadException += OnThreadException;
            try
            {
                ShowSplashScreen();
                new ShellApplication().Run();
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("Client start exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                CloseSplashScreen();
                MessageBox.Show(ex.Message, Localization.Properties.ixleVanCommonStrings.ProductTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                ServiceManager.Get().Stop();
                Logger.Get().LeaveProcess();
                // closes the log files (as the service's start does): the support log's last block is written
                ((LoggerBase)Logger.Get()).Dispose();
            }
        }

        public static void CloseSplashScreen()
        {
            if (_splashScreen == null)
            {
                return;
            }

            _splashScreen.Close();
            _splashScreen.Dispose();
            _splashScreen = null;
        }

        public static void SetupSupportLogging(bool enable)
        {
            bool found = Array.IndexOf(Logger.Get().Settings.LoggerDestinations, _supportTraceDestination) >= 0;

            if (enable && !found)
            {
                Logger.Get().Settings.AddTraceDestination(_supportTraceDestination);
                SupportLogEnabled = true;
                Logger.Get().WriteDebug("Client support logging enabled by user");
            }
            else if (!enable && found)
            {
                Logger.Get().WriteDebug("Client support logging now disabled by user");
                Logger.Get().Settings.RemoveTraceDestination(_supportTraceDestination);
                SupportLogEnabled = false;
            }
        }

        /// <summary>
        /// An error the shell's handlers did not handle (e.g. a call to the service that failed): logged, and the shell
        /// goes on.
        /// </summary>
        private static void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            Logger.Get().WriteError("Client exception: {0}", e.Exception.Message);
            Logger.Get().WriteError(e.Exception);
        }

        private static void InitializeLogs()
        {
            int maxLogParts = Zalvitec.Common.AppConfigHelper.GetValue(AppConfigKeySupportLogMaxParts, 20);
            int maxLogSize = Zalvitec.Common.AppConfigHelper.GetValue(AppConfigKeySupportLogMaxSize, 10);

            LoggerSettings logSetting = new LoggerSettings { Name = "ClientLog" };

            _supportTraceDestination = new EncryptedFileTraceDestination(LogLevel.Debug,
                Logger.LoggerSupportClientPath + "SupportOnly_Client_Debug.vzl", maxLogSize, maxLogParts);
            SupportLogEnabled = false;
            if (SupportLoggingFlag.IsTurnedOn)
            {
                logSetting.AddTraceDestination(_supportTraceDestination);
                SupportLogEnabled = true;
            }

            logSetting.AddTraceDestination(new EncryptedFileTraceDestination(LogLevel.Error,
                Logger.LoggerSupportClientPath + "SupportOnly_Client_Error.vzl", maxLogSize, maxLogParts));
            logSetting.AddTraceDestination(new MemoryTraceDestination(LogLevel.Debug, 0x1000));

            Logger.Get().Settings = logSetting;
            Logger.Get().WriteDebug("The client log has been initialized.");
        }

        private static void ShowSplashScreen()
        {
            Image splash = Properties.Resources.ixleVanSplashScreen600x375;
            _splashScreen = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                StartPosition = FormStartPosition.CenterScreen,
                ShowInTaskbar = false,
                TopMost = true,
                Size = new Size(600, 375),
                BackgroundImage = splash,
                BackgroundImageLayout = ImageLayout.Stretch,
                Text = Localization.Properties.ixleVanCommonStrings.ProductTitle
            };
            _splashScreen.Controls.Add(new Label
            {
                Text = Localization.Properties.ixleVanCommonStrings.ProductTitle,
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                BackColor = Color.Transparent,
                Font = new Font(FontFamily.GenericSansSerif, 18F)
            });
            _splashScreen.Show();
            Application.DoEvents();
        }
    }
}
