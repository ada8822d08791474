using System;
using System.IO;
using Gurock.SmartInspect;

namespace Zalvitec.Logging
{
    /// <summary>
    /// A log a user reads: plain text lines in one file (a job's, a task's, a restore's).
    /// </summary>
    public class UserLogger : LoggerBase
    {
        private readonly SmartInspect _smartInspect;
        private readonly Session _session;

        public UserLogger(string filePath)
        {
            _smartInspect = new SmartInspect("UserLog");
            _smartInspect.Connections = string.Format("text(filename=\"{0}\", append=true)", filePath);
            _smartInspect.Enabled = true;
            _session = _smartInspect.AddSession("User");
        }

        public static string UserLogRootPath
        {
            get { return Path.Combine(Logger.LoggerRootPath, "User"); }
        }

        public void WriteMessage(string msg)
        {
            _session.LogMessage(FormatLogMessage(msg, null));
        }

        public void WriteMessage(string stringFormat, params object[] args)
        {
            _session.LogMessage(FormatLogMessage(stringFormat, args));
        }

        public void WriteWarning(string stringFormat, params object[] args)
        {
            _session.LogWarning(FormatLogMessage(stringFormat, args));
        }

        public void WriteError(Exception ex)
        {
            _session.LogError(FormatLogMessage(ex.Message, null));
        }

        public void WriteSeparator()
        {
            _session.LogSeparator(Level.Message);
        }

        public override void Dispose()
        {
            _smartInspect.Dispose();
        }
    }
}
