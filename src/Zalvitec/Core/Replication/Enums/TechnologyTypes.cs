/*
 * Names the replication technologies a configuration can select, and the first two carry explicit
 * XML names and localized description keys.
 */
using System;
using System.Xml.Serialization;

using Zalvitec.ixleVan.Localization;

namespace Zalvitec.Core.Replication.Enums
{
    [Serializable]
    public enum TechnologyTypes
    {
        [XmlEnum("SnapshotRotation")]
        [ReadableDescription("ReplicationTechnologyTypeSnapshotRotationFriendlyName", "ReplicationTechnologyTypeSnapshotRotationDescription")]
        SnapshotRotation = 0,
        [XmlEnum("Differential")]
        [ReadableDescription("ReplicationTechnologyTypeDifferentialFriendlyName", "ReplicationTechnologyTypeDifferentialDescription")]
        Differential = 1,
        /// <summary>
        /// HOTADD has neither an XmlEnum name nor a ReadableDescription, so XML serialization
        /// writes the member name itself.
        /// </summary>
        HOTADD = 2
    }
}
