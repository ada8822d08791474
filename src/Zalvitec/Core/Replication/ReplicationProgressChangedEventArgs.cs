/*
 * Carries the payload of a replication progress notification: the progress tree, start and finish
 * times, the target VM's uuid, the transport type that succeeded (nullable) and the CBT and CID
 * mappings. Every property has a private setter and is set once in a constructor. That is either
 * the public constructor or the protected one the formatter calls on deserialization.
 * GetObjectData writes the same seven keys that the protected constructor reads back.
 */
using System;
using System.Runtime.Serialization;
using Zalvitec.Core.Replication.Interfaces;

namespace Zalvitec.Core.Replication
{
    [Serializable]
    public class ReplicationProgressChangedEventArgs : EventArgs, ISerializable
    {
        /// <summary>
        /// No argument is checked; nulls are stored as given and later serialized as null.
        /// </summary>
        public ReplicationProgressChangedEventArgs(
            IReplicationProgress progress,
            DateTime startedOn,
            DateTime finishedOn,
            string targetVirtualMachineUuid,
            TransportTypes? transportTypeUsedSuccessfully,
            ICbtMapping cbtMapping,
            ICidsMapping cidMapping)
        {
            Progress = progress;
            StartedOn = startedOn;
            FinishedOn = finishedOn;
            TargetVirtualMachineUuid = targetVirtualMachineUuid;
            CbtMapping = cbtMapping;
            CidMapping = cidMapping;
            TransportTypeUsedSuccessfully = transportTypeUsedSuccessfully;
        }

        /// <summary>
        /// Key names must match GetObjectData; TransportTypeUsedSuccessfully is read as a nullable,
        /// so a null written there comes back as null.
        /// </summary>
        protected ReplicationProgressChangedEventArgs(SerializationInfo info, StreamingContext context)
        {
            Progress = (IReplicationProgress)info.GetValue("Progress", typeof(IReplicationProgress));
            StartedOn = info.GetDateTime("StartedOn");
            FinishedOn = info.GetDateTime("FinishedOn");
            TargetVirtualMachineUuid = info.GetString("TargetVirtualMachineUuid");
            CbtMapping = (ICbtMapping)info.GetValue("CbtMapping", typeof(ICbtMapping));
            CidMapping = (ICidsMapping)info.GetValue("CidMapping", typeof(ICidsMapping));
            TransportTypeUsedSuccessfully = (TransportTypes?)info.GetValue("TransportTypeUsedSuccessfully", typeof(TransportTypes?));
        }
        
        /// <summary>
        /// Progress, CbtMapping and CidMapping are written as their runtime objects, so those
        /// objects must be serializable for this to succeed.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Progress", Progress);
            info.AddValue("StartedOn", StartedOn);
            info.AddValue("FinishedOn", FinishedOn);
            info.AddValue("TargetVirtualMachineUuid", TargetVirtualMachineUuid);
            info.AddValue("CbtMapping", CbtMapping);
            info.AddValue("CidMapping", CidMapping);
            info.AddValue("TransportTypeUsedSuccessfully", TransportTypeUsedSuccessfully);
        }

        public IReplicationProgress Progress { get; private set; }

        public DateTime StartedOn { get; private set; }

        public DateTime FinishedOn { get; private set; }

        public string TargetVirtualMachineUuid { get; private set; }

        public ICbtMapping CbtMapping { get; private set; }

        public ICidsMapping CidMapping { get; private set; }

        public TransportTypes? TransportTypeUsedSuccessfully { get; private set; }
    }
}
