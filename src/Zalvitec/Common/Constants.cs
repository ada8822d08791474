/*
 * Defines string constants for virtual machine file extensions, name templates for inventory tree
 * nodes, environment variable names, a cancellation message and managed object type names. It also
 * defines DiskInformation, a serializable description of a disk with its volumes, each holding a
 * list of extents.
 */
namespace Zalvitec.Common
{
	using System;

	//See http://www.vmware.com/support/developer/vddk/vmx-vol.pdf for a great reference on files and entity naming.
	public class Constants
	{
		public const string VMWARE_CONFIGURATION_EXTENTION = ".vmx";
		public const string VMWARE_SNAPSHOT_STATE_EXTENTION = ".vmsn";
		public const string VMWARE_DISK_STUB_EXTENTION = ".vmdk";
		/// <summary>
		/// The flat, delta and rdm suffixes all end in the stub extension, so an EndsWith check
		/// against ".vmdk" alone also matches these files.
		/// </summary>
		public const string VMWARE_DISK_FLAT_EXTENTION = "-flat.vmdk";
		public const string VMWARE_DISK_SNAPSHOT_EXTENTION = "-delta.vmdk";
		public const string VMWARE_DISK_RDM_EXTENTION = "-rdm.vmdk";

		/// <summary>
		/// Composite format strings: string.Format(VMWARE_ESX_HOST_NODE_NAME_TEMPLATE, "x") yields
		/// "Host [x]".
		/// </summary>
		public const string VMWARE_VIRTUALCENTER_NODE_NAME_TEMPLATE = "VirtualCenter [{0}]";
		public const string VMWARE_ESX_HOST_NODE_NAME_TEMPLATE = "Host [{0}]";
		
		public const string ENVIRONMENT_VARIALBLE_VIX_LIBRARY = "VIX_LIBDIR";
		public const string MSG_CANCELLED = "The operation was cancelled.";

		public const string VMWARE_VIRTUAL_MACHINE_TYPE = "VirtualMachine";
		public const string VMWARE_RESOURCE_POOL_TYPE = "ResourcePool";
		public const string VMWARE_CLUSTER_COMPUTE_RESOURCE_TYPE = "ClusterComputeResource";
		public const string VMWARE_HOST_SYSTEM_TYPE = "HostSystem";
        public const string VMWARE_COMPUTE_RESOURCE_TYPE = "ComputeResource";
        public const string VMWARE_DATACENTER_TYPE = "Datacenter";
        public const string VMWARE_FOLDER_TYPE = "Folder";
        public const string VMWARE_VIRTUAL_APP_TYPE = "VirtualApp";
        public const string VMWARE_DATASTORE_TYPE = "Datastore";
		public const string VMWARE_DISTRIBUTED_VIRTUAL_PORTGROUP = "DistributedVirtualPortgroup";
		public const string VMWARE_NETWORK_TYPE = "Network";
		public const string VMWARE_DISTRIBUTED_VIRTUAL_SWITCH = "VmwareDistributedVirtualSwitch";
		public const string VMWARE_LICENSE_MANAGER_TYPE = "LicenseManager";
		public const string VMWARE_LICENSE_ASSIGNMENT_MANAGER_TYPE = "LicenseAssignmentManager";

        public const string ENVIRONMENT_VARIABLE_DDB_LIBRARY = "ddb_libdir";
        public const string ENVIRONMENT_VARIABLE_IXLEVAN_VERSION = "ddb_info";
	}

    /// <summary>
    /// Marked Serializable so that the object, together with its nested Volume and Extent lists,
    /// can go through binary serialization.
    /// </summary>
    [Serializable]
    public class DiskInformation
    {
        public DiskInformation()
        {
            // The constructors create empty lists, so Volumes and Extents are non-null after
            // construction, though their public setters still accept null.
            Volumes = new System.Collections.Generic.List<Volume>();
        }

        public int Number { get; set; }
        public string Name { get; set; }
        public long CapacityInKb { get; set; }
        public int PartitionType { get; set; }
        public Guid DiskId { get; set; }
        public string FriendlyName { get; set; }
        public System.Collections.Generic.List<Volume> Volumes { get; set; }
        public string Type { get; set; }
        public string VendorId { get; set; }
        public string ProductId { get; set; }

        [Serializable]
        public class Volume
        {
            public Volume()
            {
                Extents = new System.Collections.Generic.List<Extent>();
            }
            public string Name { get; set; }
            public string Mounts { get; set; }
            public System.Collections.Generic.List<Extent> Extents { get; set; }
        }

        [Serializable]
        public class Extent
        {
            public long Size { get; set; }
            public long Offset { get; set; }
        }
    }
}
