/*
 * XML-serializable partition record pairing a partition's index with its size in bytes, stored as
 * a double.
 */
using System;
using System.Xml.Serialization;

namespace Zalvitec.RestoreOS
{
	[Serializable()]
	[XmlRoot("DiskPartition")]
	public class PhysicalDiskPartition
	{
		[XmlElement("Size")]
		public double SizeInBytes { get; set; }

		[XmlElement("Index")]
		public int PartitionIndex { get; set; }
	}
}
