/*
 * Wraps a ManifestFileDTO in the MetadataBE base and exposes its fields as properties. Each setter
 * compares the new value with the DTO's value and passes it to the base SetProperty under the
 * property's name only when they differ, so assigning an unchanged value makes no call. The file
 * map array is replaced rather than edited: adding or removing an entry builds a new array and
 * sets it whole, while ResetFileMaps writes the DTO directly. IsDeleted and the explicit interface
 * members read their state from the base.
 */
using System;
using System.Linq;
using System.Data;
using Zalvitec.Common.Domain;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using System.Xml.Serialization;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.Logging;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Domain.Repositories
{
    public class ManifestFileBE : MetadataBE<ManifestFileDTO>, IManifestFileBE
    {
        #region Constructors

        /// <summary>
        /// The constructors are internal, so only code in this assembly, such as ManifestFactory,
        /// creates instances.
        /// </summary>
        internal ManifestFileBE() : base(new ManifestFileDTO()) { }
        
        internal ManifestFileBE(ManifestFileDTO dto) : base(dto) { }
        
        #endregion Constructors

        #region Public Properties
               
        public string Version
        {
            get { return this.DTO.Version; }
            set
            {
                // Strings compare by value here, so an equal string from another source also skips
                // SetProperty.
                if(this.DTO.Version != value)
                    base.SetProperty("Version", value);
            }
        }
        public string ixleVanVersion
        {
            get { return this.DTO.ixleVanVersion; }
            set
            {
                if (this.DTO.ixleVanVersion != value)
                    base.SetProperty("ixleVanVersion", value);
            }
        }
        public System.Guid JobTaskID
        {
            get { return this.DTO.JobTaskID; }
            set
            {
                if (this.DTO.JobTaskID != value)
                    base.SetProperty("JobTaskID", value);
            }
        }
        public FileMapEntry[] FileMaps
        {
            // There is no setter; changes go through AddFileMap, RemoveFileMap or ResetFileMaps.
            get { return DTO.FileMaps; }
        }

        public void AddFileMap(FileMapEntry entry)
        {
            Zalvitec.Logging.Logger.Get().WriteObject("Adding file map entry", entry, true);

            // DTO.FileMaps must be non-null, since its Length is read directly. Example: with two
            // entries, a three-slot array is built, both entries are copied to slots 0 and 1, and
            // the new entry goes in slot 2.
            int currentCount = DTO.FileMaps.Length;
            FileMapEntry[] maps = new FileMapEntry[currentCount + 1];

            if (currentCount > 0)
                DTO.FileMaps.CopyTo(maps, 0);

            maps[currentCount] = entry;
            // The new array is passed whole to SetProperty, the same route the property setters
            // use.
            SetProperty("FileMaps", maps);
        }

        public void ResetFileMaps()
        {
            // Assigns the DTO directly instead of calling SetProperty, so unlike AddFileMap and
            // RemoveFileMap this change does not go through the base.
            this.DTO.FileMaps = new FileMapEntry[0];
        }

        public void RemoveFileMap(Guid diskId)
        {
            int currentCount = DTO.FileMaps.Length;

            // An empty map returns before logging or calling SetProperty.
            if (currentCount <= 0) return;

            Logger.Get().WriteMessage("Attempting to remove file map entry for DiskId: {0}", new object[] { diskId });

            // Every entry with the disk ID is dropped, not just the first; if none match, an array
            // with the same content is still set.
            var r = DTO.FileMaps.Where(entry => entry.DiskId != diskId);
            
            SetProperty("FileMaps", r.ToArray());
        }

        public System.Guid JobTemplateID
        {
            get { return this.DTO.JobTemplateID; }
            set
            {
                if(this.DTO.JobTemplateID != value)
                    base.SetProperty("JobTemplateID", value);
            }
        }
        public string VirtualMachineIdentifier
        {
            get { return this.DTO.VirtualMachineIdentifier; }
            set
            {
                if(this.DTO.VirtualMachineIdentifier != value)
                    base.SetProperty("VirtualMachineIdentifier", value);
            }
        }
        public System.Guid JobID
        {
            get { return this.DTO.JobID; }
            set
            {
                if(this.DTO.JobID != value)
                    base.SetProperty("JobID", value);
            }
        }
        public System.DateTime DateTimeStamp
        {
            get { return this.DTO.DateTimeStamp; }
            set
            {
                if(this.DTO.DateTimeStamp != value)
                    base.SetProperty("DateTimeStamp", value);
            }
        }
        /// <summary>
        /// Like the other setters, RetentionCounter and ThresholdCounter store the value as given,
        /// with no range check.
        /// </summary>
        public int RetentionCounter
        {
            get { return this.DTO.RetentionCounter; }
            set
            {
                if(this.DTO.RetentionCounter != value)
                    base.SetProperty("RetentionCounter", value);
            }
        }
        public int ThresholdCounter
        {
            get { return this.DTO.ThresholdCounter; }
            set
            {
                if(this.DTO.ThresholdCounter != value)
                    base.SetProperty("ThresholdCounter", value);
            }
        }
        public int SetIndex
        {
            get { return this.DTO.SetIndex; }
            set
            {
                if(this.DTO.SetIndex != value)
                    base.SetProperty("SetIndex", value);
            }
        }
        public SpaceSavingTechnologyTypes SpaceSavingTechnologyType
        {
            get { return this.DTO.SpaceSavingTechnologyType; }
            set
            {
                if(this.DTO.SpaceSavingTechnologyType != value)
                    base.SetProperty("SpaceSavingTechnologyType", value);
            }
        }
        public Zalvitec.ixleVan.Facade.DTO.InventorySourceTypes InventorySourceType
        {
            get { return this.DTO.InventorySourceType; }
            set
            {
                if(this.DTO.InventorySourceType != value)
                    base.SetProperty("InventorySourceType", value);
            }
        }
        public bool IsDeleted
        {
            // There is no setter; the value follows the base ChangeState alone.
            get { return base.ChangeState == DTOState.Deleted; }
        }
        public string RelativePath
        {
            get { return this.DTO.RelativePath; }
            set
            {
                if (this.DTO.RelativePath != value) 
                    base.SetProperty("RelativePath", value);

            }
        }
        public string Key
        {
            get { return this.DTO.Key; }
            set
            {
                if (this.DTO.Key != value)
                    base.SetProperty("Key", value);

            }
        }
        public string InventorySourceConnectionHostAddress
        {
            get { return this.DTO.InventorySourceConnectionHostAddress; }
            set
            {
                if(this.DTO.InventorySourceConnectionHostAddress != value)
                    base.SetProperty("InventorySourceConnectionHostAddress", value);
            }
        }

        /// <summary>
        /// These explicit interface members forward to the same-named base members and can be
        /// reached only through an IManifestFileBE reference.
        /// </summary>
        Type IManifestFileBE.DTOType
        {
            get { return base.DTOType; }
        }

        bool IManifestFileBE.IsEmpty
        {
            get { return base.IsEmpty; }
        }

        object IManifestFileBE.SyncRoot
        {
            get { return base.SyncRoot; }
        }

        #endregion Public Properties

    }
}
