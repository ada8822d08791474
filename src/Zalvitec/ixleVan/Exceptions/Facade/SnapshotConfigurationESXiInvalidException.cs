/*
 * Reports an invalid ESXi snapshot configuration on a host by nesting one localized message inside
 * another.
 */
using System;
using System.Runtime.Serialization;

using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
    [Serializable]
    public class SnapshotConfigurationESXiInvalidException : System.Exception
    {
        public SnapshotConfigurationESXiInvalidException(string host) : base(BuildMessage(host))
        {
        }

        public SnapshotConfigurationESXiInvalidException(string host, System.Exception inner)
            : base(BuildMessage(host), inner)
        {
        }

        /// <summary>
        /// Formats the general invalid-configuration text with the host first, then inserts that
        /// whole text into the ESXi template, so the host appears inside the outer message.
        /// </summary>
        private static string BuildMessage(string host)
        {
            return string.Format(ixleVanCommonStrings.ErrorESXiSnapshotConfigurationInvalid, string.Format(ixleVanCommonStrings.ErrorSnapshotConfigurationInvalid, host));
        }

        protected SnapshotConfigurationESXiInvalidException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
