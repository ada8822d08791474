using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
	[System.Serializable]
	public enum PowerStateTypes
	{
		[ReadableDescription("PowerStateTypesPoweredOnFriendlyName", "PowerStateTypesPoweredOnDescription")] PoweredOn,
		[ReadableDescription("PowerStateTypesPoweredOffFriendlyName", "PowerStateTypesPoweredOffDescription")] PoweredOff,
		[ReadableDescription("PowerStateTypesSuspendedFriendlyName", "PowerStateTypesSuspendedDescription")] Suspended,
		[ReadableDescription("PowerStateTypesUnknownFriendlyName", "PowerStateTypesUnknownDescription")] Unknown
	}
}
