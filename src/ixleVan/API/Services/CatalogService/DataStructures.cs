/*
 * Two serializable data-contract classes describe a catalog entry and one catalog search hit.
 * Every property carries DataMember, so all of them are written when serialized; neither class has
 * logic, and CatalogId appears in both.
 */
#region Usings

using System;
using System.Runtime.Serialization;

using ixleVan.API.Services.Common.Enumerations;

#endregion

namespace ixleVan.API.Services.CatalogService {
    [DataContract]
    public class Catalog {
        [DataMember]
        public bool Active { get; set; }

        [DataMember]
        public Guid CatalogId { get; set; }

        [DataMember]
        public Guid SavePointId { get; set; }

        [DataMember]
        public Guid DiskVarId { get; set; }

        [DataMember]
        public string Id { get; set; }
    }

    [DataContract]
    public class CatalogSearch {
        [DataMember]
        public string Match { get; set; }

        [DataMember]
        public DateTime Modified { get; set; }

        [DataMember]
        public string Size { get; set; }

        [DataMember]
        public string Repo { get; set; }

        [DataMember]
        public string Machine { get; set; }

        [DataMember]
        public string Location { get; set; }

        /// <summary>
        /// CatalogMatchType comes from the Common.Enumerations namespace imported above; Size is
        /// carried as text rather than as a number.
        /// </summary>
        [DataMember]
        public CatalogMatchType MatchType { get; set; }

        [DataMember]
        public Guid CatalogId { get; set; }

        [DataMember]
        public string Id { get; set; }
    }
}
