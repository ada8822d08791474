/*
 * Declares a serializable progress record for one replication step. It holds the name, status,
 * state, error text, percent done, byte counts and rates, duration, and start and completion
 * times.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Zalvitec.Core.Replication.Enums;

namespace Zalvitec.Core.Replication.Interfaces
{
    public interface IReplicationProgress : ISerializable
    {
        string Name { get; set; }
        ReplicationStatusTypes Status { get; set; }
        ReplicationStateTypes State { get; set; }
        string Error { get; set; }
        decimal PercentCompleted { get; set; }
        decimal BytesRead { get; set; }
        decimal BytesWritten { get; set; }
        decimal BytesReadPerSecond { get; set; }
        decimal BytesWrittenPerSecond { get; set; }
        decimal SampleRate { get; set; }
        long Duration { get; set; }
        DateTime Started { get; set; }
        DateTime Completed { get; set; }
        /// <summary>
        /// Records nest as a tree. This property has no setter, so child records are added through
        /// AppendChild.
        /// </summary>
        IList<IReplicationProgress> Children { get; }
        void AppendChild(IReplicationProgress child);
    }
}
