/*
 * Reports that a host could not be found by name, inserting the name into a localized message; one
 * overload keeps the underlying cause, and the serialization constructor restores base state.
 */
using System;
using System.Runtime.Serialization;

using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    [Serializable]
    public class HostNotFoundException : Exception
    {
        public HostNotFoundException(string hostName)
            : base(string.Format(ixleVanCommonStrings.ErrorHostNotFound, hostName)) { }

        public HostNotFoundException(string hostName, Exception inner)
            : base(string.Format(ixleVanCommonStrings.ErrorHostNotFound, hostName), inner) { }

        public HostNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
