/*
 * Serializable record of a stored save point of a virtual machine: its place in a save-point tree,
 * repository, timing, sizes, disks, adapters and catalog flag. VMPath is normalized on set so
 * every non-empty path begins with a slash. ManifestFile and VirtualMachineConfig lack DataMember
 * and so live only in memory, not in the serialized contract.
 */
using System;
using Zalvitec.ixleVan.Facade.Interfaces;
using ixleVan.API.Types.Common;
using ixleVan.API.Services;
using ixleVan.API.Services.RepositoryService;
using System.Runtime.Serialization;

namespace ixleVan.API.Types.Storage
{
    [DataContract]
    public class SavePoint
    {
        private string _Path;

        #region Properties
        //tree
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public SavePoint[] Children { get; set; }
        /// <summary>
        /// Nullable, so a save point may have no root ID set.
        /// </summary>
        [DataMember]
        public Guid? RootSavePointID { get; set; }
        [DataMember]
        public Guid RepositoryID { get; set; }

        [DataMember]
        public SpaceSavingTechnologyType SpaceSavingTechTypeID { get; set; }
        [DataMember]
        public string VmUuid { get; set; }
        [DataMember]
        public string VMPath
        {
            get { return _Path; }
            // Example: "vms/web" is stored as "/vms/web", "/vms/web" is kept as is, and null or
            // empty is stored unchanged.
            set
            {
                //make sure the path starts with a / (needed for path matching on other servers)
                if (string.IsNullOrEmpty(value) == false)
                    if (value.Substring(0, 1) != @"/")
                        value = string.Format("/{0}", value);
                _Path = value;
            }
        }
        [DataMember]
        public string VmName { get; set; }
        [DataMember]
        public DateTime StartTime { get; set; }
        [DataMember]
        public DateTime EndTime { get; set; }
        /// <summary>
        /// Sizes are whole megabytes in an int, the original size next to the size actually stored.
        /// </summary>
        [DataMember]
        public int SizeInMbOriginal { get; set; }
        [DataMember]
        public int SizeInMbStored { get; set; }
        [DataMember]
        public Guid? InventorySourceID { get; set; }
        [DataMember]
        public string InventorySourceName { get; set; }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

        public ManifestFile ManifestFile { get; set; }
        //Includes the adapters, memory, etc config of the VM
        //that was saved with the savepoint- as of when it was saved.
        public IVirtualMachineConfig VirtualMachineConfig { get; set; }
        [DataMember]
        public SavePointType SavePointTypeID { get; set; }
        [DataMember]
        public VMDisk[] VMDisks { get; set; }
        [DataMember]
        public VMAdapter[] VMAdapters { get; set; }
        [DataMember]
        public bool HasCatalogData { get; set; }
        #endregion Properties
    }
}
