/*
 * PoweredOn through Unknown take implicit values 0–3, and every alias repeats its target's
 * description-key pair, so the attribute read from any name's field matches the canonical member.
 */
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
	[System.Serializable]
	public enum PowerStateTypes
	{
		[ReadableDescription("PowerStateTypesPoweredOnFriendlyName", "PowerStateTypesPoweredOnDescription")] PoweredOn,
		[ReadableDescription("PowerStateTypesPoweredOffFriendlyName", "PowerStateTypesPoweredOffDescription")] PoweredOff,
		[ReadableDescription("PowerStateTypesSuspendedFriendlyName", "PowerStateTypesSuspendedDescription")] Suspended,
		[ReadableDescription("PowerStateTypesUnknownFriendlyName", "PowerStateTypesUnknownDescription")] Unknown,
		// names that other versions of the callers use for the same values
		[ReadableDescription("PowerStateTypesPoweredOnFriendlyName", "PowerStateTypesPoweredOnDescription")] On = PoweredOn,
		[ReadableDescription("PowerStateTypesPoweredOffFriendlyName", "PowerStateTypesPoweredOffDescription")] Off = PoweredOff,
		[ReadableDescription("PowerStateTypesSuspendedFriendlyName", "PowerStateTypesSuspendedDescription")] Paused = Suspended,
		/// <summary>
		/// poweredOn, OFF and poweredoff differ from PoweredOn, Off and PoweredOff only in case;
		/// each is a distinct identifier with the same value, so code should not rely on which
		/// spelling Enum.ToString returns for 0 or 1.
		/// </summary>
		[ReadableDescription("PowerStateTypesPoweredOnFriendlyName", "PowerStateTypesPoweredOnDescription")] poweredOn = PoweredOn,
		[ReadableDescription("PowerStateTypesPoweredOffFriendlyName", "PowerStateTypesPoweredOffDescription")] OFF = PoweredOff,
		[ReadableDescription("PowerStateTypesPoweredOffFriendlyName", "PowerStateTypesPoweredOffDescription")] poweredoff = PoweredOff
	}
}
