/*
 * Holds one partition's size in bytes, as a double, and its index, read from the Size and Index
 * elements.
 */
using System;
using System.Xml.Serialization;
using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    [XmlRoot("DiskPartition")]
    public class PhysicalDiskPartitionDTO : DTOBase
    {
        [XmlElement("Size")]
        public double SizeInBytes { get; set; }

        [XmlElement("Index")]
        public int PartitionIndex { get; set; }
    }
}
