/*
 * View-model classes that wrap restore DTOs for data-bound grids. GridRoot is a binding list of
 * GridVM rows. Each GridVM pairs a virtual machine with its repository and holds its root
 * savepoints, and each GridRootSavepoint holds its child GridSavepoint rows, which gives a
 * three-level tree. GridSavepoint exposes savepoint fields marked with ColumnHeader attributes.
 * The destination and network edit classes wrap a RestoreSavePointDTO whose setters write straight
 * through to the DTO, and GridVMDisk and GridVMNetwork do the same for a disk's datastore and an
 * adapter's network.
 */
using System;
using System.ComponentModel;
using Zalvitec.ixleVan.Facade.DTO;
using System.Globalization;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.UI_Items
{
    /// <summary>
    /// Adds nothing to BindingList, so adding or removing rows raises ListChanged for bound grids.
    /// </summary>
    public class GridRoot : BindingList<GridVM>
    {
         public GridRoot():base()
        {
        }
    }

    public class GridVM
    {
        /// <summary>
        /// Starts as an empty list, so RootSavePoints is not null unless a caller assigns null.
        /// </summary>
        private BindingList<GridRootSavepoint> _rootSpts = new BindingList<GridRootSavepoint>();

        /// <summary>
        /// Neither argument is checked; Name and RepositoryName dereference VM and Repository when
        /// read, so null values throw only when a grid reads them.
        /// </summary>
        public GridVM(VirtualMachineNodeDTO vmDTO, RepositoryDTO repo)
            : base()
        {
            VM = vmDTO;
            Repository = repo;
        }

        #region data-bound properties

        public string Name
        {
            get { return VM.Name; }
        }

        public string RepositoryName
        {
            get { return Repository.Name; }
        }
        #endregion 


        public VirtualMachineNodeDTO VM { get; set; }

        public RepositoryDTO Repository { get; set; }

        public BindingList<GridRootSavepoint> RootSavePoints
        {
            get { return _rootSpts; }
            set { _rootSpts = value; }
        }
    }

    public class GridSavepoint
    {
        public GridSavepoint(SavePointDTO spDTO)
        {
            DTO = spDTO;
        }

        /// <summary>
        /// This is a virtual prop because the Root GridSavepoint class derives from this one, and has its own definitions.
        /// </summary>
        public virtual bool Check { get; set; }

        #region data-bound properties
        [ColumnHeader("Virtual Machine", 1, 100)]
        public string Name
        {
            get { return DTO.MachineName; }
        }

        /// <summary>
        /// Appends " MB" to the default string form of the size.
        /// </summary>
        [ColumnHeader("Original Size (MB)", 2, 100)]
        public string Original
        {
            get { return DTO.SizeInMbOriginal + " MB"; }
        }

        [ColumnHeader("Created On", 3, 130)]
        public DateTime Started
        {
            get { return DTO.StartTime; }
        }

        /// <summary>
        /// Shows "Full" when no space-saving technology is set, otherwise the enum member's name.
        /// </summary>
        [ColumnHeader("Type", 4, 70)]
        public string SpaceSavingTechTypeID
        {
            get
            {
                SpaceSavingTechnologyTypes type = DTO.SpaceSavingTechTypeID;
                return ((type == SpaceSavingTechnologyTypes.None) ?  "Full" : DTO.SpaceSavingTechTypeID.ToString());
            }
        }

        [ColumnHeader("Source Host", 5, 100)]
        public string Repository
        {
            get { return DTO.InventorySourceName; }
        }
        #endregion

        #region properties
        /// <summary>
        /// String form of the DTO's ID.
        /// </summary>
        public string ID
        {
            get { return DTO.ID.ToString(); }
        }

        public SavePointDTO DTO { get; set; }
        #endregion
    }

    public class GridRootSavepoint : GridSavepoint
    {
        private BindingList<GridSavepoint> _spts = new BindingList<GridSavepoint>();

        /// <summary>
        /// The base constructor has already stored spDTO, so this assignment sets the same value
        /// again.
        /// </summary>
        public GridRootSavepoint(SavePointDTO spDTO) : base(spDTO)
        {
            DTO = spDTO;
        }

        #region properties
        /// <summary>
        /// Nullable, so a savepoint whose DTO has no root ID reports null.
        /// </summary>
        public Guid? RootSavePointID
        {
            get { return DTO.RootSavePointID; }
        }
        #endregion

        #region member overrides
        /// <summary>
        /// Because Check is virtual, reads and writes through either type reach this override's own
        /// storage.
        /// </summary>
        public override bool Check { get; set; }
        #endregion

        /// <summary>
        /// Child savepoint rows under this root; starts empty.
        /// </summary>
        public BindingList<GridSavepoint> SavePoints
        {
            get { return _spts; }
            set { _spts = value; }
        }

    }

    /// <summary>
    /// RestoreAs, DestinationHost and PrimaryDatastore write directly into the wrapped
    /// RestoreSavePointDTO, while Destination and PrimaryDatastoreName are stored only on this
    /// object.
    /// </summary>
    public class GridSavePointDestinationEdit
    {
        private BindingList<GridVMDisk> _disks = new BindingList<GridVMDisk>();

        public GridSavePointDestinationEdit(RestoreSavePointDTO spDTO)
        {
            DTO = spDTO;
        }

        #region data-bound properties
        public string Name
        {
            get { return DTO.SavePoint.MachineName; }
        }

        /// <summary>
        /// Formatted with the current culture and, unlike GridSavepoint.Original, without a unit
        /// suffix.
        /// </summary>
        public string Original
        {
            get { return DTO.SavePoint.SizeInMbOriginal.ToString(CultureInfo.CurrentCulture); }
        }

        /// <summary>
        /// Date only, in the current culture's short date format.
        /// </summary>
        public string Started
        {
            get { return DTO.SavePoint.StartTime.ToShortDateString(); }
        }

        public string RestoreAs
        {
            get { return DTO.MachineName; }
            set { DTO.MachineName = value; }
        }

        public string Destination { get; set; }

        public HostSystemNodeDTO DestinationHost
        {
            get { return DTO.RestoreTargetHost; }
            set { DTO.RestoreTargetHost = value; }
        }

        public BindingList<GridVMDisk> Disks
        {
            get { return _disks; }
            set { _disks = value; }
        }

        public string PrimaryDatastoreName { get; set; }
        
        public DatastoreDTO PrimaryDatastore
        {
            get { return DTO.PrimaryDatastore;  }
            set { DTO.PrimaryDatastore = value; }
        }

        #endregion

        #region properties
        public RestoreSavePointDTO DTO { get; set; }
        #endregion

    }

    public class GridSavePointNetworkEdit
    {
        private BindingList<GridVMNetwork> _networks = new BindingList<GridVMNetwork>();

        public GridSavePointNetworkEdit(RestoreSavePointDTO spDTO)
        {
            DTO = spDTO;
        }

        #region data-bound properties
        public string Name
        {
            get { return DTO.SavePoint.MachineName; }
        }

        public string Original
        {
            get { return DTO.SavePoint.SizeInMbOriginal.ToString(CultureInfo.CurrentCulture); }
        }

        public string Started
        {
            get { return DTO.SavePoint.StartTime.ToShortDateString(); }
        }

        public string RestoreAs
        {
            get { return DTO.MachineName; }
            set { DTO.MachineName = value; }
        }

        /// <summary>
        /// Read from RestoreTargetHost on each get, so it throws while no target host is set.
        /// </summary>
        public string Destination
        {
            get { return DTO.RestoreTargetHost.Name; }
        }

        public HostSystemNodeDTO DestinationHost
        {
            get { return DTO.RestoreTargetHost; }
            set { DTO.RestoreTargetHost = value; }
        }

        public BindingList<GridVMNetwork> Networks
        {
            get { return _networks; }
            set { _networks = value; }
        }

        #endregion

        #region properties
        public RestoreSavePointDTO DTO { get; set; }
        #endregion

    }

    public class GridVMDisk
    {
        /// <summary>
        /// Rows start disabled; only callers change Enabled.
        /// </summary>
        public GridVMDisk(RestoreDisk disk)
        {
            Disk = disk;
            Enabled = false;
        }

        #region properties
        public RestoreDisk Disk { get; set; }
        public bool Enabled { get; set; }
        #endregion

        #region data-bound props
        public string Name
        {
            get { return Disk.DiskEntry; }
        }

        /// <summary>
        /// Stored on this row only; it is not written to the disk.
        /// </summary>
        public string RestoreToDatastoreName { get; set; }

        /// <summary>
        /// Reads and writes the wrapped disk's datastore directly.
        /// </summary>
        public DatastoreDTO HostDatastore
        {
            get { return Disk.DiskDatastore; }
            set { Disk.DiskDatastore = value; }
        }
        #endregion
    }

    public class GridVMNetwork
    {
        public GridVMNetwork(RestoreAdapter adapter)
        {
            Adapter = adapter;
        }

        #region properties
        public RestoreAdapter Adapter { get; set; }
        #endregion

        public string Description { get; set; }

        #region data-bound
        public string AdapterName
        {
            // Goes through Adapter.VMAdapter, so both must be set before a grid reads this.
            get { return Adapter.VMAdapter.Name; }
        }

        /// <summary>
        /// Stored on this row only; unlike HostNetwork, it is not written to the adapter.
        /// </summary>
        public string RestoreToNetworkName { get; set; }

        public NetworkDTO HostNetwork
        {
            get { return Adapter.AdapterNetwork; }
            set { Adapter.AdapterNetwork = value; }
        }
        #endregion
    }
}
