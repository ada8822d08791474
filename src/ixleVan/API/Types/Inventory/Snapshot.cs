/*
 * Serializable snapshot node that forms a tree through its Children list, with each node holding
 * its own reference ID and that of its virtual machine.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System;
using System.Runtime.Serialization;

namespace ixleVan.API.Types.Inventory
{
    [DataContract]
    public class Snapshot
    {
        #region Fields
        /// <summary>
        /// Initialized here, but a serializer that skips constructors and field initializers can
        /// leave it null, which the property guards against.
        /// </summary>
        private List<Snapshot> _children = new List<Snapshot>();
        #endregion Fields

        #region Public Properties

        [DataMember]
        public List<Snapshot> Children
        {
            get
            {
                // A null field yields a fresh empty list that is not stored, so adding to it
                // changes nothing on this snapshot.
                if (_children == null) return new List<Snapshot>();
                return _children;
            }
            set
            {
                // Null is ignored and the current children stay; any other list is copied item by
                // item, so later edits to the caller's list don't reach this snapshot.
                if (value == null) return;
                if (_children == null) _children = new List<Snapshot>();
                _children.Clear();
                foreach (Snapshot item in value)
                    _children.Add(item);
            }
        }

        [DataMember]
        public string VirtualMachineVirtualizationObjectRefID { get; set; }
        [DataMember]
        public bool Quiesced { get; set; }
        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string VirtualizationObjectRefID { get; set; }

        /// <summary>
        /// Not a DataMember, so it is not part of the serialized contract.
        /// </summary>
        public Guid ZalvitecID { get; set; }
        [DataMember]
        public object Tag { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Id { get; set; }
        #endregion Public Properties
    }
}
