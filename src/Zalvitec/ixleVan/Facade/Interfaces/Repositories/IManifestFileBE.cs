/*
 * Describes a per-save-point manifest entity. It records the job, template, task and VM it belongs
 * to, a timestamp, the retention, threshold and set counters, the space-saving type, a relative
 * path, a key and the inventory source host. File map entries are added one at a time, removed by
 * disk Guid or reset together. The entity can be written with ToXml, copied out as a DTO, saved or
 * marked for deletion.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Repositories
{
    using System;
    using Zalvitec.Common.Domain;
    using Zalvitec.ixleVan.Facade.Jobs;
    using Zalvitec.ixleVan.Facade.Repositories;

    public interface IManifestFileBE : IBusinessEntity<ManifestFileDTO>
    {
        #region Properties
        String Version { get; set; }
        String ixleVanVersion { get; set; }
        Guid JobTaskID { get; set; }
        /// <summary>
        /// The array has no setter, so this interface changes file maps only through AddFileMap,
        /// RemoveFileMap and ResetFileMaps.
        /// </summary>
        FileMapEntry[] FileMaps { get; }
        Guid JobTemplateID { get; set; }
        String VirtualMachineIdentifier { get; set; }
        Guid JobID { get; set; }
        DateTime DateTimeStamp { get; set; }
        int RetentionCounter { get; set; }
        int ThresholdCounter { get; set; }
        int SetIndex { get; set; }
        SpaceSavingTechnologyTypes SpaceSavingTechnologyType { get; set; }
        bool IsDeleted { get; }
        String RelativePath { get; set; }
        String Key { get; set; }
        String InventorySourceConnectionHostAddress { get; set; }
        Type DTOType { get; }
        bool IsEmpty { get; }
        object SyncRoot { get; }
        #endregion

        #region Methods
        void AddFileMap(FileMapEntry entry);
        void ResetFileMaps();
        String ToXml();
        string ToString();
        ManifestFileDTO GetDTOCopy();
        void Save();
        void MarkToBeDeleted();
        void RemoveFileMap(Guid diskId);
        #endregion
    }
}
