using System;
using System.Collections.Generic;
using Zalvitec.NVSD;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Repositories;

namespace Zalvitec.ixleVan.Facade.DTO
{
    /// <summary>
    /// What a file-level restore opens: the virtual machine of a save point in a repository and its disk files.
    /// </summary>
    [Serializable]
    public class FileLevelRestoreConfigDTO
    {
        public FileLevelRestoreConfigDTO(string vmName, RepositoryDTO repository, SavePointDTO savePoint, List<FileMapEntry> vmdkFileMaps, bool fromManifestFile)
            : this(vmName, null, repository, savePoint, vmdkFileMaps, fromManifestFile)
        { }

        public FileLevelRestoreConfigDTO(string vmName, string configurationName, RepositoryDTO repository, SavePointDTO savePoint, List<FileMapEntry> vmdkFileMaps, bool fromManifestFile)
        {
            VMName = vmName;
            ConfigurationName = configurationName;
            Repository = repository;
            SavePoint = savePoint;
            VMDKFileMaps = vmdkFileMaps ?? new List<FileMapEntry>();
            FromManifestFile = fromManifestFile;
        }

        public string VMName { get; private set; }

        /// <summary>
        /// The configuration of the save point that the user chose, if any.
        /// </summary>
        public string ConfigurationName { get; private set; }

        public RepositoryDTO Repository { get; private set; }

        public SavePointDTO SavePoint { get; private set; }

        public List<FileMapEntry> VMDKFileMaps { get; private set; }

        /// <summary>
        /// True when the save point was opened from a manifest file rather than from the repository list.
        /// </summary>
        public bool FromManifestFile { get; private set; }

        public FlrType Type { get; set; }

        /// <summary>
        /// Where the file tree starts in the mounted file system: the chosen configuration's folder, or the root.
        /// </summary>
        public string VMFileSystemStartingPath
        {
            get { return ConfigurationName ?? string.Empty; }
        }

        /// <summary>
        /// The NetVault SmartDisk server that holds the save point (NVSD repositories only).
        /// </summary>
        public NvsdServer NvsdServer
        {
            get
            {
                var nvsd = Repository as NVSDRepositoryDTO;
                return nvsd == null ? null : new NvsdServer(nvsd.HostName, nvsd.Port ?? 0, nvsd.UserName, nvsd.UserPassword);
            }
        }
    }
}
