/*
 * Wraps an optional repository DTO as a client-side item that also carries its own editable name,
 * path and item type plus an ID generated per instance. The DTO is fixed at construction. The path
 * and name properties that read from the DTO fall back to empty strings when none was supplied.
 * RepositoryType maps the DTO's runtime class onto the RepositoryTypes enumeration.
 */
using System;

using Zalvitec.ixleVan.Client.RepositoryModule.Constants;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Repositories;
using System.Globalization;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Items
{
    public class RepositoryItem
    {
        /// <summary>
        /// Leaves the DTO null and the item type at its enum default, so the DTO-backed name and
        /// path read as empty strings.
        /// </summary>
        public RepositoryItem()
        {
        }

        /// <summary>
        /// Without an explicit type, a wrapped DTO is treated as a root node.
        /// </summary>
        public RepositoryItem(RepositoryDTO repositoryDTO)
        {
            this._repositoryDTO = repositoryDTO;
            this.repositoryItemType = RepositoryItemTypes.RootNode;
        }

        public RepositoryItem(RepositoryDTO repositoryDTO, RepositoryItemTypes repositoryItemType)
        {
            this._repositoryDTO = repositoryDTO;
            this.repositoryItemType = repositoryItemType;
        }

        private string _itemName = string.Empty;
        public string ItemName
        {
            get { return _itemName; }
            set { _itemName = value; }
        }

        private string _itemPath = string.Empty;
        public string ItemPath
        {
            get { return _itemPath; }
            set { _itemPath = value; }
        }

        /// <summary>
        /// Generated once per instance with no setter, so two items wrapping the same DTO still
        /// have different IDs.
        /// </summary>
        private readonly Guid _itemId = Guid.NewGuid();
        public Guid ItemID
        {
            get { return _itemId; }
        }

        RepositoryItemTypes repositoryItemType;
        public RepositoryItemTypes RepositoryItemType
        {
            get { return repositoryItemType; }
            set { repositoryItemType = value; }
        }


        /// <summary>
        /// Readonly and assigned only by the constructors, so the null checks below cover exactly
        /// the parameterless-constructor case.
        /// </summary>
        private readonly RepositoryDTO _repositoryDTO;

        public string RepositoryDTOPath
        {
            get
            {
                if (_repositoryDTO == null)
                    return string.Empty;
                else
                    return _repositoryDTO.Path;
            }
        }

        public string RepositoryDTOName
        {
            get
            {
                if (_repositoryDTO == null)
                    return string.Empty;
                else
                    return _repositoryDTO.Name;
            }
        }

        public RepositoryTypes RepositoryType
        {
            get
            {
                // Checks run in this order and the first match wins, so a DTO class deriving from
                // several listed types maps to the earliest one.
                if (_repositoryDTO is SFTPRepositoryDTO)
                    return RepositoryTypes.SFTP;
                else if (_repositoryDTO is FTPRepositoryDTO)
                    return RepositoryTypes.FTP;
                else if (_repositoryDTO is CIFSRepositoryDTO)
                    return RepositoryTypes.CIFS;
                else if (_repositoryDTO is NFSRepositoryDTO)
                    return RepositoryTypes.NFS;
                else if(_repositoryDTO is S3RepositoryDTO )
                    return RepositoryTypes.S3;

                // Reached when none of the five type checks matched.
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "Invalid repository type.. {0}", _repositoryDTO.GetType()));
            }
        }
    }
}
