/*
 * XML-serializable record for one physical disk: its device file, size in KB, and its partitions
 * as DiskPartition items.
 */
using System;
using System.Xml.Serialization;

namespace Zalvitec.RestoreOS
{
	[Serializable()]
	[XmlRoot("PhysicalDisk")]
	public class PhysicalDisk
	{
		[XmlElement("Device")]
		public string DeviceFile { get; set; }

		[XmlElement("Size")]
		public ulong SizeInKB { get; set; }

		[XmlArrayItem("DiskPartition")]
		public PhysicalDiskPartition[] Partitions { get; set; }
	}
}
