/*
 * Wraps a GlobalManifestFileDTO as a business entity. Each scalar property reads straight from the
 * DTO, and its setter calls the inherited SetProperty only when the new value differs from the
 * DTO's current one. ManFileMaps has no setter and changes only through AddFileMap and
 * RemoveFileMap, which build a new array and pass it to SetProperty rather than editing entries in
 * place. The explicit interface members expose the inherited DTOType, IsEmpty and SyncRoot through
 * IGlobalManifestFileBE.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Zalvitec.Common.Domain;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Exceptions;
using Zalvitec.ixleVan.Database.DataManager.Interface;


namespace Zalvitec.ixleVan.Domain.Repositories
{
    public class GlobalManifestFileBE : MetadataBE<GlobalManifestFileDTO>, IGlobalManifestFileBE
    {
        #region Constructors

        /// <summary>
        /// Starts from a fresh, default GlobalManifestFileDTO.
        /// </summary>
        internal GlobalManifestFileBE()
            : base(new GlobalManifestFileDTO())
        {
        }

        internal GlobalManifestFileBE(GlobalManifestFileDTO dto)
            : base(dto)
        {
        }

        #endregion

        #region Properties

        public string Version
        {
            get { return DTO.Version; }
            set
            {
                // Comparing against the DTO first means that assigning an unchanged value never
                // calls SetProperty; the other setters follow the same pattern.
                if (DTO.Version != value)
                    SetProperty("Version", value);
            }
        }

        public string ixleVanVersion
        {
            get { return DTO.ixleVanVersion; }
            set
            {
                if (DTO.ixleVanVersion != value)
                    SetProperty("ixleVanVersion", value);
            }
        }

        public DateTime DateCreated
        {
            get { return DTO.DateCreated; }
            set
            {
                if (DTO.DateCreated != value)
                    SetProperty("DateCreated", value);
            }
        }

        public DateTime LastModified
        {
            get { return DTO.LastModified; }
            set
            {
                if (DTO.LastModified != value)
                    SetProperty("LastModified", value);
            }
        }

        public Guid RepositoryUUID
        {
            get { return DTO.RepositoryUUID; }
            set
            {
                if (DTO.RepositoryUUID != value)
                    SetProperty("RepositoryUUID", value);
            }
        }

        public string EncryptionKey
        {
            get { return DTO.EncryptionKey; }
            set
            {
                if (DTO.EncryptionKey != value)
                    SetProperty("EncryptionKey", value);
            }
        }

        /// <summary>
        /// Returns the DTO's own array reference, so changes should go through AddFileMap and
        /// RemoveFileMap, which replace the whole array.
        /// </summary>
        public ManFileMapEntry[] ManFileMaps
        {
            get { return DTO.ManFileMaps;}
        }

        /// <summary>
        /// Appends by copying into an array one element longer. With two existing maps, tmp has
        /// length 3, indexes 0 and 1 are copied, and the new entry lands at index 2.
        /// DTO.ManFileMaps must not be null, because its Length is read first, and duplicate
        /// entries are not checked.
        /// </summary>
        public void AddFileMap(ManFileMapEntry entry)
        {
            int count = DTO.ManFileMaps.Length;
            ManFileMapEntry[] tmp = new ManFileMapEntry[count + 1];

            if (count > 0)
                DTO.ManFileMaps.CopyTo(tmp, 0);

            tmp[count] = entry;

            SetProperty("ManFileMaps", tmp);
        }

        /// <summary>
        /// Drops only the first map whose TaskUUID equals taskID, so any further matches stay. When
        /// nothing matches, an equal copy of the array is still stored and passed to SetProperty.
        /// </summary>
        public void RemoveFileMap(Guid taskID)
        {
            List<ManFileMapEntry> tmp = new List<ManFileMapEntry>(DTO.ManFileMaps);
            var entry = tmp.Where(x => x.TaskUUID == taskID).FirstOrDefault();
            if (entry != null)
                tmp.Remove(entry);
            ManFileMapEntry[] updated = tmp.ToArray();

            DTO.ManFileMaps = updated;

            SetProperty("ManFileMaps", updated);
        }

        #endregion

        #region Internal explicit implementation
        Type IGlobalManifestFileBE.DTOType
        {
            get { return base.DTOType; }
        }

        bool IGlobalManifestFileBE.IsEmpty
        {
            get { return base.IsEmpty; }
        }

        object IGlobalManifestFileBE.SyncRoot
        {
            get { return base.SyncRoot; }
        }
        #endregion
    }
}
