/*
 * Serializable description of one virtual machine, holding its states, parent host, guest and
 * storage paths, file lists and snapshot tree. The two file list properties copy into and out of
 * private lists, so arrays read or written through them are never shared with the entity.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Zalvitec.ixleVan.Facade.DTO;
using ixleVan.API.Types.Common;

namespace ixleVan.API.Types.Inventory
{
    [DataContract]
    public class VMEntity : Entity, IPowerable
    {
        [DataMember]
        public VMConnectionStates ConnectionState { get; set; }

        [DataMember]
        public PowerStates PowerState { get; set; }

        [DataMember]
        public HostEntity ParentHostSystem { get; set; }

        [DataMember]
        public string UUID { get; set; }

        [DataMember]
        public bool Quiesce { get; set; }

        [DataMember]
        public bool IsVssEnabled { get; set; }

        [DataMember]
        public string LogDirectory { get; set; }

        [DataMember]
        public string SnapshotDirectory { get; set; }

        [DataMember]
        public string SuspendDirectory { get; set; }

        [DataMember]
        public string VMPathName { get; set; }

        [DataMember]
        public string GuestFullName { get; set; }

        [DataMember]
        public string GuestID { get; set; }

        /// <summary>
        /// Starts empty for instances created with new. The getter's null check covers deserialized
        /// instances, where initializers do not run.
        /// </summary>
        private List<string> _diskFiles = new List<string>();
        [DataMember]
        public string[] DiskFiles
        {
            get { return this._diskFiles == null ? new string[0] : this._diskFiles.ToArray(); }
            set
            {
                // Null is ignored and leaves the previous list in place; a non-null array is
                // copied.
                if (value != null)
                    this._diskFiles = new List<string>(value);
            }
        }

        /// <summary>
        /// Follows the same rules as _diskFiles.
        /// </summary>
        private List<string> _configFiles = new List<string>();
        [DataMember]
        public string[] ConfigFiles
        {
            get { return this._configFiles == null ? new string[0] : this._configFiles.ToArray(); }
            set
            {
                if (value != null)
                    this._configFiles = new List<string>(value);
            }
        }

        [DataMember]
        public Snapshot RootSnapshot { get; set; }

        [DataMember]
        public string VMConfigVersion { get; set; }

        [DataMember]
        public string VMConfigName { get; set; }
    }
}
