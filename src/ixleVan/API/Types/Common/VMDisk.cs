/*
 * Serializable description of one virtual disk: where it sits on its controller bus, the datastore
 * holding it, its file names, size, type and mode.
 */
using System.ServiceModel;
using System.Runtime.Serialization;

namespace ixleVan.API.Types.Common
{
    [DataContract]
    public class VMDisk
    {
        #region Members
        /// <summary>
        /// BusAddress is kept as text beside the separate numeric BusNumber and UnitNumber, and
        /// nothing here keeps them in step.
        /// </summary>
        [DataMember]
        public string BusAddress { get; set; }
        [DataMember]
        public int BusNumber { get; set; }
        [DataMember]
        public int UnitNumber { get; set; }
        [DataMember]
        public bool ThinProvisioned { get; set; }
        [DataMember]
        public string DatastoreVirtualizationObjectRefID { get; set; }
        [DataMember]
        public string DatastoreID { get; set; }
        [DataMember]
        public string FriendlyName { get; set; }
        [DataMember]
        public string FlatFileName { get; set; }
        [DataMember]
        public string StubFileName { get; set; }
        [DataMember]
        public string SCSIID { get; set; }
        /// <summary>
        /// Capacity is in kilobytes and held as a long, so sizes past int.MaxValue kilobytes (about
        /// 2 TB) still fit.
        /// </summary>
        [DataMember]
        public long CapacityInKB { get; set; }
        [DataMember]
        public VMDiskTypes DiskType { get; set; }
        [DataMember]
        public VMVirtualDiskMode DiskMode { get; set; }
        [DataMember]
        public int DeviceKey { get; set; }
        #endregion
    }
}
