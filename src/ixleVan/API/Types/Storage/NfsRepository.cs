/*
 * Repository record for NFS storage. Construction sets RepositoryType to NFS, and the only added
 * setting is the exported directory.
 */
using System.Runtime.Serialization;

namespace ixleVan.API.Types.Storage
{
	[DataContract]
	public class NfsRepository : Repository
	{
        public NfsRepository()
        {
            RepositoryType = RepositoryType.NFS;
        }

        /// <summary>
        /// The main/root directory being exported
        /// </summary>
        [DataMember]
        public string ExportDirectory { get; set; }
    }
}
