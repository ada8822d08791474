/*
 * Data contract for one partition: its index, and its size in bytes held as a double.
 */
namespace ixleVan.API.Types.Common
{
    using System.Runtime.Serialization;

    [DataContract]
    public class PhysicalDiskPartition
    {
        [DataMember]
        public double SizeInBytes { get; set; }

        [DataMember]
        public int PartitionIndex { get; set; }
    }
}
