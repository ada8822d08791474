/*
 * Read-only snapshot of a Windows event log record for serialization; it can be built only inside
 * this assembly, from an EventRecord, and all properties have private setters.
 */
using System.Diagnostics.Eventing.Reader;

namespace ixleVan.API.Types.Common
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class MonitoringLogEntry
    {
        internal MonitoringLogEntry(EventRecord record)
        {
            Source = record.ProviderName;
            MachineName = record.MachineName;
            // TimeCreated is nullable on EventRecord; a record without a time gets
            // DateTime.MinValue, so such entries sort earliest by time.
            TimeCreated = (record.TimeCreated.HasValue) ? record.TimeCreated.Value : DateTime.MinValue; 
            EventId = record.Id;
            Message = record.FormatDescription();
        }

        [DataMember]
        public string Source { get; private set; }

        [DataMember]
        public string MachineName { get; private set; }

        [DataMember]
        public DateTime TimeCreated { get; private set; }

        [DataMember]
        public long EventId { get; private set; }

        [DataMember]
        public string Message { get; private set; }
    }
}
