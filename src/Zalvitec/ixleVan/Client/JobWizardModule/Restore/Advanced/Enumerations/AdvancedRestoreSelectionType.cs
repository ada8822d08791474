using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Advanced.Enumerations
{
    /// <summary>
    /// Enumerates the sources an advanced restore can start from.
    /// </summary>
    public enum AdvancedRestoreSelectionType
    {
        [ReadableDescription("AdvancedRestoreSelectionTypeRestoreFromSavePointFriendlyName", "AdvancedRestoreSelectionTypeRestoreFromSavePointDescription")]
        RestoreFromSavePoint,
        [ReadableDescription("AdvancedVirtualRestoreSelectionTypeRestoreFromManifestFriendlyName", "AdvancedVirtualRestoreSelectionTypeRestoreFromManifestDescription")]
        RestoreFromManifest,
        [ReadableDescription("AdvancedPhysicalRestoreSelectionTypeRestoreFromManifestFriendlyName", "AdvancedPhysicalRestoreSelectionTypeRestoreFromManifestDescription")]
        RestoreFromPhysicalManifest,
        // the names another version of the mode page uses for a restore from save points (files or whole volumes)
        [ReadableDescription("AdvancedRestoreSelectionTypeRestoreFromSavePointFriendlyName", "AdvancedRestoreSelectionTypeRestoreFromSavePointDescription")]
        RestoreFile = RestoreFromSavePoint,
        [ReadableDescription("AdvancedRestoreSelectionTypeRestoreFromSavePointFriendlyName", "AdvancedRestoreSelectionTypeRestoreFromSavePointDescription")]
        RestoreVolume = RestoreFromSavePoint
    }
}
