using System;
using System.Runtime.Serialization;

namespace Zalvitec.CatalogManager.CoreLibrary.WCF 
{
    /// <summary>
    /// Utilized for transferring the metadata which describes a catalog or catalog set.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CatalogDescriptor
    {
        /// <summary>
        /// The volume letter of the machine which the catalog was sampled on.
        /// </summary>
        [DataMember]
        public char VolumeLetter { get; set; }

        /// <summary>
        /// The local machine catalog ID.
        /// </summary>
        [DataMember]
        public Guid CatalogID { get; set; }

        /// <summary>
        /// The catalog cabinet IDs.
        /// </summary>
        [DataMember]
        public Guid[] CatalogCabinetIDs { get; set; }

        /// <summary>
        /// The catalog file name.
        /// </summary>
        [DataMember]
        public string CatalogFileName { get; set; }

    }
}
