/*
 * Bit flags that record why a full backup is forced. Several reasons can be set at once, and None
 * means no reason. The seven base cases each own one bit and carry display-text keys. The
 * ForceFull* names reuse those bits under other names, and the last two add bits 128 and 256
 * without descriptions.
 */
using System;
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
    [Flags]
    public enum ForceBackupCases
    {
        /// <summary>
        /// None must stay 0: HasFlag(None) is true for every value, and a zero value means no
        /// reason is set.
        /// </summary>
        [ReadableDescription("ForceBackupCaseNoneFriendlyName", "ForceBackupCaseNoneDescription")]
        None = 0,

        [ReadableDescription("ForceBackupCaseSpaceSavingTechnologyFriendlyName", "ForceBackupCaseSpaceSavingTechnologyDescription")]
        SpaceSavingTechnology = 1,
        
        [ReadableDescription("ForceBackupCaseCompressionFriendlyName", "ForceBackupCaseCompressionDescription")]
        Compression = 2,
        
        [ReadableDescription("ForceBackupCaseIncludedDisksFriendlyName", "ForceBackupCaseIncludedDisksDescription")]
        IncludedDisks = 4,
        
        [ReadableDescription("ForceBackupCaseNoPriorSavePointFriendlyName", "ForceBackupCaseNoPriorSavePointDescription")]
        NoPriorSavePoint = 8,
        
        [ReadableDescription("ForceBackupCaseInvalidTemplateFriendlyName", "ForceBackupCaseInvalidTemplateDescription")]
        InvalidTemplate = 16,
        
        [ReadableDescription("ForceBackupCaseRepositoryModifiedFriendlyName", "ForceBackupCaseRepositoryModifiedDescription")]
        RepositoryModified = 32,

        [ReadableDescription("ForceBackupCaseEnableQuiescingFriendlyName", "ForceBackupCaseEnableQuiescingDescription")]
        EnableQuiescing = 64,
        /// <summary>
        /// The alias names reuse the bits of the base cases. For example, Compression |
        /// IncludedDisks is 6, and ForceFullForCompressionChanged | ForceFullForDisksChanged is the
        /// same 6.
        /// </summary>
        [ReadableDescription("ForceBackupCaseNoPriorSavePointFriendlyName", "ForceBackupCaseNoPriorSavePointDescription")]
        ForceFullYesNoPriorBackup = NoPriorSavePoint,
        [ReadableDescription("ForceBackupCaseSpaceSavingTechnologyFriendlyName", "ForceBackupCaseSpaceSavingTechnologyDescription")]
        ForceFullForSpaceSavingChanged = SpaceSavingTechnology,
        [ReadableDescription("ForceBackupCaseCompressionFriendlyName", "ForceBackupCaseCompressionDescription")]
        ForceFullForCompressionChanged = Compression,
        [ReadableDescription("ForceBackupCaseIncludedDisksFriendlyName", "ForceBackupCaseIncludedDisksDescription")]
        ForceFullForDisksChanged = IncludedDisks,
        [ReadableDescription("ForceBackupCaseRepositoryModifiedFriendlyName", "ForceBackupCaseRepositoryModifiedDescription")]
        ForceFullForRepositoryChange = RepositoryModified,
        [ReadableDescription("ForceBackupCaseEnableQuiescingFriendlyName", "ForceBackupCaseEnableQuiescingDescription")]
        ForceFullForChangedToQuiesced = EnableQuiescing,
        /// <summary>
        /// This continues the powers of two after EnableQuiescing (64). A value that reused or
        /// overlapped an existing bit would make &amp; and HasFlag report cases that were never
        /// set.
        /// </summary>
        ForceFullForInvalidSavePoint = 128,
        ForceByCataloging = 256
    }
}
