/*
 * Serializable description of a network with its name, identifiers, accessibility flag and an
 * arbitrary tag object.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace ixleVan.API.Types.Common
{
    [DataContract]
    public class Network
    {
        #region Members
        [DataMember]
        public bool Accessible { get; set; }
        [DataMember]
        public string VirtualizationObjectRefID { get; set; }
        /// <summary>
        /// Lacking DataMember, this ID is left out when the contract is serialized and stays at its
        /// default after deserialization.
        /// </summary>
        public Guid ZalvitecID { set; get; }
        [DataMember]
        public object Tag { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Id { get; set; }
        #endregion
    }
}
