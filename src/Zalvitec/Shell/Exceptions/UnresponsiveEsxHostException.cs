/*
 * A timeout exception for a host that does not answer, whose message fills a localized format
 * string with the host name. The serialization constructor lets an instance be restored from
 * serialized data.
 */
using System;
using System.Runtime.Serialization;
using Zalvitec.ixleVanExternals.Localization.Properties;


namespace Zalvitec.Shell.Exceptions
{
    [Serializable]
    public class UnresponsiveEsxHostException : TimeoutException
    {
        private static string FormatMessage(string host)
        {
            return string.Format(ixleVanExternalsCommonStrings.ErrorSluggishEsxHost, host);
        }

        public UnresponsiveEsxHostException(string host) : base(FormatMessage(host)) { }
        public UnresponsiveEsxHostException(string host, Exception innerException) : base(FormatMessage(host), innerException) { }
        public UnresponsiveEsxHostException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
