/*
 * Settings for deploying or reconfiguring a virtual appliance. They cover credentials, CPU and
 * memory sizing, datastores for the appliance and its scratch disk, host and network, an optional
 * file download location, power-on, and either DHCP or static IP and DNS values. It is a plain
 * property bag with no checks, so the static address fields sit alongside UseDHCP and are not
 * cleared by it.
 */
using System;
using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Facade.DTO
{
	[Serializable()]
	public class VADeploymentDTO : DTOBase
	{
		public string Password { get; set; }
		public string OriginalPassword { get; set; }
		public int CPUAllocation { get; set; }
		public long MemorySizeInMB { get; set; }
		/// <summary>
		/// Memory is given in megabytes but scratch disk size in kilobytes, so a 10 GB scratch disk
		/// is 10485760 here.
		/// </summary>
		public long ScratchDiskSizeInKB { get; set; }
		public bool UseVAForFLR { get; set; }
		public DatastoreDTO VADatastore { get; set; }
		public DatastoreDTO ScratchDiskdatastore { get; set; }
		public bool VAonHost { get; set; }
		public HostSystemNodeDTO SelectedHostNodeDTO { get; set; }
		public NetworkDTO SelectedNetwork { get; set; }
		public bool DownloadFile { get; set; }
		public string FileLocation { get; set; }
		public bool PowerOnVA { get; set; }
		public bool UseDHCP { get; set; }
		public string NetMask { get; set; }
		public string StaticIP { get; set; }
		public string GateWay { get; set; }
		public bool UseStaticDNS { get; set; }
		public string PrimaryDNS { get; set; }
		public string SecondaryDNS { get; set; }
		public string Domain { get; set; }
		public string Search { get; set; }
		public string MemoryType { get; set; }
		public bool ReplicationVA { get; set; }
		public bool ReconfigVA { get; set; }
		public string VAName { get; set; }
		public string IPAddress { get; set; }
		public bool IPAddressOverriden { get; set; }
		public string VirtualMachineUUID { get; set; }

        public VADeploymentDTO() { }

        public VADeploymentDTO(Guid id): base(id) { }
	}
}
