/*
 * Immutable disk descriptor: the constructor alone sets name and index, and the private setters
 * still let DataContractSerializer fill them.
 */
using System.Runtime.Serialization;

namespace ixleVan.API.Types.Common
{
    [DataContract]
    public class HardDisk
    {
        public HardDisk(string diskName, int index)
        {
            DiskName = diskName;
            Index = index;
        }

        [DataMember]
        public string DiskName { get; private set; }

        [DataMember]
        public int Index { get; private set; }
    }
}
