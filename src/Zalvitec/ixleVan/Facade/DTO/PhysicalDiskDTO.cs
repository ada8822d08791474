/*
 * Maps one disk element of an XML disk map to its device, size in kilobytes, name and partitions
 * for XmlSerializer.
 */
using System;
using System.Xml.Serialization;
using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    [XmlRoot("PhysicalDisk")]
    public class PhysicalDiskDTO : DTOBase
    {
        [XmlElement("Device")]
        public string DeviceFile { get; set; }

        [XmlElement("Size")]
        public ulong SizeInKB { get; set; }

        /// <summary>
        /// Serialized as a Partitions element holding one DiskPartition item per entry.
        /// </summary>
        [XmlArrayItem("DiskPartition")]
        public PhysicalDiskPartitionDTO[] Partitions { get; set; }

        [XmlElement("Name")]
        public string Name { get; set; }
    }
}
