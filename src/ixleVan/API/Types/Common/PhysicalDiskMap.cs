/*
 * Data contract wrapping the array of physical disks that makes up a disk map.
 */
namespace ixleVan.API.Types.Common
{
    using System.Runtime.Serialization;

    [DataContract]
    public class PhysicalDiskMap
    {
        [DataMember] public PhysicalDisk[] PhysicalDisks { get; set; }
    }
}
