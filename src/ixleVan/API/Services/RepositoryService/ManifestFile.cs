/*
 * Data contracts for a repository manifest. ManifestFile carries job, template, retention and
 * source identifiers plus a list of FileMapEntryLine records. LegacyFile extends it with VM
 * details and a second list of LegacyFileMapEntryLine records. Both list properties hand out
 * copies and ignore null on set, so the stored list is never shared with callers. LinuxFLRConfig
 * and LnxVolume are independent small records.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Zalvitec.ixleVan.Facade.DTO;
using ixleVan.API.Types;
using ixleVan.API.Types.Common;

namespace ixleVan.API.Services.RepositoryService
{
    [DataContract]
    public class ManifestFile
    {
        #region Primitive Types

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public string ixleVanVersion { get; set; }

        [DataMember]
        public Guid JobTaskID { get; set; }

        /// <summary>
        /// Null until FileMaps is assigned a non-null array. DataContractSerializer does not run
        /// constructors, so after deserialization it stays null unless the data contains FileMaps.
        /// </summary>
        private List<FileMapEntryLine> _fileMaps;
        [DataMember]
        public FileMapEntryLine[] FileMaps
        {
            get
            {
                // A missing list reads as an empty array, so FileMaps never returns null.
                if (_fileMaps == null)
                    return new FileMapEntryLine[0];

                // Returns a new array on each read. For example, setting slot 0 of a returned
                // array to null leaves the next read unchanged, though the entry objects
                // themselves are shared.
                FileMapEntryLine[] fme = new FileMapEntryLine[_fileMaps.Count];
                _fileMaps.CopyTo(fme);
                return fme;
            }
            set
            {
                // Assigning null is ignored and keeps the current list. To empty FileMaps, assign
                // an empty array instead.
                if (value == null)
                    return;

                // Builds a fresh list rather than keeping the caller's array, so later edits to
                // that array do not reach the manifest.
                _fileMaps = new List<FileMapEntryLine>();
                foreach (FileMapEntryLine fme in value)
                {
                    _fileMaps.Add(fme);
                }
            }
        }

        [DataMember]
        public Guid JobTemplateID { get; set; }

        [DataMember]
        public string VirtualMachineIdentifier { get; set; }

        [DataMember]
        public Guid JobID { get; set; }

        [DataMember]
        public DateTime DateTimeStamp { get; set; }

        [DataMember]
        public int RetentionCounter { get; set; }

        [DataMember]
        public int ThresholdCounter { get; set; }

        [DataMember]
        public int SetIndex { get; set; }

        [DataMember]
        public SpaceSavingTechnologyType SpaceSavingTechnologyType { get; set; }

        [DataMember]
        public string RelativePath { get; set; }

        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string InventorySourceConnectionHostAddress { get; set; }

        [DataMember]
        public InventorySourceTypes InventorySourceType { get; set; }
        #endregion
    }

    /// <summary>
    /// Serializes every inherited ManifestFile member plus its own. The inherited FileMaps and
    /// LegacyFileMaps are stored separately, and neither is filled from the other.
    /// </summary>
    [DataContract]
    public class LegacyFile : ManifestFile
    {
        [DataMember]
        public string VmConfig { get; set; }

        [DataMember]
        public string VmConfigPath { get; set; }

        [DataMember]
        public string VmName { get; set; }

        [DataMember]
        public Int64 VmSize { get; set; }

        [DataMember]
        public DateTime VmCreatedOn { get; set; }

        [DataMember]
        public DateTime VmEndedOn { get; set; }

        [DataMember]
        public string VmSourceHost { get; set; }

        /// <summary>
        /// Follows the same rules as _fileMaps: copy in, copy out, and null on set ignored.
        /// </summary>
        private List<LegacyFileMapEntryLine> _legacyFileMaps;
        [DataMember]
        public LegacyFileMapEntryLine[] LegacyFileMaps
        {
            get
            {
                if (_legacyFileMaps == null)
                    return new LegacyFileMapEntryLine[0];

                LegacyFileMapEntryLine[] fme = new LegacyFileMapEntryLine[_legacyFileMaps.Count];
                _legacyFileMaps.CopyTo(fme);
                return fme;
            }
            set
            {
                if (value == null)
                    return;

                _legacyFileMaps = new List<LegacyFileMapEntryLine>();
                foreach (LegacyFileMapEntryLine fme in value)
                {
                    _legacyFileMaps.Add(fme);
                }
            }
        }

    }

    [DataContract]
    public class FileMapEntryLine
    {
        /// <summary>
        /// Initializes a new instance of the FileMapEntryLine class.
        /// </summary>
        public FileMapEntryLine()
        {
        }

        /// <summary>
        /// Initializes a new instance of the FileMapEntryLine class.
        /// </summary>
        public FileMapEntryLine(string sourceFile, string destinationFileUUID, string relativeFilePath, long originalSizeInBytes, long outputSizeInBytes, string changeID, string scsiID)
        {
            SourceFile = sourceFile;
            DestinationFileUUID = destinationFileUUID;
            OriginalSizeInBytes = originalSizeInBytes;
            OutputSizeInBytes = outputSizeInBytes;
            RelativeFilePath = relativeFilePath;
            ChangeID = changeID;
            // A null scsiID becomes an empty string through the ScsiID setter.
            ScsiID = scsiID;
        }

        [DataMember]
        public string SourceFile { get; set; }

        [DataMember]
        public string DestinationFileUUID { get; set; }

        [DataMember]
        public long OriginalSizeInBytes { get; set; }

        [DataMember]
        public long OutputSizeInBytes { get; set; }

        [DataMember]
        public string RelativeFilePath { get; set; }

        [DataMember]
        public string ChangeID { get; set; }

        /// <summary>
        /// Starts empty only for instances created with new, because field initializers do not run
        /// during deserialization.
        /// </summary>
        private string scsiID = string.Empty;
        [DataMember]
        public string ScsiID
        {
            get { return scsiID; }
            // Maps null to an empty string, so a value assigned through the property never reads
            // back as null.
            set { scsiID = value ?? string.Empty; }
        }
    }

    [DataContract, Serializable]
    public class LegacyFileMapEntryLine : FileMapEntryLine
    {

        /// <summary>
        /// A separate serialized member from the inherited ScsiID, since data member names are
        /// case-sensitive. Unlike ScsiID, it keeps null as given.
        /// </summary>
        [DataMember]
        public string ScsiId { get; set; }

        [DataMember]
        public string ScsiPath { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool BackupSkip { get; set; }
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string TargetDatastore { get; set; }
        [DataMember]
        public string TargetDatastoreVirtualizationId { get; set; }
    }

    /// <summary>
    /// This is a specialized configuration for the Linux virtual machine configuration.
    /// </summary>
    [DataContract]
    public class LinuxFLRConfig
    {
        [DataMember]
        public string VirtualApplianceUUID { get; set; }
    }

    /// <summary>
    /// Non-Indexed, Linux Volume Informaiton Object
    /// </summary>
    [DataContract,Serializable]
    public class LnxVolume
    {
        [DataMember]
        public int DiskId { get; set; }

        [DataMember]
        public int VolumeId { get; set; }

        [DataMember]
        public int VolumeType { get; set; }
    }
}
