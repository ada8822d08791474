/*
 * Business entity that wraps a ConnectionDTO and resolves its Host to an IPHostEntry through
 * HostResolver. Resolved entries are cached in a static dictionary keyed by host string, shared by
 * all instances and guarded by a lock on the dictionary; RefreshAllHostEntries re-resolves every
 * cached key. Comparing with another host name or entry succeeds when any address matches, and
 * otherwise falls back to a case-insensitive host-name comparison.
 */
namespace Zalvitec.Common.Domain.Authorization {
    using System;
    using System.Collections.Generic;
    using System.Net;

    using Zalvitec.Common.DTO.Authorization;

    internal class ConnectionBE : BusinessEntity<ConnectionDTO>, IConnectionBE, IEquatable<IPHostEntry>, IEquatable<string> {
        /// <summary>
        /// Keys use the default ordinal, case-sensitive comparer, so "Srv" and "srv" are resolved
        /// and cached separately.
        /// </summary>
        private static readonly Dictionary<string, IPHostEntry> _hostEntries = new Dictionary<string, IPHostEntry>(); 
        #region Constructors

        protected internal ConnectionBE(ConnectionDTO dto)
            : base(dto) {
        }

        #endregion

        public virtual IPHostEntry HostEntry
        {
            get
            {
                // The lock is held while resolving, so concurrent lookups for any host wait on one
                // slow resolution.
                lock (_hostEntries)
                {
                    IPHostEntry hostEntry;
                    _hostEntries.TryGetValue(DTO.Host, out hostEntry);
                    if( hostEntry == null )
                    {
                        // Resolves on first use for each host; later reads reuse the cached entry
                        // until RefreshAllHostEntries replaces it.
                        hostEntry = GetHostEntry();
                        _hostEntries.Add(DTO.Host, hostEntry);
                    }

                    return hostEntry;
                }
            }
        }

        #region IConnectionBE Members

        public string Host
        {
            get { return DTO.Host; }
        }

        public static void RefreshAllHostEntries()
        {
            lock (_hostEntries)
            {
                // Copies the keys first, because assigning through the indexer while enumerating
                // Keys directly would invalidate the enumerator.
                foreach (string key in new List<string>(_hostEntries.Keys))
                {
                    _hostEntries[key] = HostResolver.GetHostEntry(key);
                }
            }
        }

        /// <summary>
        /// Resolves afresh on every call and neither reads nor updates the cache.
        /// </summary>
        public IPHostEntry GetHostEntry()
        {
            return HostResolver.GetHostEntry(DTO.Host);
        }

        /// <summary>
        /// Resolves the other host each call without caching, then uses the address comparison
        /// below.
        /// </summary>
        public new virtual bool Equals(string other)
        {
            return Equals(HostResolver.GetHostEntry(other));
        }

        public new virtual bool Equals(IPHostEntry other)
        {
            foreach (IPAddress otherAddresses in other.AddressList)
            {
                foreach (IPAddress hostAddresses in HostEntry.AddressList)
                {
                    if (hostAddresses.Equals(otherAddresses))
                    {
                        return true;
                    }
                }
            }
            // Culture-invariant, case-insensitive, so "HOST" equals "host".
            return string.Compare(other.HostName, HostEntry.HostName, StringComparison.InvariantCultureIgnoreCase) == 0;
        }

        #endregion
    }
}
