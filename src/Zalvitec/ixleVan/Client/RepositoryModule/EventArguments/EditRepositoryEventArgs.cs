/*
 * Event data for editing a repository: it carries the DTO given at construction and derives the
 * repository type from the DTO's runtime class, so the publisher does not pass the type
 * separately.
 */
using System;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Client.RepositoryModule.EventArguments
{
    public class EditRepositoryEventArgs : EventArgs
    {
        private readonly RepositoryDTO _DTO;

        public RepositoryDTO DTO
        {
            get
            {
                return _DTO;
            }
        }

        public EditRepositoryEventArgs(RepositoryDTO dto)
        {
            this._DTO = dto;
        }

        /// <summary>
        /// Tests the DTO against each concrete DTO class in turn and returns the first match; for
        /// example, a DDBoostRepositoryDTO yields DDBoost. A null DTO or any other class falls
        /// through to Undefined, because is returns false for null.
        /// </summary>
        public RepositoryTypes RepositoryType
        {
            get
            {
                if (DTO is CIFSRepositoryDTO)
                {
                    return RepositoryTypes.CIFS;
                }
                if (DTO is SFTPRepositoryDTO)
                {
                    return RepositoryTypes.SFTP;
                }
                if (DTO is S3RepositoryDTO)
                {
                    return RepositoryTypes.S3;
                }
                if (DTO is NFSRepositoryDTO)
                {
                    return RepositoryTypes.NFS;
                }
                if (DTO is FTPRepositoryDTO)
                {
                    return RepositoryTypes.FTP;
                }
                if (DTO is NVSDRepositoryDTO)
                {
                    return RepositoryTypes.NVSD;
                }
                if (DTO is DDBoostRepositoryDTO)
                {
                    return RepositoryTypes.DDBoost;
                }
                return RepositoryTypes.Undefined;
            }
        }
    }
}
