/*
 * Holds a virtual machine's state as read from the VIM API. It is filled in one call at a time
 * through two Add overrides, and each passes the item to the base entity first. Add(VimEntity)
 * links related entities: it keeps every distinct datastore and network, but only the first host
 * and the first current snapshot. Add(DynamicProperty) maps property values by name into fields.
 * For arrays of DynamicData, it sorts cloned entries into device, layout and snapshot-tree lists
 * by their type. The nested QuerySpecs tells a retrieval which type, property names and reference
 * paths to request, and those names are the ones Add tests.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Vmware.Vim20;
using System.ComponentModel;

namespace Zalvitec.Vmware.Vim
{
    [Category("Zalvitec")]
    public class VirtualMachineEntity : VimEntity
    {
        /// <summary>
        /// Set by Add when the first HostSystemEntity arrives, or through the public setter. It
        /// stays null until then.
        /// </summary>
        HostSystemEntity _Host;
        List<DatastoreEntity> _Datastores;
        /// <summary>
        /// Holds the first VirtualMachineSnapshotEntity passed to Add. Later ones are ignored while
        /// this is non-null.
        /// </summary>
        VirtualMachineSnapshotEntity _CurentSnapshot;
        List<NetworkEntity> _Networks;

        /// <summary>
        /// Add(DynamicProperty) appends to the device and layout lists below and never clears them.
        /// A DynamicData array delivered twice therefore leaves duplicate entries.
        /// </summary>
        List<VirtualDisk> _Disks;
        List<Zalvitec.Vmware.Vim20.VirtualMachineFileLayoutDiskLayout> _DiskFileLayouts;
        List<Zalvitec.Vmware.Vim20.VirtualMachineFileLayoutSnapshotLayout> _SnapshotFileLayouts;
        List<VirtualEthernetCard> _NetworkCards;
        List<VirtualSCSIController> _ScsiControllers;

        string _State;
        string _ConnectionState;
        DatastorePath _ConfigPath;
        string _Uuid;
        string[] _ConfigFiles;
        string _SwapFile;
        string[] _LogFiles;
        string[] _DisabledMethods;
        string _LogDirectory;
        string _SuspendDirectory;
        string _SnapshotDirectory;
        string _GuestIP;
        string _GuestFullName;
        string _GuestId;
        VirtualMachineSnapshotTree _RootSnapshot;
        bool _IsTemplate;

        public VirtualMachineEntity()
            : base()
        {
            _Disks = new List<VirtualDisk>();
            _DiskFileLayouts = new List<VirtualMachineFileLayoutDiskLayout>();
            _SnapshotFileLayouts = new List<VirtualMachineFileLayoutSnapshotLayout>();
            _Networks = new List<NetworkEntity>();
            _NetworkCards = new List<VirtualEthernetCard>();
            _ScsiControllers = new List<VirtualSCSIController>();
            _Datastores = new List<DatastoreEntity>();

            // Strings and arrays start empty so their getters return non-null before any property
            // arrives. _GuestFullName, _GuestId, _Host, _CurentSnapshot and _RootSnapshot are left
            // null, and _IsTemplate is false.
            _State = string.Empty;
            _ConnectionState = string.Empty;
            _SwapFile = string.Empty;
            _ConfigFiles = new string[0];
            _LogFiles = new string[0];
            _DisabledMethods = new string[0];
            _Uuid = string.Empty;
            _LogDirectory = string.Empty;
            _SuspendDirectory = string.Empty;
            _SnapshotDirectory = string.Empty;
            _GuestIP = string.Empty;
        }

        public HostSystemEntity Host
        {
            get
            {
                return _Host;
            }
            set
            {
                _Host = value;
            }
        }

        public string State
        {
            get { return _State; }
            // A null assignment is stored as an empty string, so State never returns null.
            // ConnectionState and SwapFile follow the same rule.
            set { _State = value ?? string.Empty; }
        }

        public string ConnectionState
        {
            get { return _ConnectionState; }
            set { _ConnectionState = value ?? string.Empty; }
        }

        public IList<DatastoreEntity> Datastores
        {
            get
            {
                // Returns a read-only wrapper over the live list, so datastores added later
                // through Add show up in it. There is no setter, so Add is the only way to fill
                // it.
                return _Datastores.AsReadOnly();
            }
        }
        
        public DatastorePath ConfigPath
        {
            get { return _ConfigPath; }
            // Within this class, only Add(DynamicProperty) assigns this, from
            // config.files.vmPathName.
            private set { _ConfigPath = value; }
        }

        public VirtualMachineSnapshotEntity CurentSnapshot
        {
            get
            {
                return _CurentSnapshot;
            }
            set
            {
                _CurentSnapshot = value;
            }
        }

        public string[] ConfigFiles
        {
            get { return _ConfigFiles; }
            // Null becomes an empty array. Add relies on this, because its as-cast yields null
            // when the value is not a string[].
            set { _ConfigFiles = value ?? new string[0]; }
        }

        public string[] LogFiles
        {
            get { return _LogFiles; }
            set { _LogFiles = value ?? new string[0]; }
        }

        public string SwapFile
        {
            get { return _SwapFile; }
            set { _SwapFile = value ?? string.Empty; }
        }

        public IList<VirtualDisk> Disks
        {
            get { return _Disks.AsReadOnly(); }
            // Copies the given sequence into a fresh list, so later changes to the caller's
            // collection do not show through. A null value throws from the List constructor.
            set { _Disks = new List<VirtualDisk>(value); }
        }
        
        public IList<Zalvitec.Vmware.Vim20.VirtualMachineFileLayoutDiskLayout> DiskFileLayouts
        {
            get { return _DiskFileLayouts.AsReadOnly(); }
            set { _DiskFileLayouts = new List<VirtualMachineFileLayoutDiskLayout>(value); }
        }

        public IList<Zalvitec.Vmware.Vim20.VirtualMachineFileLayoutSnapshotLayout> SnapshotFileLayouts
        {
            get { return _SnapshotFileLayouts.AsReadOnly(); }
            set { _SnapshotFileLayouts = new List<VirtualMachineFileLayoutSnapshotLayout>(value); }
        }

        public IList<NetworkEntity> Networks
        {
            get { return _Networks.AsReadOnly(); }
        }

        public string[] DisabledMethods
        {
            get { return _DisabledMethods; }
            // Unlike ConfigFiles and LogFiles, null is stored as is. This can return null after
            // Add sees a value that is not a string[].
            set { _DisabledMethods = value; }
        }

        public string Uuid
        {
            get { return _Uuid; }
            // This setter and the directory and GuestIP setters below keep null. The empty-string
            // defaults from the constructor can therefore be replaced by null.
            set { _Uuid = value; }
        }

        public string LogDirectory
        {
            get { return _LogDirectory; }
            set { _LogDirectory = value; }
        }

        public string SuspendDirectory
        {
            get { return _SuspendDirectory; }
            set { _SuspendDirectory = value; }
        }

        public string SnapshotDirectory
        {
            get { return _SnapshotDirectory; }
            set { _SnapshotDirectory = value; }
        }

        public string GuestIP
        {
            get { return _GuestIP; }
            set { _GuestIP = value; }
        }

        public VirtualMachineSnapshotTree RootSnapshot
        {
            get { return _RootSnapshot; }
            set { _RootSnapshot = value; }
        }

        public IList<Zalvitec.Vmware.Vim20.VirtualEthernetCard> NetworkCards
        {
            // There is no setter. Only Add(DynamicProperty) fills this, from DynamicData arrays.
            get { return _NetworkCards.AsReadOnly(); }
        }

        public IList<VirtualSCSIController> ScsiControllers
        {
            get { return _ScsiControllers.AsReadOnly(); }
        }

        public bool IsTemplate
        {
            get { return _IsTemplate; }
            set { _IsTemplate = value; }
        }

        /// <summary>
        /// Gets or sets the guest full name.
        /// </summary>
        /// <value>The guest full name.</value>
        public string GuestFullName
        {
            get { return _GuestFullName; }
            set { _GuestFullName = value; }
        }

        /// <summary>
        /// Gets or sets the guest id.
        /// </summary>
        /// <value>The guest id.</value>
        public string GuestId
        {
            get { return _GuestId; }
            set { _GuestId = value; }
        }

        /// <summary>
        /// Records a relation to another entity. The branch is chosen by the runtime type of
        /// vimEntity, and repeated or extra entities are dropped.
        /// </summary>
        protected internal override void Add(VimEntity vimEntity)
        {
            // The base class handles the entity first; the chain below then records the relation
            // on this side.
            base.Add(vimEntity);

            // A datastore that is already in the list matches no later branch, because those
            // branches test other types, so duplicates are dropped.
            if(vimEntity as DatastoreEntity != null && !_Datastores.Contains(vimEntity as DatastoreEntity))
            {
                _Datastores.Add(vimEntity as DatastoreEntity);
            }

            else if (vimEntity as HostSystemEntity != null && Host == null)
            {
                // Only the first host is kept. This VM is then passed to the host's Add, and that
                // happens once, because Host is no longer null on later calls.
                Host = vimEntity as HostSystemEntity;
                Host.Add(this);
            }

            else if (vimEntity as VirtualMachineSnapshotEntity != null && CurentSnapshot == null)
            {
                // Later snapshots are ignored once one is set.
                CurentSnapshot = vimEntity as VirtualMachineSnapshotEntity;
            }

            else if (vimEntity as NetworkEntity != null
                && !_Networks.Contains(vimEntity as NetworkEntity))
            {
                
                // Contains compares by equality, so a network already listed is not added again.
                _Networks.Add((vimEntity as NetworkEntity));
            }
           
        }

        /// <summary>
        /// Adds the specified dynamic property.
        /// </summary>
        /// <param name="property">The dynamic property.</param>
        protected internal override void Add(DynamicProperty property)
        {
            // Base handling runs first for every property, including names this class does not
            // test.
            base.Add(property);

            IList<DynamicData> dynamicData;

            // Any array whose element type derives from DynamicData goes through this branch
            // regardless of the property name. Each entry is then routed by its runtime type.
            if (property.val is Array
                && property.val.GetType().GetElementType().IsSubclassOf(typeof(DynamicData)))
            {
                // RootSnapshot is cleared whenever such an array arrives, and it is set again only
                // if this array holds a VirtualMachineSnapshotTree. Its value therefore reflects
                // the last DynamicData array delivered.
                RootSnapshot = null;

                // Array covariance lets an array of any reference subtype of DynamicData be viewed
                // as DynamicData[] without copying.
                dynamicData = property.val as DynamicData[];

                if(dynamicData == null)
                {
                    return;
                }

                foreach (DynamicData dynamicDataEntry in dynamicData)
                {
                    // The first matching type test wins, so each entry lands in at most one list.
                    // Entries of any other type are skipped, and each stored entry is a Clone of
                    // the received object.
                    if (dynamicDataEntry is Zalvitec.Vmware.Vim20.VirtualDisk)
                    {
                       
                        _Disks.Add(Clone(dynamicDataEntry) as Zalvitec.Vmware.Vim20.VirtualDisk);
                    }
                    else if (dynamicDataEntry is Zalvitec.Vmware.Vim20.VirtualMachineFileLayoutDiskLayout)
                    {
                       
                        _DiskFileLayouts.Add(Clone(dynamicDataEntry) as VirtualMachineFileLayoutDiskLayout);
                    }
                    else if (dynamicDataEntry is VirtualMachineFileLayoutSnapshotLayout)
                    {
                     
                        _SnapshotFileLayouts.Add(Clone(dynamicDataEntry) as VirtualMachineFileLayoutSnapshotLayout);
                    }
                    else if (dynamicDataEntry is VirtualMachineSnapshotTree)
                    {
                        // When the array holds several trees, the last one wins.
                        RootSnapshot = Clone(dynamicDataEntry) as VirtualMachineSnapshotTree;
                    }
                    else if (dynamicDataEntry is VirtualEthernetCard)
                    {
                       
                        _NetworkCards.Add(Clone(dynamicDataEntry) as VirtualEthernetCard);
                    }
                    else if (dynamicDataEntry is VirtualSCSIController)
                    {
                        _ScsiControllers.Add(Clone(dynamicDataEntry) as VirtualSCSIController);
                    }
                }
            }
            else if (property.name == "runtime.powerState")
            {
                // ToString stores the value as text whatever its runtime type.
                State = property.val.ToString();
            }
            else if (property.name == "runtime.connectionState")
            {
                ConnectionState = property.val.ToString();
            }
            else if (property.name == "config.files.vmPathName")
            {
                // DatastorePath parses the path text, and the result goes through the private
                // setter.
                ConfigPath = new DatastorePath(property.val.ToString());
            }
            else if (property.name == "layout.configFile")
            {
                // The as-cast yields null for any type other than string[], and the setter turns
                // that null into an empty array.
                ConfigFiles = property.val as string[];
            }
            else if (property.name == "layout.swapFile")
            {
                SwapFile = property.val as string;
            }
            else if (property.name == "layout.logFile")
            {
                LogFiles = property.val as string[];
            }
            else if (property.name == "disabledMethod")
            {
                DisabledMethods = property.val as string[];
            }
            else if (property.name == "config.uuid")
            {
                Uuid = property.val as string;
            }
            else if (property.name == "config.files.logDirectory")
            {
                LogDirectory = property.val as string;
            }
            else if (property.name == "config.files.snapshotDirectory")
            {
                SnapshotDirectory = property.val as string;
            }
            else if (property.name == "config.files.suspendDirectory")
            {
                SuspendDirectory = property.val as string;
            }
            else if (property.name == "guest.ipAddress")
            {
                GuestIP = property.val as string;
            }
            else if (property.name == "config.template")
            {
                // The unboxing cast needs a boxed bool. A null or non-bool value throws.
                IsTemplate = (bool)property.val;
            }
            else if (property.name == "config.guestFullName")
            {
                GuestFullName = property.val as string;
            }
            else if (property.name == "config.guestId")
            {
                GuestId = property.val as string;
            }
        }

        /// <summary>
        /// Returns a new, empty VirtualMachineEntity, so the base factory yields this subtype.
        /// </summary>
        protected override VimEntity CreateInstance()
        {
            return new VirtualMachineEntity();
        }
  
        /// <summary>
        /// Describes how to fetch VirtualMachine objects. The new modifier hides the base class's
        /// nested QuerySpecs, so VirtualMachineEntity.QuerySpecs names this one.
        /// </summary>
        public new class QuerySpecs : VimEntityQuerySpecs
        {
            public override string Type
            {
                get
                {
                    return "VirtualMachine";
                }
            }

            /// <summary>
            /// Names the four reference properties whose targets Add(VimEntity) links: datastore,
            /// host, current snapshot and network.
            /// </summary>
            public override SelectionSpec[] GetSelections()
            {
               
                return new SelectionSpec[] 
                {
                    CreateSelectionSpec("datastore"),
                    CreateSelectionSpec("runtime.host"),
                    CreateSelectionSpec("snapshot.currentSnapshot"),
                    CreateSelectionSpec("network")
                };
              
            }

            /// <summary>
            /// Lists the same four entity types as GetSelections, in the same order.
            /// </summary>
            public override VimEntityQuerySpecs[] GetNextLevelDependents()
            {
                
                return new VimEntityQuerySpecs[] 
                { 
                    new DatastoreEntity.QuerySpecs(),
                    new HostSystemEntity.QuerySpecs(),
                    new VirtualMachineSnapshotEntity.QuerySpecs(),
                    new NetworkEntity.QuerySpecs()
                };
               
            }

            /// <summary>
            /// Each traversal follows one reference property and nests the target type's own
            /// selections, so retrieval can continue from the object it reaches. The snapshot
            /// spec's selections are empty, so that path stops there.
            /// </summary>
            public override SelectionSpec[] GetTraversals()
            {
                return new TraversalSpec[] 
                { 
                   CreateTraversalSpec("datastore", new DatastoreEntity.QuerySpecs().GetSelections()),
                   CreateTraversalSpec("runtime.host", new HostSystemEntity.QuerySpecs().GetSelections()),
                   CreateTraversalSpec("snapshot.currentSnapshot", new VirtualMachineSnapshotEntity.QuerySpecs().GetSelections()),
                   CreateTraversalSpec("network", new NetworkEntity.QuerySpecs().GetSelections())
                };
            }

            /// <summary>
            /// Every name tested by name in Add(DynamicProperty) appears here. Array-valued
            /// properties such as config.hardware.device are matched by element type rather than by
            /// name. Name and parent are not tested in this class and reach only base.Add.
            /// </summary>
            public override string[] GetPropertyNames()
            {
                return new String[]
                {
                    "datastore",
                    "disabledMethod",
                    "config.files.logDirectory",
                    "config.files.snapshotDirectory",
                    "config.files.suspendDirectory",
                    "config.files.vmPathName",
                    "config.guestFullName",
                    "config.guestId",
                    "config.hardware.device",
                    "config.template",
                    "config.uuid",
                    "guest.ipAddress",
                    "layout.configFile",
                    "layout.swapFile",
                    "layout.logFile",
                    "layout.disk",
                    "layout.snapshot",
                    "name",
                    "network",
                    "parent",
                    "runtime.powerState",
                    "runtime.connectionState",
                    "runtime.host",
                    "snapshot.currentSnapshot",
                    "snapshot.rootSnapshotList"
                };
            }
        }
    }
}
