/*
 * Maps each space-saving technology type to a one-letter code and to a localized display name.
 * None is the full form, so it maps to "F" and the localized "Full" string. Any value outside the
 * three named cases falls to the default branch.
 */
using Zalvitec.ixleVan.Localization.Properties;
namespace Zalvitec.ixleVan.Facade.Jobs {
	public static class SpaceSavingTechnologyTypeExtensions {
		/// <summary>
		/// The default return value is the whole word "UNKNOWN", not a single letter, so callers
		/// cannot assume a one-character result.
		/// </summary>
		public static string Abbreviation(this SpaceSavingTechnologyTypes techType) {
			switch (techType) {
				case SpaceSavingTechnologyTypes.None:
					return "F";
				case SpaceSavingTechnologyTypes.Incremental:
					return "I";
				case SpaceSavingTechnologyTypes.Differential:
					return "D";
				default:
					return "UNKNOWN";
			}
		}
		/// <summary>
		/// The names come from localized resource strings, so the text depends on the current
		/// culture's resources.
		/// </summary>
		public static string Localize(this SpaceSavingTechnologyTypes techType) {
			switch (techType) {
				case SpaceSavingTechnologyTypes.None:
					return ixleVanCommonStrings.Full;
				case SpaceSavingTechnologyTypes.Incremental:
					return ixleVanCommonStrings.Incremental;
				case SpaceSavingTechnologyTypes.Differential:
					return ixleVanCommonStrings.Differential;
				default:
					return ixleVanCommonStrings.Unknown;
			}
		}
	}
}
