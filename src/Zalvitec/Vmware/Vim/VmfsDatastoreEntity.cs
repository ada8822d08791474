/*
 * Extends the datastore entity with VMFS details taken from the info property. Add lets the base
 * class handle each property first. When info holds a VmfsDatastoreInfo, Add copies the capacity,
 * UUID, version, block size, major version and upgradable flag from its vmfs part.
 */
using System;
using Zalvitec.Vmware.Vim20;

namespace Zalvitec.Vmware.Vim
{
    public class VmfsDatastoreEntity : DatastoreEntity
    {
        string _Uuid;
        string _Version;
        int _BlockSizeMb;
        int _MajorVersion;
        bool _VmfsUpgradable;

        public string Uuid
        {
            get { return _Uuid; }
            set { _Uuid = value; }
        }

        public string Version
        {
            get { return _Version; }
            set { _Version = value; }
        }

        public int BlockSizeMb
        {
            get { return _BlockSizeMb; }
            set { _BlockSizeMb = value; }
        }

        public int MajorVersion
        {
            get { return _MajorVersion; }
            set { _MajorVersion = value; }
        }

        public bool VmfsUpgradable
        {
            get { return _VmfsUpgradable; }
            set { _VmfsUpgradable = value; }
        }

        protected override VimEntity CreateInstance()
        {
            // Returns this subtype, so the base factory yields a VmfsDatastoreEntity.
            return new VmfsDatastoreEntity();
        }

        protected internal override void Add(DynamicProperty property)
        {
            base.Add(property);

            if(property.name == "info")
            {
                VmfsDatastoreInfo dsInfo = property.val as VmfsDatastoreInfo;

                // An info value of any other type is left to the base class. The VMFS fields then
                // keep their defaults: null strings, zero and false.
                if(dsInfo != null)
                {
                    Capacity = dsInfo.vmfs.capacity;
                    Uuid = dsInfo.vmfs.uuid;
                    Version = dsInfo.vmfs.version;
                    BlockSizeMb = dsInfo.vmfs.blockSizeMb;
                    MajorVersion = dsInfo.vmfs.majorVersion;
                    VmfsUpgradable = dsInfo.vmfs.vmfsUpgradable;
                }
            }
        }
    }
}
