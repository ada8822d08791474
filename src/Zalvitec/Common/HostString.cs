using System.Net;
using System.Text.RegularExpressions;

namespace Zalvitec.Common
{
	/// <summary>
	/// Tells what kind of host a string names: an IP address or a fully qualified domain name.
	/// </summary>
	public static class HostString
	{
		private static readonly Regex _fqdn = new Regex(@"^(?=.{1,253}$)([^.\s]{1,63}\.)+[^.\s]{1,63}\.?$");

		public static bool IsIpMatch(string host)
		{
			IPAddress address;
			return IPAddress.TryParse(host, out address);
		}

		public static bool IsFQDNMatch(string host)
		{
			return !IsIpMatch(host) && _fqdn.IsMatch(host);
		}
	}
}
