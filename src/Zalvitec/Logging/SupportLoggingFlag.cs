using System;
using System.Configuration;

namespace Zalvitec.Logging
{
    /// <summary>
    /// Whether support logging is on at start: the appSetting SupportLogging.
    /// </summary>
    public static class SupportLoggingFlag
    {
        public static bool IsTurnedOn
        {
            get
            {
                bool on;
                return bool.TryParse(ConfigurationManager.AppSettings["SupportLogging"], out on) && on;
            }
        }
    }
}
