/*
 * Data contract for one physical disk: device file, name, size in kilobytes as an unsigned long,
 * and its partitions as an array.
 */
namespace ixleVan.API.Types.Common
{
    using System.Runtime.Serialization;

    [DataContract]
    public class PhysicalDisk
    {
        [DataMember] public string DeviceFile { get; set; }

        [DataMember] public ulong SizeInKB { get; set; }

        [DataMember] public PhysicalDiskPartition[] Partitions { get; set; }

        [DataMember] public string Name { get; set; }
    }
}
