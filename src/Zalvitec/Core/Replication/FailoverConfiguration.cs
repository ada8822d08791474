/*
 * Holds one failover setting, whether to synchronize before failing over, and uses ISerializable
 * so that flag is written and read back under one fixed key.
 */
using System;
using System.Runtime.Serialization;
using Zalvitec.Core.Replication.Interfaces;
using Zalvitec.Logging;

namespace Zalvitec.Core.Replication
{
    [Serializable()]
    public class FailoverConfiguration : IFailoverConfiguration, ISerializable
    {
        public FailoverConfiguration()
        {
        }

        /// <summary>
        /// Deserialization constructor: the key read here must match the one written in
        /// GetObjectData, because GetBoolean throws when no entry has that name.
        /// </summary>
        protected FailoverConfiguration(SerializationInfo info, StreamingContext context)
        {
            SynchronizeBeforeFailover = info.GetBoolean("SynchronizeBeforeFailover");
        }

        #region IFailoverConfiguration Members

        /// <summary>
        /// <see cref="IFailoverConfiguration.SynchronizeBeforeFailover"/>
        /// </summary>
        public bool SynchronizeBeforeFailover { get; set; }

        #endregion 

        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("SynchronizeBeforeFailover", SynchronizeBeforeFailover);
        }

        #endregion
    }   
}
