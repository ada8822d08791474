/*
 * Three presets, values 0–2; each passes one key as both ReadableDescription arguments.
 */
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
	public enum RecommendedTypes
	{
		[ReadableDescription("VADMinRecommendedFriendlyName", "VADMinRecommendedFriendlyName")]
		MinimumRecommended,
		[ReadableDescription("VADQuestRecommendedFriendlyName", "VADQuestRecommendedFriendlyName")]
		QuestRecommended,
		[ReadableDescription("VADCustomFriendlyName", "VADCustomFriendlyName")]
		CustomSetting
	}
}
