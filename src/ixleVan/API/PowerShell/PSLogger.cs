/*
 * Provides one process-wide logger setup for the PowerShell cmdlets, reached through
 * PSLogger.Instance. Creating the instance, which happens when the static field is initialized,
 * configures the logging library's shared logger with four trace destinations and writes a
 * start-up debug line. Callers then use the Logger property, which returns the library's shared
 * logger on each access rather than a stored reference.
 */
namespace ixleVan.API.PowerShell
{
    using Zalvitec.Logging;

    internal class PSLogger
    {       
        private PSLogger()
        {
            InitializeLogs();
        }

        /// <summary>
        /// The static initializer runs the private constructor once, so InitializeLogs has run
        /// before any cmdlet receives Instance.
        /// </summary>
        private static readonly PSLogger _instance = new PSLogger();
        public static PSLogger Instance
        {
            get { return _instance; }
        }

        public Zalvitec.Logging.Logger Logger
        {
            get { return Zalvitec.Logging.Logger.Get(); }
        }

        public static void InitializeLogs()
        {
            LoggerSettings settings = new LoggerSettings();
            settings.Name = "ixleVanAPIPowerShellLog";

            // The file paths below are built by plain concatenation, so a root of C:\Logs\ gives
            // C:\Logs\ixleVan\Debug.log, and a root without a trailing separator would run
            // straight into "ixleVan".
            string rootPath = Logger.LoggerRootPath;

            // 1. user-based log file
            settings.AddTraceDestination(
                new UnecryptedFileTraceDestination(
                    LogLevel.Sporadic,
                    rootPath + @"ixleVan\EnhancedUser.log"));

            // 2. user-based log file
            settings.AddTraceDestination(
                new TextFileTraceDestination(
                    LogLevel.Sporadic,
                    rootPath + @"ixleVan\User.log.",
                    true,
                    false));

            // 3. system-based enhanced log file
            settings.AddTraceDestination(
                new EncryptedFileTraceDestination(
                    rootPath + @"ixleVan\Debug.log"));

            // 4. SmartInspect viewer
            settings.AddTraceDestination(
                new ViewerTraceDestination(
                    LogLevel.Sporadic));

            // The settings take effect on the logger returned by Logger.Get(), the same object the
            // Logger property hands to the cmdlets.
            Zalvitec.Logging.Logger.Get().Settings = settings;
            
          
            Zalvitec.Logging.Logger.Get().WriteDebug("The ixleVan API PowerShell log has been initialized");
        }
    }
}
