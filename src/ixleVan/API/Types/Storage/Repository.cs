/*
 * Repository is the serializable base for storage targets. Its protected constructor means only
 * subclasses create instances, and each subclass shown sets RepositoryType in its constructor.
 * TargetDirectory is normalized on every assignment, and NvsdRepository filters which port values
 * it accepts.
 */
using System;
using System.Runtime.Serialization;

namespace ixleVan.API.Types.Storage
{
    [DataContract]
    [KnownType(typeof(CifsRepository))]
    [KnownType(typeof(NfsRepository))]
    [KnownType(typeof(NvsdRepository))]
    [KnownType(typeof(FtpRepository))]
    [KnownType(typeof(SftpRepository))]
    [KnownType(typeof(DdbRepository))]
    public class Repository
    {
        private string _targetDirectory;
        private string _flrRepositoryString;

        protected Repository()
        {
        }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public RepositoryType RepositoryType { get; set; }

        [DataMember]
        public string TargetDirectory
        {
            get { return _targetDirectory; }
            set
            {
                // Null is stored as an empty string. Example: "//backups//daily/" becomes
                // "/backups/daily/" after the replace and "backups/daily" after the trim; a triple
                // slash only drops to a double, because Replace makes one pass.
                if (value == null)
                    value = string.Empty;

                // collapse double slashes and strip leading and trailing slashes
                _targetDirectory = value.Replace("//", "/").Trim('/');
            }
        }

        [DataMember]
        public string FlrRepositoryString
        {
            get { return _flrRepositoryString; }
            // The setter is internal, so code outside this assembly can read the value but not
            // assign it.
            internal set { _flrRepositoryString = value; }
        }

        [DataMember]
        public string HostName { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public DateTime CreatedDate { get; set; }

        [DataMember]
        public DateTime? UpdatedDate { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool EnableEncryption { get; set; }

        [DataMember]
        public bool IsReadOnly { get; set; }
    }

    [DataContract]
    public class DdbRepository : Repository
    {
        public DdbRepository()
        {
            RepositoryType = RepositoryType.DDB;
        }
        [DataMember]
        public string StorageUnit { get; set; }

        [DataMember]
        public string LibraryLocation { get; set; }
    }

    [DataContract]
    public class NvsdRepository : Repository
    {
        /// <summary>
        /// Port starts at this initial value and keeps it until a non-null, non-zero value is
        /// assigned.
        /// </summary>
        private int? port = 37453;

        public NvsdRepository()
        {
            RepositoryType = RepositoryType.NVSD;
        }

        [DataMember]
        public int? Port
        {
            get { return port; }
            set
            {
                // Because HasValue is checked first, the condition reduces to value != 0:
                // assigning null or 0 leaves the previous port, so setting 0 after 2049 keeps
                // 2049.
                if (value.HasValue && (value != 0 || value == null))
                {
                    port = value;
                }
            }
        }

        [DataMember]
        public short Timeout { get; set; }
    }
}
