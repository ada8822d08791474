/*
 * Defines the bit flags that switch optional replication behaviours on a configuration, where the
 * six option members are distinct powers of two so any mix of them fits in one value. Every member
 * carries a pair of localized keys for a friendly name and a description through
 * ReadableDescription.
 */
using System;

using Zalvitec.ixleVan.Localization;

namespace Zalvitec.Core.Replication.Enums
{
    [Serializable]
    [Flags]
    public enum FlagTypes
    {
        /// <summary>
        /// Zero means no option bit is set, and Enum.HasFlag(NoFlags) returns true for any value.
        /// </summary>
        [ReadableDescription("ReplicationFlagTypeNoFlagsFriendlyName", "ReplicationFlagTypeNoFlagsDescription")] 
        NoFlags = 0,
        [ReadableDescription("ReplicationFlagTypeReplicatePoweredOnOnlyFriendlyName", "ReplicationFlagTypeReplicatePoweredOnOnlyDescription")] 
        ReplicatePoweredOnOnly = 1,
        [ReadableDescription("ReplicationFlagTypeCheckDestinationFreeSpaceFriendlyName", "ReplicationFlagTypeCheckDestinationFreeSpaceDescription")]
        CheckDestinationFreeSpace = 2,
        [ReadableDescription("ReplicationFlagTypeUseCompressionFriendlyName", "ReplicationFlagTypeUseCompressionDescription")]
        UseCompression = 4,
        [ReadableDescription("ReplicationFlagTypeUpdateNotesFriendlyName", "ReplicationFlagTypeUpdateNotesDescription")]
        UpdateNotes = 8,
        [ReadableDescription("ReplicationFlagTypeEnableGuestQuiescingFriendlyName", "ReplicationFlagTypeEnableGuestQuiescingDescription")]
        EnableGuestQuiescing = 16,
        [ReadableDescription("ReplicationFlagTypeEnableABMFriendlyName", "ReplicationFlagTypeEnableABMDescription")]
        EnableABM = 32,
        /// <summary>
        /// 63 is 1+2+4+8+16+32, so AllFlags sets every option bit, and a flag added later would lie
        /// outside it unless this value grows.
        /// </summary>
        [ReadableDescription("ReplicationFlagTypeAllFlagsFriendlyName", "ReplicationFlagTypeAllFlagsDescription")]
        AllFlags = 63,
    }
}
