/*
 * Holds the progress of one replication operation: state, status, error text, byte counters, rates
 * and timing. It also holds a list of child progress entries, so instances form a tree.
 * ISerializable is implemented by hand: GetObjectData writes each property under a fixed key and
 * the protected constructor reads the same keys back, so the two must be changed together. New
 * instances start Queued with Unknown status, and children can be added only through AppendChild.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Zalvitec.Core.Replication.Enums;
using Zalvitec.Core.Replication.Interfaces;

namespace Zalvitec.Core.Replication
{
    /// <summary>
    /// Reports the progress of the overall replication operation.
    /// </summary>
    [Serializable]
    internal class ReplicationProgress : IReplicationProgress, ISerializable
    {
        /// <summary>
        /// The readonly modifier still allows the deserialization constructor to replace this list
        /// by assignment; elsewhere only AppendChild changes its contents.
        /// </summary>
        private readonly List<IReplicationProgress> _children = new List<IReplicationProgress>();

        public ReplicationProgress()
        {
            Status = ReplicationStatusTypes.Unknown;
            State = ReplicationStateTypes.Queued;
        }

        /// <summary>
        /// The formatter calls this constructor on deserialization; SerializationInfo throws
        /// SerializationException if a key written by GetObjectData is renamed or missing here.
        /// </summary>
        protected ReplicationProgress(SerializationInfo info, StreamingContext context)
        {
            Name = info.GetString("Name");
            State = (ReplicationStateTypes)info.GetValue("State", typeof(ReplicationStateTypes));
            Status = (ReplicationStatusTypes)info.GetValue("Status", typeof(ReplicationStatusTypes));
            Error = info.GetString("Error");
            PercentCompleted = info.GetDecimal("PercentCompleted");
            BytesRead = info.GetDecimal("BytesRead");
            BytesWritten = info.GetDecimal("BytesWritten");
            BytesReadPerSecond = info.GetDecimal("BytesReadPerSecond");
            BytesWrittenPerSecond = info.GetDecimal("BytesWrittenPerSecond");
            SampleRate = info.GetDecimal("SampleRate");
            Duration = info.GetInt64("Duration");
            Started = info.GetDateTime("Started");
            Completed = info.GetDateTime("Completed");
            // Children come back as the whole list written under "Children", so every child object
            // must itself be serializable.
            _children = (List<IReplicationProgress>)info.GetValue("Children", typeof(List<IReplicationProgress>));
        }

        #region IReplicationProgress Members

        public string Name
        {
            get;
            set;
        }

        public ReplicationStatusTypes Status { get; set; }
        public ReplicationStateTypes State
        {
            get;
            set;
        }

        public string Error
        {
            get;
            set;
        }

        public decimal PercentCompleted
        {
            get;
            set;
        }

        public decimal BytesRead
        {
            get;
            set;
        }

        public decimal BytesWritten
        {
            get;
            set;
        }

        public decimal BytesReadPerSecond
        {
            get;
            set;
        }

        public decimal BytesWrittenPerSecond
        {
            get;
            set;
        }

        public decimal SampleRate
        {
            get;
            set;
        }

        public long Duration
        {
            get;
            set;
        }

        public DateTime Started
        {
            get;
            set;
        }

        public DateTime Completed
        {
            get;
            set;
        }

        /// <summary>
        /// AsReadOnly wraps the live list: callers see later AppendChild additions, but Add or
        /// Remove through this IList throws NotSupportedException.
        /// </summary>
        public IList<IReplicationProgress> Children
        {
            get
            {
                return _children.AsReadOnly();
            }
        }
        #endregion

        /// <summary>
        /// Contains uses Equals, which is reference equality unless the child type overrides it, so
        /// passing the same instance twice leaves a single entry.
        /// </summary>
        public void AppendChild(IReplicationProgress child)
        {
            if (!_children.Contains(child))
            {
                _children.Add(child);
            }
        }

        /// <summary>
        /// Status is written before State, while the constructor reads State first; this is
        /// harmless because SerializationInfo looks values up by key, not by position.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Name", Name);
            info.AddValue("Status", Status);
            info.AddValue("State", State);
            info.AddValue("Error", Error);
            info.AddValue("PercentCompleted", PercentCompleted);
            info.AddValue("BytesRead", BytesRead);
            info.AddValue("BytesWritten", BytesWritten);
            info.AddValue("BytesReadPerSecond", BytesReadPerSecond);
            info.AddValue("BytesWrittenPerSecond", BytesWrittenPerSecond);
            info.AddValue("SampleRate", SampleRate);
            info.AddValue("Duration", Duration);
            info.AddValue("Started", Started);
            info.AddValue("Completed", Completed);
            info.AddValue("Children", _children);
        }
    }
}
