/*
 * Reports that a host does not support open snapshots, with the host in a localized message; both
 * public constructors build the text through one static helper, and the protected one restores
 * base serialized state.
 */
using System;
using System.Runtime.Serialization;

using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
    [Serializable]
    public class OpenSnapshotUnsupportedException : System.Exception
    {
        public OpenSnapshotUnsupportedException(string host) : base(__BuildMessage(host)) { }

        public OpenSnapshotUnsupportedException(string host, System.Exception inner) : base(__BuildMessage(host), inner) { }

        private static string __BuildMessage(string host)
        {
            return string.Format(ixleVanCommonStrings.ErrorOpenSnapshotsUnsupported, host);
        }

        protected OpenSnapshotUnsupportedException(SerializationInfo info, StreamingContext context) : base(info, context){}
    }
}
