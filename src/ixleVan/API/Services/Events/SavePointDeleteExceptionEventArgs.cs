/*
 * Extends the save point exception payload with delete progress: the current SavePointDeleteStatus
 * plus Total, Processed and Errored counters. The base class lists this type as a known type.
 */
using ixleVan.API.Services.Common.Enumerations;
using System.Runtime.Serialization;

namespace ixleVan.API.Services.Events
{
    [DataContract]
    public class SavePointDeleteExceptionEventArgs : SavePointExceptionEventArgs
    {
        [DataMember]
        public SavePointDeleteStatus CurrentStatus { get; set; }

        [DataMember]
        public int Total { get; set; }

        [DataMember]
        public int Processed { get; set; }

        [DataMember]
        public int Errored { get; set; }
    }
}
