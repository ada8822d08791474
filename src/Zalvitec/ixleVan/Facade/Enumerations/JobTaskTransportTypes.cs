/*
 * Transport choices for a job task, each described member tagged with a pair of
 * ReadableDescription keys; the first seven members take implicit values 0–6, alias names map onto
 * those same values and repeat their target's key pair, and Direct, Directly and DISKMOUNT follow
 * with explicit numbers.
 */
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
	[System.Serializable]
	public enum JobTaskTransportTypes
	{
		[ReadableDescription("JobTaskTransportTypeCOSFriendlyName", "JobTaskTransportTypeCOSDescription")] COS,
		[ReadableDescription("JobTaskTransportTypeFiberToNetworkVDDKFriendlyName", "JobTaskTransportTypeFiberToNetworkVDDKDescription")] FiberToNetworkVDDK,
		[ReadableDescription("JobTaskTransportTypeFiberVDDKFriendlyName", "JobTaskTransportTypeFiberVDDKDescription")] SanVDDK,
		[ReadableDescription("JobTaskTransportTypeNetworkVDDKFriendlyName", "JobTaskTransportTypeNetworkVDDKDescription")] NetworkVDDK,
		[ReadableDescription("JobTaskTransportTypeHotAddFriendlyName", "JobTaskTransportTypeHotAddDescription")] HotAdd,
		[ReadableDescription("JobTaskTransportTypeSslONLYFriendlyName", "JobTaskTransportTypeSslONLYDescription")] NetworkSslOnlyVDDK,
		[ReadableDescription("JobTaskTransportTypeNbdONLYFriendlyName", "JobTaskTransportTypeNbdOnlyDescription")] NetworkNbdOnlyVDDK,
		// names that other versions of the callers use for the same values
		[ReadableDescription("JobTaskTransportTypeFiberVDDKFriendlyName", "JobTaskTransportTypeFiberVDDKDescription")] San = SanVDDK,
		[ReadableDescription("JobTaskTransportTypeNetworkVDDKFriendlyName", "JobTaskTransportTypeNetworkVDDKDescription")] Lan = NetworkVDDK,
		[ReadableDescription("JobTaskTransportTypeNbdONLYFriendlyName", "JobTaskTransportTypeNbdOnlyDescription")] Nbd = NetworkNbdOnlyVDDK,
		/// <summary>
		/// Nbdssl and NbdSsl differ only in case and both equal NetworkSslOnlyVDDK (5); identifiers
		/// are case-sensitive so both compile, and a case-insensitive Enum.Parse of either spelling
		/// yields the same value.
		/// </summary>
		[ReadableDescription("JobTaskTransportTypeSslONLYFriendlyName", "JobTaskTransportTypeSslONLYDescription")] Nbdssl = NetworkSslOnlyVDDK,
		[ReadableDescription("JobTaskTransportTypeSslONLYFriendlyName", "JobTaskTransportTypeSslONLYDescription")] NbdSsl = NetworkSslOnlyVDDK,
		[ReadableDescription("JobTaskTransportTypeFiberToNetworkVDDKFriendlyName", "JobTaskTransportTypeFiberToNetworkVDDKDescription")] VddkHeader = FiberToNetworkVDDK,
		[ReadableDescription("JobTaskTransportTypeCOSFriendlyName", "JobTaskTransportTypeCOSDescription")] VmtarSsl = COS,
		[ReadableDescription("JobTaskTransportTypeCOSFriendlyName", "JobTaskTransportTypeCOSDescription")] CosAgent = COS,
		/// <summary>
		/// Direct is fixed at 7, one past NetworkNbdOnlyVDDK (6), and DISKMOUNT at 9, so no member
		/// has the value 8; a switch cannot list Direct and Directly as separate cases because they
		/// are the same constant.
		/// </summary>
		Direct = 7,
		Directly = Direct,
		DISKMOUNT = 9
	}
}
