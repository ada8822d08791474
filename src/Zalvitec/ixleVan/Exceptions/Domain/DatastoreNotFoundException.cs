/*
 * Reports that a datastore, given by UUID, was not found on a host, formatting both values into a
 * localized message; the serialization constructor restores only the base Exception state.
 */
using System;
using System.Runtime.Serialization;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    [Serializable]
    public class DatastoreNotFoundException : Exception
    {
        public DatastoreNotFoundException(string datastoreUuid, string hostName)
            : base(string.Format(ixleVanCommonStrings.ErrorDatastoreNotFound, datastoreUuid, hostName)) { }

        public DatastoreNotFoundException(string datastoreUuid, string hostName, Exception inner)
            : base(string.Format(ixleVanCommonStrings.ErrorDatastoreNotFound, datastoreUuid, hostName), inner) { }

        public DatastoreNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
