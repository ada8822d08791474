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
		[ReadableDescription("JobTaskTransportTypeNbdONLYFriendlyName", "JobTaskTransportTypeNbdOnlyDescription")] NetworkNbdOnlyVDDK
	}
}
