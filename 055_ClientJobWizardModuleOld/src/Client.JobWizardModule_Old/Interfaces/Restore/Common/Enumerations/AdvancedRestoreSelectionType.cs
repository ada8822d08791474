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
        RestoreFromPhysicalManifest
    }
}
