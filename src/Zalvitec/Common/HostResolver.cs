using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Zalvitec.Common
{
	/// <summary>
	/// Resolves host names (internationalized ones through punycode) to their addresses.
	/// </summary>
	public static class HostResolver
	{
		private static readonly IdnMapping _idn = new IdnMapping();

		public static bool HasUnmappableCharacter(string hostName)
		{
			return hostName.Any(c => c > 0x7f);
		}

		public static string ConvertToASCII(string hostName)
		{
			return _idn.GetAscii(hostName);
		}

		public static string ConvertToUnicode(string hostName)
		{
			return _idn.GetUnicode(hostName);
		}

		public static IPHostEntry GetHostEntry(string hostName)
		{
			return Dns.GetHostEntry(HostString.IsIpMatch(hostName) ? hostName : ConvertToASCII(hostName));
		}

		public static IPAddress[] RetrieveIpAddresses(string hostName)
		{
			IPAddress address;
			if (IPAddress.TryParse(hostName, out address))
			{
				return new[] { address };
			}
			return Dns.GetHostAddresses(ConvertToASCII(hostName))
				.OrderBy(a => a.AddressFamily == AddressFamily.InterNetwork ? 0 : 1)
				.ToArray();
		}

		public static string RetrieveFirstIpAddressFound(string hostName)
		{
			return RetrieveIpAddresses(hostName)[0].ToString();
		}
	}
}
