/*
 * Describes a save point entity within a repository. It holds an optional root id, child save
 * points, start and end times, machine name, space-saving and save point types, file name, sizes,
 * manifest and inventory source type. Children are added with AddChild and exposed as a
 * collection, and IsParent and IsChild show the entity's place in that tree. It can be copied out
 * as a DTO, saved, marked for deletion and disposed.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Repositories
{
    using System;
    using Zalvitec.Common.Domain;
    using Zalvitec.ixleVan.Facade.DTO;
    using Zalvitec.ixleVan.Facade.Enumerations;
    using Zalvitec.ixleVan.Facade.Jobs;

    public interface ISavePointBE : IBusinessEntity<SavePointDTO>, IDisposable
    {
        #region Properties
        /// <summary>
        /// The root id is nullable, so a save point may have no root.
        /// </summary>
        Nullable<Guid> RootSavePointID { get; }
        Guid RepositoryID { get; }
        ISavePointBECollection Children { get; }
        DateTime StartTime { get; }
        DateTime EndTime { get; }
        string MachineName { get; }
        SpaceSavingTechnologyTypes SpaceSavingTechTypeID { get; }
        SavePointTypes SavePointTypeID { get; }   
        String FileName { get; }
        /// <summary>
        /// Both the original and the stored size are whole megabytes held in Int32.
        /// </summary>
        Int32 OriginalSizeInMb { get; }
        Int32 StoredSizeInMb { get; }   
        bool IsParent { get; }
        bool IsChild { get; }
        Type DTOType { get; }
        bool IsEmpty { get; }
        object SyncRoot { get; }
		IManifestFileBE Manifest {get;}
		InventorySourceTypes InventorySourceType { get; }
        #endregion

        #region Methods
        void AddChild(ISavePointBE child);
		void Save();
        string ToString();
        SavePointDTO GetDTOCopy();
        void MarkToBeDeleted();
        #endregion
    }
}
