using System.Diagnostics;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Service.Notifications
{
    /// <summary>
    /// Writes the service's notices to its event log (the source the EventLogInstaller creates).
    /// </summary>
    internal static class EventLogNotificationAgent
    {
        private static readonly string EventLogName = string.Format("{0} Service", ixleVanCommonStrings.ixleVanShortName);

        public static void Notify(string message, EventLogEntryType type)
        {
            Logger.Get().WriteDebug("Event log ({0}): {1}", type, message);
            EventLog.WriteEntry(EventLogName, message, type);
        }
    }
}
