/*
 * Defines the enumerations for backup, restore and replication options: three bit-flag sets, the
 * space-saving and replication technology choices, device mapping kinds and restore template
 * subtypes. Many members carry a ReadableDescription with a friendly-name key and a description
 * key, and the flag enums add alias members that share a value with a primary name.
 */
using System;
using System.Xml.Serialization;
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    /// <summary>
    /// With [Flags], values combine by bitwise OR: UseCompression | UpdateNotes is 4 | 8 = 12, and
    /// HasFlag or a mask test checks a single bit. Because aliases share values, Enum.GetValues
    /// returns repeated values and Enum.ToString may print either name for a shared bit.
    /// </summary>
    [Flags]
    [Serializable]
    public enum BackupFlagTypes
    {
        /// <summary>
        /// NoFlags is zero, so it is the value when no option is set; HasFlag(NoFlags) is true for
        /// any value.
        /// </summary>
        [ReadableDescription("BackupFlagTypeNoFlagsFriendlyName", "BackupFlagTypeNoFlagsDescription")]
        NoFlags = 0,

        [ReadableDescription("BackupFlagTypeBackupPoweredOnOnlyFriendlyName", "BackupFlagTypeBackupPoweredOnOnlyDescription")]
        BackupPoweredOnOnly = 1,

        [ReadableDescription("BackupFlagTypeCheckDestinationFreeSpaceFriendlyName", "BackupFlagTypeCheckDestinationFreeSpaceDescription")]
        CheckDestinationFreeSpace = 2,

        [ReadableDescription("BackupFlagTypeUseCompressionFriendlyName", "BackupFlagTypeUseCompressionDescription")]
        UseCompression = 4,

        [ReadableDescription("BackupFlagTypeUpdateNotesFriendlyName", "BackupFlagTypeUpdateNotesDescription")]
        UpdateNotes = 8,

        [ReadableDescription("BackupFlagTypeEnableGuestQuiescingFriendlyName", "BackupFlagTypEnableGuestQuiescingDescription")]
        EnableGuestQuiescing = 16,

        [ReadableDescription("BackupFlagTypeEnableABMFriendlyName", "BackupFlagTypeEnableABMDescription")]
        EnableABM = 32,

        /// <summary>
        /// Values jump from 32 to 256, leaving 64 and 128 unnamed in this enum.
        /// </summary>
        [ReadableDescription("BackupFlagTypeUseCatalogingFriendlyName", "BackupFlagTypeUseCatalogingDescription")]
        UseCataloging = 256,

        [ReadableDescription("BackupFlagTypeEnableVSSApplicationLevelQuiescingFriendlyName", "BackupFlagTypeEnableVSSApplicationLevelQuiescingDescription")]
        EnableVSSApplicationLevelQuiescing = 512,

        [ReadableDescription("BackupFlagTypeEnableVSSLogTruncationFriendlyName", "BackupFlagTypeEnableVSSLogTruncationDescription")]
        EnableVSSLogTruncation = 1024,

        /// <summary>
        /// AllFlags is 1 | 2 | 4 | 8 | 16 | 32 | 256 = 319. It leaves out 512, 1024, 2048, 4096 and
        /// 8192, so (flags &amp; AllFlags) == AllFlags says nothing about those bits.
        /// </summary>
        [ReadableDescription("BackupFlagTypeAllFlagsFriendlyName", "BackupFlagTypeAllFlagsDescription")]
        AllFlags = BackupPoweredOnOnly | CheckDestinationFreeSpace | UseCompression | UpdateNotes | EnableGuestQuiescing | UseCataloging | EnableABM,
        // names that other versions of the callers use for the same values
        [ReadableDescription("BackupFlagTypeBackupPoweredOnOnlyFriendlyName", "BackupFlagTypeBackupPoweredOnOnlyDescription")]
        VmMustBePoweredOn = BackupPoweredOnOnly,
        [ReadableDescription("BackupFlagTypeCheckDestinationFreeSpaceFriendlyName", "BackupFlagTypeCheckDestinationFreeSpaceDescription")]
        CheckFreeSpaceOnDestination = CheckDestinationFreeSpace,
        [ReadableDescription("BackupFlagTypeUseCompressionFriendlyName", "BackupFlagTypeUseCompressionDescription")]
        Compression = UseCompression,
        /// <summary>
        /// Compression and USE_COMPRESSION are both 4, so Enum.Parse on either name yields the same
        /// value as UseCompression.
        /// </summary>
        [ReadableDescription("BackupFlagTypeUseCompressionFriendlyName", "BackupFlagTypeUseCompressionDescription")]
        USE_COMPRESSION = UseCompression,
        [ReadableDescription("BackupFlagTypeUpdateNotesFriendlyName", "BackupFlagTypeUpdateNotesDescription")]
        UpdateVMXAfterBackup = UpdateNotes,
        [ReadableDescription("BackupFlagTypeEnableGuestQuiescingFriendlyName", "BackupFlagTypEnableGuestQuiescingDescription")]
        EnableGuestQuiesce = EnableGuestQuiescing,
        [ReadableDescription("BackupFlagTypeEnableGuestQuiescingFriendlyName", "BackupFlagTypEnableGuestQuiescingDescription")]
        EnableQuiescing = EnableGuestQuiescing,
        [ReadableDescription("BackupFlagTypeEnableABMFriendlyName", "BackupFlagTypeEnableABMDescription")]
        EnableActiveBlockTracking = EnableABM,
        [ReadableDescription("BackupFlagTypeUseCatalogingFriendlyName", "BackupFlagTypeUseCatalogingDescription")]
        Catalog = UseCataloging,
        [ReadableDescription("BackupFlagTypeEnableVSSApplicationLevelQuiescingFriendlyName", "BackupFlagTypeEnableVSSApplicationLevelQuiescingDescription")]
        VSSAppQuiescing = EnableVSSApplicationLevelQuiescing,
        [ReadableDescription("BackupFlagTypeEnableVSSLogTruncationFriendlyName", "BackupFlagTypeEnableVSSLogTruncationDescription")]
        VSSLogTruncation = EnableVSSLogTruncation,
        /// <summary>
        /// Verify, UseChangedBlockTracking and ActivateSavePoint take 2048, 4096 and 8192, the next
        /// free bits after 1024.
        /// </summary>
        Verify = 2048,
        /// <summary>
        /// UseQuiescence is the fourth name for 16, after EnableGuestQuiescing, EnableGuestQuiesce
        /// and EnableQuiescing.
        /// </summary>
        [ReadableDescription("BackupFlagTypeEnableGuestQuiescingFriendlyName", "BackupFlagTypEnableGuestQuiescingDescription")]
        UseQuiescence = EnableGuestQuiescing,
        UseChangedBlockTracking = 4096,
        ActivateSavePoint = 8192
    }

    /// <summary>
    /// Restore options use the same bit scheme: ForceOverwrite is 1 and ForcePowerOn is 2, with
    /// Overwrite and TurnOnAfterRestore as aliases.
    /// </summary>
    [Flags]
    [Serializable]
    public enum RestoreFlagTypes
    {
        [ReadableDescription("RestoreFlagTypesNoFlagsFriendlyName", "RestoreFlagTypesNoFlagsDescription")]
        NoFlags = 0,

        /// <summary>
        /// AllFlags is 31, binary 11111, so it also sets 4, 8 and 16, which no member names.
        /// ForceOverwrite | ForcePowerOn is 3 and does not equal AllFlags.
        /// </summary>
        [ReadableDescription("RestoreFlagTypesAllFlagsFriendlyName", "RestoreFlagTypesAllFlagsDescription")]
        AllFlags = 31,

        [ReadableDescription("RestoreFlagTypesForceOverwriteFriendlyName", "RestoreFlagTypesForceOverwriteDescription")]
        ForceOverwrite = 1,

        [ReadableDescription("RestoreFlagTypesForcePowerOnFriendlyName", "RestoreFlagTypesForcePowerOnDescription")]
        ForcePowerOn = 2,
        // names that other versions of the callers use for the same values
        [ReadableDescription("RestoreFlagTypesForceOverwriteFriendlyName", "RestoreFlagTypesForceOverwriteDescription")]
        Overwrite = ForceOverwrite,
        [ReadableDescription("RestoreFlagTypesForcePowerOnFriendlyName", "RestoreFlagTypesForcePowerOnDescription")]
        TurnOnAfterRestore = ForcePowerOn
    }

    /// <summary>
    /// Every member except AllFlags is cast from the matching BackupFlagTypes value, so the bits
    /// line up and a value can be cast between the two enums. Bits with no replication member, such
    /// as UseCataloging 256, come through unnamed.
    /// </summary>
    [Flags]
    [Serializable]
    public enum ReplicationFlagTypes
    {
        [ReadableDescription("ReplicationFlagTypeNoFlagsFriendlyName", "ReplicationFlagTypeNoFlagsDescription")]
        NoFlags = (int)BackupFlagTypes.NoFlags,

        [ReadableDescription("ReplicationFlagTypeReplicatePoweredOnOnlyFriendlyName", "ReplicationFlagTypeReplicatePoweredOnOnlyDescription")]
        ReplicatePoweredOnOnly = (int)BackupFlagTypes.BackupPoweredOnOnly,

        [ReadableDescription("ReplicationFlagTypeCheckDestinationFreeSpaceFriendlyName", "ReplicationFlagTypeCheckDestinationFreeSpaceDescription")]
        CheckDestinationFreeSpace = (int)BackupFlagTypes.CheckDestinationFreeSpace,

        [ReadableDescription("ReplicationFlagTypeUseCompressionFriendlyName", "ReplicationFlagTypeUseCompressionDescription")]
        UseCompression = (int)BackupFlagTypes.UseCompression,

        [ReadableDescription("ReplicationFlagTypeUpdateNotesFriendlyName", "ReplicationFlagTypeUpdateNotesDescription")]
        UpdateNotes = (int)BackupFlagTypes.UpdateNotes,

        [ReadableDescription("ReplicationFlagTypeEnableGuestQuiescingFriendlyName", "ReplicationFlagTypeEnableGuestQuiescingDescription")]
        EnableGuestQuiescing = (int)BackupFlagTypes.EnableGuestQuiescing,

        [ReadableDescription("ReplicationFlagTypeEnableABMFriendlyName", "ReplicationFlagTypeEnableABMDescription")]
        EnableABM = (int)BackupFlagTypes.EnableABM,

        /// <summary>
        /// AllFlags is 1 | 2 | 4 | 8 | 16 | 32 = 63, which is BackupFlagTypes.AllFlags without the
        /// 256 bit.
        /// </summary>
        [ReadableDescription("ReplicationFlagTypeAllFlagsFriendlyName", "ReplicationFlagTypeAllFlagsDescription")]
        AllFlags = ReplicatePoweredOnOnly | CheckDestinationFreeSpace | UseCompression | UpdateNotes | EnableGuestQuiescing | EnableABM
    }

    /// <summary>
    /// This is not a flags enum, so a setting holds one of these values. None, Incremental and
    /// Differential get 0, 1 and 2 implicitly, and XmlEnum fixes their XML names.
    /// </summary>
    [Serializable]
    public enum SpaceSavingTechnologyTypes
    {
        [XmlEnum("None"), ReadableDescription("SpaceSavingTechnologyTypeNoneFriendlyName", "SpaceSavingTechnologyTypeNoneDescription")]
        None,

        [XmlEnum("Incremental"), ReadableDescription("SpaceSavingTechnologyTypeIncrementalFriendlyName", "SpaceSavingTechnologyTypeIncrementalDescription")]
        Incremental,

        [XmlEnum("Differential"), ReadableDescription("SpaceSavingTechnologyTypeDifferentialFriendlyName", "SpaceSavingTechnologyTypeDifferentialDescription")]
        Differential,
        /// <summary>
        /// The members from here on have explicit values 3 to 9 and no XmlEnum, so XmlSerializer
        /// writes their member names; renaming one changes the stored text.
        /// </summary>
        Compression = 3,
        CompressionAndDeduplication = 4,
        Exports = 5,
        File = 6,
        XRollback = 7,
        ixleVanFlex = 8,
        Rolled = 9
    }

    /// <summary>
    /// SnapshotRotation, Differential and HybridReplication are 0, 1 and 2. The last has no
    /// XmlEnum, so its XML form is its member name.
    /// </summary>
    [Serializable]
    public enum ReplicationTechnologyTypes
    {
        [XmlEnum("SnapshotRotation"), ReadableDescription("ReplicationTechnologyTypeSnapshotRotationFriendlyName", "ReplicationTechnologyTypeSnapshotRotationDescription")]
        SnapshotRotation,

        [XmlEnum("Differential"), ReadableDescription("ReplicationTechnologyTypeDifferentialFriendlyName", "ReplicationTechnologyTypeDifferentialDescription")]
        Differential,

        [ReadableDescription("ReplicationTechnologyTypeHybridReplicationFriendlyName", "ReplicationTechnologyTypeHybridReplicationDescription")]
        HybridReplication
    }

    [Serializable]
    public enum VmDeviceMappingTypes
    {
        [ReadableDescription("VmDeviceMappingTypeScsiDiskFriendlyName", "VmDeviceMappingTypeScsiDiskDescription")]
        ScsiDisk,

        [ReadableDescription("VmDeviceMappingTypeNetworkAdapterFriendlyName", "VmDeviceMappingTypeNetworkAdapterDescription")]
        NetworkAdapter
    }

    /// <summary>
    /// Implicit numbering gives NativeRestore through Both the values 0 to 5.
    /// </summary>
    [Serializable]
    public enum RestoreTemplateSubTypes
    {
        NativeRestore,
        ManifestRestore,
        LegacyRestore,
        Physical,
        Virtual,
        Both,
        /// <summary>
        /// QuickRestore is 0 and AdvancedRestore is 1, so they compare equal to NativeRestore and
        /// ManifestRestore. WorkstationRestore is set to 6 explicitly, the next value after Both.
        /// </summary>
        QuickRestore = NativeRestore,
        AdvancedRestore = ManifestRestore,
        WorkstationRestore = 6
    }
}
