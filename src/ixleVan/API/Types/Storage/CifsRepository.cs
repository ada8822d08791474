/*
 * Repository for a CIFS share that adds share and domain names; the constructor presets
 * RepositoryType to CIFS for instances created with new.
 */
using System.Runtime.Serialization;

namespace ixleVan.API.Types.Storage
{
    [DataContract]
    public class CifsRepository : Repository
    {
        [DataMember]
        public string ShareName { get; set; }

        [DataMember]
        public string DomainName { get; set; }

        public CifsRepository()
        {
            RepositoryType = RepositoryType.CIFS;
        }
    }
}
