/*
 * Reports that open snapshots are unsupported for the space-saving technology on a host, with the
 * host in a localized message; both public constructors share one static helper, and the protected
 * one restores base state.
 */
using System;
using System.Runtime.Serialization;

using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
    [Serializable]
    public class OpenSnapshotUnsupportedForSSTech : System.Exception
    {
        public OpenSnapshotUnsupportedForSSTech(string host) : base(__BuildMessage(host)) { }

        public OpenSnapshotUnsupportedForSSTech(string host, System.Exception inner) : base(__BuildMessage(host), inner) { }

        private static string __BuildMessage(string host)
        {
            return string.Format(ixleVanCommonStrings.ErrorOpenSnapshotsUnsupportedForSpaceSavingTech, host);
        }

        protected OpenSnapshotUnsupportedForSSTech(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
