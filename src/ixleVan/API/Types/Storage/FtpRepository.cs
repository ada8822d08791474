/*
 * FTP repository settings. Port defaults to 21, and assigning null or 0 is ignored, so the
 * previous port is kept.
 */
using System.Runtime.Serialization;

namespace ixleVan.API.Types.Storage
{
	[DataContract]
	public class FtpRepository : Repository
	{
        public FtpRepository()
        {
            RepositoryType = RepositoryType.FTP;
        }

        private int? port = 21;
        [DataMember]
        public int? Port
        {
        get { return port; }
        set
        {
            if (value != null && value != 0)
                port = value;
        }
        }

        [DataMember]
        public short Timeout { get; set; }
	}
}
