using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.Globalization;
using System.IO;
using System.Security.Principal;

namespace Zalvitec.Loggers
{
    /// <summary>
    /// The monitoring events of ixleVan (appliance, datastore, replication and aborted task monitors), read back by the
    /// vAPI's Get-MonitorLog. The entries are kept in one file that every ixleVan program on the machine shares
    /// (EventLog.txt under the common application data folder), a line per entry.
    /// </summary>
    public static class EventLogger
    {
        private const string Source = "ixleVan";
        private static readonly object _lock = new object();

        public static string LogFile
        {
            get
            {
                return Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Zalvitec"), "ixleVan"), "EventLog.txt");
            }
        }

        /// <summary>
        /// Records a monitoring event
        /// </summary>
        public static void Notify(string message, EventLogEntryType type, int id)
        {
            string line = string.Join("\t", new[] { DateTime.Now.ToString("o", CultureInfo.InvariantCulture), id.ToString(CultureInfo.InvariantCulture), type.ToString(), Environment.MachineName, Escape(message) });
            lock (_lock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
                File.AppendAllText(LogFile, line + Environment.NewLine);
            }
        }

        /// <summary>
        /// Gets the recorded events, of one event id and/or from and to a time when given
        /// </summary>
        public static List<EventRecord> GetEntries(int? eventId, DateTime? start, DateTime? end)
        {
            var entries = new List<EventRecord>();
            string[] lines;
            lock (_lock)
            {
                if (!File.Exists(LogFile))
                {
                    return entries;
                }
                lines = File.ReadAllLines(LogFile);
            }
            foreach (string line in lines)
            {
                string[] fields = line.Split('\t');
                if (fields.Length < 5)
                {
                    continue;
                }
                var entry = new Entry(DateTime.Parse(fields[0], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind), int.Parse(fields[1], CultureInfo.InvariantCulture),
                    (EventLogEntryType)Enum.Parse(typeof(EventLogEntryType), fields[2]), fields[3], Unescape(fields[4]), entries.Count + 1);
                if ((eventId == null || entry.Id == eventId) && (start == null || entry.TimeCreated >= start) && (end == null || entry.TimeCreated <= end))
                {
                    entries.Add(entry);
                }
            }
            return entries;
        }

        private static string Escape(string text)
        {
            return (text ?? string.Empty).Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        private static string Unescape(string text)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    char c = text[++i];
                    sb.Append(c == 't' ? '\t' : c == 'r' ? '\r' : c == 'n' ? '\n' : c);
                }
                else
                {
                    sb.Append(text[i]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// One recorded event, as the event log reader gives it
        /// </summary>
        private class Entry : EventRecord
        {
            private readonly DateTime _time;
            private readonly int _id;
            private readonly EventLogEntryType _type;
            private readonly string _machine;
            private readonly string _message;
            private readonly long _recordId;

            public Entry(DateTime time, int id, EventLogEntryType type, string machine, string message, long recordId)
            {
                _time = time;
                _id = id;
                _type = type;
                _machine = machine;
                _message = message;
                _recordId = recordId;
            }

            public override int Id { get { return _id; } }
            public override byte? Version { get { return null; } }
            public override int? Qualifiers { get { return null; } }
            public override byte? Level { get { return (byte)(_type == EventLogEntryType.Error ? 2 : _type == EventLogEntryType.Warning ? 3 : 4); } }
            public override int? Task { get { return null; } }
            public override short? Opcode { get { return null; } }
            public override long? Keywords { get { return null; } }
            public override long? RecordId { get { return _recordId; } }
            public override string ProviderName { get { return Source; } }
            public override Guid? ProviderId { get { return null; } }
            public override string LogName { get { return "Application"; } }
            public override int? ProcessId { get { return null; } }
            public override int? ThreadId { get { return null; } }
            public override string MachineName { get { return _machine; } }
            public override SecurityIdentifier UserId { get { return null; } }
            public override DateTime? TimeCreated { get { return _time; } }
            public override Guid? ActivityId { get { return null; } }
            public override Guid? RelatedActivityId { get { return null; } }
            public override EventBookmark Bookmark { get { return null; } }
            public override string LevelDisplayName { get { return _type.ToString(); } }
            public override string OpcodeDisplayName { get { return null; } }
            public override string TaskDisplayName { get { return null; } }
            public override IEnumerable<string> KeywordsDisplayNames { get { return new string[0]; } }
            public override IList<EventProperty> Properties { get { return new EventProperty[0]; } }

            public override string FormatDescription()
            {
                return _message;
            }

            public override string FormatDescription(IEnumerable<object> values)
            {
                return _message;
            }

            public override string ToXml()
            {
                return new System.Xml.Linq.XElement("Event", new System.Xml.Linq.XElement("EventID", _id), new System.Xml.Linq.XElement("Message", _message)).ToString();
            }
        }
    }
}
