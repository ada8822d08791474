/*
 * Describes the repository-wide manifest entity. It holds version strings, creation and
 * modification times, the repository UUID and an array of map entries. Entries are added one at a
 * time and removed by task Guid. The entity can be written with ToXml, copied out as a DTO, saved
 * or marked for deletion, and it exposes a SyncRoot object.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Repositories
{
    using System;
    using Zalvitec.Common.Domain;
    using Zalvitec.ixleVan.Facade.Repositories;

    public interface IGlobalManifestFileBE : IBusinessEntity<GlobalManifestFileDTO>
    {
        #region Properties
        String Version { get; set; }
        String ixleVanVersion { get; set; }
        DateTime DateCreated { get; set; }
        DateTime LastModified { get; set; }
        Guid RepositoryUUID { get; set; }        
        /// <summary>
        /// The entry array has no setter, so this interface changes the set only through AddFileMap
        /// and RemoveFileMap.
        /// </summary>
        ManFileMapEntry[] ManFileMaps { get; }
        Type DTOType { get; }
        bool IsEmpty { get; }
        object SyncRoot { get; }
        #endregion

        #region Methods
        void AddFileMap(ManFileMapEntry entry);
        void RemoveFileMap(Guid taskID);
        String ToXml();
        string ToString();
        GlobalManifestFileDTO GetDTOCopy();
        void Save();
        void MarkToBeDeleted();
        #endregion
    }
}
