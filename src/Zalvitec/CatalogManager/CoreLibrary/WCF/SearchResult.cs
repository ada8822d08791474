using System;
using System.Runtime.Serialization;

namespace Zalvitec.CatalogManager.CoreLibrary.WCF
{
    /// <summary>
    /// Utilized for describing the search results of a distributed catalog search operation.
    /// </summary>
    [DataContract]
    public class SearchResult
    {
        /// <summary>
        /// The ID which corresponds to which catalog the item was found in.
        /// </summary>
        [DataMember]
        public Guid CatalogID { get; set; }

        /// <summary>
        /// Flag on whether or not the entity/item is a directory.
        /// </summary>
        [DataMember]
        public bool IsDir { get; set; }

        /// <summary>
        /// Size of the item/entity.
        /// </summary>
        [DataMember]
        public Int64 DataSize { get; set; }

        /// <summary>
        /// Last write time of the entity/item.
        /// </summary>
        [DataMember]
        public DateTime LastWriteTime { get; set; }

        /// <summary>
        /// The "logical" entity cabinet name of the item.
        /// </summary>
        [DataMember]
        public string EntityCabinetName { get; set; }

        /// <summary>
        /// The "logical" entity cabinet item name of the item.
        /// </summary>
        [DataMember]
        public string EntityCabinetItemName { get; set; }

        /// <summary>
        /// The name of the item.
        /// </summary>
        [DataMember]
        public string FileFolderName { get; set; }

        /// <summary>
        /// The path of the item.
        /// </summary>
        [DataMember]
        public string FileFolderPath { get; set; }
    }
}
