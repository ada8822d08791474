/*
 * Describes an SFTP repository: a Repository subtype marked SFTP when it is created, with a Port
 * that defaults to 22 and ignores null and 0 when set, plus a Timeout.
 */
using System.Runtime.Serialization;

namespace ixleVan.API.Types.Storage
{
    [DataContract]
    public class SftpRepository : Repository
    {
        private int? port = 22;
        [DataMember]
        public int? Port 
        { 
            get => port;
            set
            {
                // For example, setting 2222 and then 0 leaves Port at 2222.
                if (value != null && value != 0)
                {
                    port = value;
                }
            }
        }

        [DataMember]
        public short Timeout { get; set; }

        public SftpRepository() : base()
        {
            this.RepositoryType = RepositoryType.SFTP;
        }
    }
}
