/*
 * Transport methods with implicit values 0–8 in declaration order; SAN, NBD and NBDSSl are aliases
 * listed last and repeat their targets' description keys.
 */
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
	public enum TransportTypes
	{
		[ReadableDescription("TransportTypeVaBasedHotAttFriendlyName", "TransportTypeVaBasedHotAttDescription")]
		VaBasedHotAtt,
		[ReadableDescription("TransportTypeVaBasedNetworkFriendlyName", "TransportTypeVaBasedNetworkDescription")]
		VaBasedNetwork,
		[ReadableDescription("TransportTypeCOSFriendlyName", "TransportTypeCOSDescription")]
		Cos,
		[ReadableDescription("TransportTypeProxyBasedSanFriendlyName", "TransportTypeProxyBasedSanDescription")]
		ProxyBasedSan,
		[ReadableDescription("TransportTypeProxyBasedHotAddFriendlyName", "TransportTypeProxyBasedHotAddDescription")]
		ProxyBasedHotAdd,
		[ReadableDescription("TransportTypeProxyBasedNetworkFriendlyName", "TransportTypeNoneDescription")]
		ProxyBasedNetwork,
		VADPHOTADD,
		VADPNETWORK,
		VIXMGMT,
		[ReadableDescription("TransportTypeProxyBasedSanFriendlyName", "TransportTypeProxyBasedSanDescription")]
		SAN = ProxyBasedSan,
		/// <summary>
		/// NBD and NBDSSl both equal ProxyBasedNetwork (5), so once converted the two spellings
		/// cannot be told apart, unlike JobTaskTransportTypes where Nbd and NbdSsl are different
		/// values (6 and 5).
		/// </summary>
		[ReadableDescription("TransportTypeProxyBasedNetworkFriendlyName", "TransportTypeNoneDescription")]
		NBD = ProxyBasedNetwork,
		[ReadableDescription("TransportTypeProxyBasedNetworkFriendlyName", "TransportTypeNoneDescription")]
		NBDSSl = ProxyBasedNetwork
	}
}
