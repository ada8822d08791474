/*
 * Starts the vAPI process, which hosts two WCF service types. It runs them as a Windows service,
 * or interactively from a console when any command-line argument equals DEBUG in any case.
 * SmartInspect is configured first from the application settings. InitializeLogs then installs the
 * Zalvitec logger's destinations, and only after that does the chosen mode start hosting. In
 * console mode the process opens its own console on Windows, routes Console output to it, opens
 * both hosts, waits for input, closes them and ends itself; in service mode ServiceMain opens the
 * hosts.
 */
using System;
using System.Text;
using Zalvitec.Logging;
using System.Runtime.InteropServices;
using System.IO;

namespace ixleVan.API
{
    static class Program
    {
        /// <summary>
        /// Argument to GetStdHandle that selects the standard output handle.
        /// </summary>
        private const Int32 STD_OUTPUT_HANDLE = -11;
        /// <summary>
        /// Code page passed to Encoding.GetEncoding for the console writer on Windows.
        /// </summary>
        private const Int32 CODE_PAGE = 437;

        [DllImport("kernel32.dll",
          EntryPoint = "GetStdHandle",
          SetLastError = true,
          CharSet = CharSet.Auto,
          CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr GetStdHandle(Int32 nStdHandle);

        [DllImport("kernel32.dll",
          EntryPoint = "AllocConsole",
          SetLastError = true,
          CharSet = CharSet.Auto,
          CallingConvention = CallingConvention.StdCall)]
        private static extern Int32 AllocConsole();

        [DllImport("kernel32.dll",
          SetLastError = true,
          CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 FreeConsole();

        /// <summary>
        /// Wraps Logger.Get(), the same accessor InitializeLogs uses to install its settings.
        /// </summary>
        public static Logger GlobalLogger
        {
            get
            {
                return Zalvitec.Logging.Logger.Get();
            }
        }

        /// <summary>
        /// Builds one settings object with four trace destinations and assigns it only at the end,
        /// so every destination is in place before the first message is written. Main calls this
        /// inside its try block, after EnterProcess.
        /// </summary>
        public static void InitializeLogs()
        {
            LoggerSettings loggingSettings = new LoggerSettings();
            loggingSettings.Name = "vAPIServiceLog";


            loggingSettings.AddTraceDestination(new UnecryptedFileTraceDestination(LogLevel.Debug,
                Logger.LoggerRootPath + @"vAPI\EnhancedUser.log"));

            loggingSettings.AddTraceDestination(

                new TextFileTraceDestination(LogLevel.Debug,
                    Logger.LoggerRootPath + @"vAPI\User.log.",
                    true, false));

            // Unlike the other three destinations, this one takes no LogLevel argument.
            loggingSettings.AddTraceDestination(new EncryptedFileTraceDestination(
                Logger.LoggerRootPath + @"vAPI\Debug.log"));

            loggingSettings.AddTraceDestination(new ViewerTraceDestination(LogLevel.Debug));


            // Settings must be assigned before this WriteDebug so the message reaches all four
            // destinations.
            Logger.Get().Settings = loggingSettings;
            Logger.Get().WriteDebug("The log has been initialized");

        }



        static void Main()
        {
            // Connections are set before logging is enabled, so the first message already goes to
            // the configured connections.
            Gurock.SmartInspect.SiAuto.Si.Connections = Properties.Settings.Default.Connections;
            Gurock.SmartInspect.SiAuto.Si.Enabled = true;

  
            Gurock.SmartInspect.SiAuto.Main.LogMessage("Setting LogLevel.");
            // Enum.Parse is case-sensitive here and throws for a name that Level lacks. Because
            // this runs before the try block, a bad LogLevel setting ends Main before
            // EnterProcess. The default setting is "Debug".
            Gurock.SmartInspect.SiAuto.Si.Level = (Gurock.SmartInspect.Level)Enum.Parse(typeof(Gurock.SmartInspect.Level), Properties.Settings.Default.LogLevel);

            // The first element is the program path, so one extra argument is enough; for example
            // "vAPI.exe debug" sets debug to true.
            string[] args = Environment.GetCommandLineArgs();

            bool debug = false;
            foreach (string arg in args)
            {
                // Upper-casing makes "debug" and "Debug" match as well.
                if (arg.ToUpper() == "DEBUG")
                {
                    debug = true;
                }
            }

            try
            {
                Gurock.SmartInspect.SiAuto.Main.EnterProcess(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
                
                InitializeLogs();

                Gurock.SmartInspect.SiAuto.Main.LogMessage("Northwind vAPI logger started.");

                if (debug)
                {
                    bool windows = Environment.OSVersion.Platform == PlatformID.Win32NT; // elsewhere there is no kernel32, and the console is already there
                    if (windows) AllocConsole();
                    IntPtr stdHandle = windows ? GetStdHandle(STD_OUTPUT_HANDLE) : IntPtr.Zero;
                    // With ownsHandle set to true, disposing this wrapper closes the console
                    // output handle, after the writer and stream nested inside it are disposed.
                    using (Microsoft.Win32.SafeHandles.SafeFileHandle safeFileHandle = new Microsoft.Win32.SafeHandles.SafeFileHandle(stdHandle, true))
                    using (Stream fileStream = windows ? new FileStream(safeFileHandle, FileAccess.Write) : Console.OpenStandardOutput())
                    {
                        Encoding encoding = windows ? System.Text.Encoding.GetEncoding(CODE_PAGE) : Console.OutputEncoding;
                        using (StreamWriter standardOutput = new StreamWriter(fileStream, encoding))
                        {
                            // Without AutoFlush, Console.WriteLine text would stay in the writer's
                            // buffer until disposal.
                            standardOutput.AutoFlush = true;
                            Console.SetOut(standardOutput);

                            // These are the same two service types that ServiceMain opens in
                            // service mode.
                            System.ServiceModel.ServiceHost serviceHost = new System.ServiceModel.ServiceHost(typeof(ixleVan.API.Services.VAPIHost));
                            serviceHost.Open();

                            System.ServiceModel.ServiceHost apiHost = new System.ServiceModel.ServiceHost(typeof(VApiService));
                            apiHost.Open();

                            Console.WriteLine("vApi Service running... Hit any key to end.");

                            // Blocks until standard input yields a character; the hosts are then
                            // closed in the order they were opened.
                            Console.Read();
                            serviceHost.Close();
                            apiHost.Close();
                        }
                    }

                    // Runs after the using blocks have disposed the writer and the handle, so
                    // nothing is written to the console once it is detached.
                    if (windows) FreeConsole();

                    

                    // Terminates the process right after the console is freed, instead of
                    // returning from Main.
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
                else
                {
                    System.ServiceProcess.ServiceBase[] ServicesToRun = new System.ServiceProcess.ServiceBase[] 
            { 
                new ServiceMain()
        	};
                    Gurock.SmartInspect.SiAuto.Main.LogMessage("Running vAPI Service Now.");
                    // Blocks until the service control manager stops the service.
                    System.ServiceProcess.ServiceBase.Run(ServicesToRun);

                }
            }
            finally
            {
                Gurock.SmartInspect.SiAuto.Main.LeaveProcess(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
            }


        }


    }
}
