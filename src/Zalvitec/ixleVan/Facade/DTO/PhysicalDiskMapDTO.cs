/*
 * Root of an XML disk map that holds an array of physical disks and builds itself from XML text.
 */
using System;
using System.Xml.Serialization;
using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    [XmlRoot("DiskMap")]
    public class PhysicalDiskMapDTO : DTOBase
    {
        [XmlArrayItem("PhysicalDisk")]
        public PhysicalDiskDTO[] PhysicalDisks;

        /// <summary>
        /// Parses with the inherited FromXml and casts the result; a result of another type throws
        /// InvalidCastException.
        /// </summary>
        public static PhysicalDiskMapDTO Build(string xml)
        {
            return (PhysicalDiskMapDTO) new PhysicalDiskMapDTO().FromXml(xml);
        }
    }
}
