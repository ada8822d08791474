/*
 * Defines the XML shape of a job manifest for XmlSerializer: a root element named
 * ixleVanManifestFile carries job, template and task identifiers, counters, a timestamp, paths and
 * a run of FileMapEntry elements, each describing one source file and its output through
 * attributes. LegacyFileDTO adds virtual machine details and lets entries be LegacyFileMapEntry
 * instances, which carry extra SCSI and naming attributes. Both manifest classes keep their
 * entries in one protected list. The FileMaps property copies that list out when the serializer
 * reads it and refills it when the serializer assigns the array it built from the XML.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Facade.Repositories
{
    [Serializable]
    [XmlRoot("ixleVanManifestFile")]
    public class ManifestFileDTO : DTOBase
    {
        /// <summary>
        /// Format version for manifests; Version is a plain property and is not filled from this
        /// constant anywhere in these classes.
        /// </summary>
        public const string CURRENT_VERSION = "1.1";
        [XmlElement("Version")]
        public string Version { get; set; }
        [XmlElement("ixleVanVersion")]
        public string ixleVanVersion { get; set; }
        [XmlElement("JobTaskID")]
        public Guid JobTaskID { get; set; }
        /// <summary>
        /// XmlElement on an array property writes each entry as its own FileMapEntry element
        /// directly under the root, with no wrapping element around the group.
        /// </summary>
        [XmlElement("FileMapEntry")]
        public virtual FileMapEntry[] FileMaps
        {
            // Each read builds a new array, so edits to the returned array never reach the
            // manifest; to change entries, assign a whole new array. With three entries in the
            // list, every read allocates and returns a fresh three-element copy.
            get
            {
                var array = new FileMapEntry[_fileMaps.Count];
                _fileMaps.CopyTo(array);
                return array;
            }
            set
            {
                // Assigning null is ignored and keeps the current entries rather than clearing
                // them.
                if (value == null) 
                    return;
                // Clearing first makes an assignment replace the entries, not append to them;
                // duplicate entries in the incoming array are kept as they are.
                _fileMaps.Clear();
                foreach (FileMapEntry vmap in value)
                {
                    _fileMaps.Add(vmap);
                }
            }
        }

        /// <summary>
        /// Shared backing store for both FileMaps implementations; readonly keeps the list object
        /// fixed, so only its contents ever change.
        /// </summary>
        protected readonly List<FileMapEntry> _fileMaps = new List<FileMapEntry>();
        [XmlElement("JobTemplateID")]
        public Guid JobTemplateID { get; set; }
        [XmlElement("VirtualMachineIdentifier")]
        public string VirtualMachineIdentifier { get; set; }
        [XmlElement("JobID")]
        public Guid JobID { get; set; }
        [XmlElement("DateTimeStamp")]
        public DateTime DateTimeStamp { get; set; }
        [XmlElement("RetentionCounter")]
        public int RetentionCounter { get; set; }
        [XmlElement("ThresholdCounter")]
        public int ThresholdCounter { get; set; }
        [XmlElement("SetIndex")]
        public int SetIndex { get; set; }
        [XmlElement("SpaceSavingTechnologyType")]
        public SpaceSavingTechnologyTypes SpaceSavingTechnologyType { get; set; }
        [XmlElement("RelativePath")]
        public string RelativePath { get; set; }
        [XmlElement("Key")]
        public string Key { get; set; }
        [XmlElement("InventorySourceConnectionHostAddress")]
        public string InventorySourceConnectionHostAddress { get; set; }
        [XmlElement("InventorySourceType")]
        public Zalvitec.ixleVan.Facade.DTO.InventorySourceTypes InventorySourceType { get; set; }

    }

    /// <summary>
    /// XmlInclude makes LegacyFileMapEntry known to the serializer, so entries of that subtype in
    /// FileMaps are written with an xsi:type marker and read back as the subtype; without it,
    /// serializing such an entry throws.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(LegacyFileMapEntry))]
    public class LegacyFileDTO : ManifestFileDTO
    {
        [XmlElement("VmConfig")]
        public string VmConfig { get; set; }
        [XmlElement("VmConfigPath")]
        public string VmConfigPath { get; set; }
        [XmlElement("VmName")]
        public string VmName { get; set; }
        [XmlElement("VmSize")]
        public long VmSize { get; set; }
        [XmlElement("VmCreatedOn")]
        public DateTime VmCreatedOn { get; set; }
        [XmlElement("VmEndedOn")]
        public DateTime VmEndedOn { get; set; }
        [XmlElement("VmSourceHost")]
        public string VmSourceHost { get; set; }

        /// <summary>
        /// Same copy-out on read and replace-on-assign logic as the base property, working on the
        /// same protected list.
        /// </summary>
        [XmlElement("FileMapEntry")]
        public override FileMapEntry[] FileMaps
        {
            get
            {
                var array = new FileMapEntry[_fileMaps.Count];
                _fileMaps.CopyTo(array);
                return array;
            }
            set
            {
                if (value == null)
                    return;
                _fileMaps.Clear();
                foreach (FileMapEntry vmap in value)
                {
                    _fileMaps.Add(vmap);
                }
            }
        }
    }

    /// <summary>
    /// One source-to-output file mapping, written entirely as attributes on its element.
    /// </summary>
    [Serializable]
    public class FileMapEntry
    {
        [XmlAttribute("SourceFile")]
        public string SourceFile { get; set; }
        [XmlAttribute("DestinationFileUUID")]
        public string DestinationFileUUID { get; set; }
        [XmlAttribute("OriginalSizeInBytes")]
        public long OriginalSizeInBytes { get; set; }
        [XmlAttribute("OutputSizeInBytes")]
        public long OutputSizeInBytes { get; set; }
        [XmlAttribute("RelativeFilePath")]
        public string RelativeFilePath { get; set; }
        [XmlAttribute("ChangeID")]
        public string ChangeID { get; set; }

        /// <summary>
        /// The field starts empty and the setter turns null into empty, so ScsiID never returns
        /// null; when the attribute is absent on read, it stays empty.
        /// </summary>
        string scsiID = string.Empty;
        [XmlAttribute("ScsiID")]
        public string ScsiID
        {
            get
            {
                return scsiID;
            }
            set
            {
                scsiID = value ?? string.Empty;
            }
        }
                
        /// <summary>
        /// Not written to XML, so after a read it is Guid.Empty until code sets it.
        /// </summary>
        [XmlIgnore]
        public Guid DiskId { get; set; }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; because the class also declares
        /// another constructor, removing this one would stop the type being deserialized.
        /// </summary>
        public FileMapEntry()
        {
           
        }

        /// <summary>
        /// The parameter order puts relativeFilePath before the two sizes, unlike the assignment
        /// order below; scsiID goes through the property, so a null argument is stored as empty.
        /// </summary>
        public FileMapEntry(string sourceFile, string destinationFileUUID, string relativeFilePath, long originalSizeInBytes, long outputSizeInBytes, string changeID, string scsiID, Guid diskId)
        {
            SourceFile = sourceFile;
            DestinationFileUUID = destinationFileUUID;
            OriginalSizeInBytes = originalSizeInBytes;
            OutputSizeInBytes = outputSizeInBytes;
            RelativeFilePath = relativeFilePath;
            ChangeID = changeID;
            ScsiID = scsiID;
            DiskId = diskId;
        }
    }

    [Serializable]
    public class LegacyFileMapEntry : FileMapEntry
    {
        /// <summary>
        /// ScsiId differs from the base ScsiID only in letter case; XML attribute names are
        /// case-sensitive, so the two are written as separate attributes.
        /// </summary>
        [XmlAttribute("ScsiId")]
        public string ScsiId { get; set; }
        [XmlAttribute("ScsiPath")]
        public string ScsiPath { get; set; }
        [XmlAttribute("Name")]
        public string Name { get; set; }
        [XmlAttribute("BackupSkip")]
        public bool BackupSkip { get; set; }
        [XmlAttribute("ID")]
        public string ID { get; set; }
        /// <summary>
        /// TargetDatastore and TargetDatastoreVirtualizationId are not serialized and come back
        /// null after a read.
        /// </summary>
        [XmlIgnore]
        public string TargetDatastore { get; set; }
        [XmlIgnore]
        public string TargetDatastoreVirtualizationId { get; set; }
    }

}
