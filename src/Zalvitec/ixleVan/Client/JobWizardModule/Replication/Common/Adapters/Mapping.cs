/*
 * Abstract base for the serializable disk and network mappings. Derived classes supply cloning,
 * comparison and GetObjectData, and they chain their serialization constructor to the empty one
 * here, which reads nothing.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters
{
    [Serializable]
    public abstract class Mapping : ICloneable, IComparable, ISerializable
    {
        protected Mapping()
        {
        }

        protected Mapping(SerializationInfo info, StreamingContext context)
        {
        }

        public abstract object Clone();

        public abstract int CompareTo(object obj);

        public abstract void GetObjectData(SerializationInfo info, StreamingContext context);
    }
}
