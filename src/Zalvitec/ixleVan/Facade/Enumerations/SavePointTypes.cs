/*
 * Save-point kinds: members without initializers run 0 to ImagePoint at 7, explicit values
 * continue from ESX3 at 8, and BackupPoint and LegacyRecovery alias ManifestSavePoint (1) and
 * LegacySavePoint (2).
 */
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
	public enum SavePointTypes
	{
		/// <summary>
		/// This is Imported from Native Backup Data
		/// </summary>
		[ReadableDescriptionAttribute("SavePointTypeNativeSavePointFriendlyName", "SavePointTypeNativeSavePointDescription")]
		NativeSavePoint,
		[ReadableDescriptionAttribute("SavePointTypeManifestSavePointFriendlyName", "SavePointTypeManifestSavePointDescription")]
		ManifestSavePoint,
		[ReadableDescriptionAttribute("SavePointTypeLegacySavePointFriendlyName", "SavePointTypeLegacySavePointDescription")]
		LegacySavePoint,
		/// <summary>
		/// Snapshot through ImagePoint (3–7) and the explicit members carry no ReadableDescription,
		/// unlike the first three.
		/// </summary>
		Snapshot,
		Combo,
		ArchivedManifest,
		RapidAccess,
		ImagePoint,
		ESX3 = 8,
		Imported = 9,
		IncrementalReplication = 10,
		VMware = 11,
		[ReadableDescriptionAttribute("SavePointTypeManifestSavePointFriendlyName", "SavePointTypeManifestSavePointDescription")]
		BackupPoint = ManifestSavePoint,
		[ReadableDescriptionAttribute("SavePointTypeLegacySavePointFriendlyName", "SavePointTypeLegacySavePointDescription")]
		LegacyRecovery = LegacySavePoint
	}
}
