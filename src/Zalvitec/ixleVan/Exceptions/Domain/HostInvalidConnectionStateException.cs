/*
 * A HostException for a host in an invalid connection state; the message comes from a localized
 * template, and Identifier keeps the raw identifier so handlers can read it without parsing the
 * message.
 */
using System;
using System.Runtime.Serialization;

using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    [Serializable]
    public class HostInvalidConnectionStateException : HostException
    {
        private string _Identifier;
        public string Identifier
        {
            get { return _Identifier; }
            private set { _Identifier = value; }
        }

        /// <summary>
        /// Static so both public constructors can build the same text inside their base calls,
        /// before the instance exists.
        /// </summary>
        private static string __BuildMessage(string identifier)
        {
            return string.Format(ixleVanCommonStrings.ErrorHostInvalidConnectionState, identifier);
        }

        public HostInvalidConnectionStateException(string identifier) : base(__BuildMessage(identifier))
        {
            this.Identifier = identifier;
        }

        public HostInvalidConnectionStateException(string name, Exception inner)
            : base(__BuildMessage(name), inner)
        {
            this.Identifier = name;
        }

        /// <summary>
        /// Restores Identifier from the serialized entry named Identifier, so the data being read
        /// must hold that key.
        /// </summary>
        protected HostInvalidConnectionStateException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.Identifier = info.GetString("Identifier");
        }
    }
}
