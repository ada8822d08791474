/*
 * Serializable data holder for mounting a disk: endpoint port and address, stub and base flat file
 * names, object reference, snapshot name, transport method, temporary directory and timeout,
 * credentials, a device parameter and the target type. It has no logic of its own, and the Guid
 * constructor hands the id to DTOBase.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.DTO
{
	[Serializable]
	public class DiskMountDTO : DTOBase
	{
		public DiskMountDTO()
		{
		}

		public DiskMountDTO(Guid id)
			: base(id)
		{
		}

		public DateTime AliveTime { get; set; }

		public string Port { get; set; }

		public string Address { get; set; }

		public string StubFileName { get; set; }

		public string BaseFlatFileName { get; set; }

		public string ConnectionVersion { get; set; }

		public string MoRef { get; set; }

		public string SnapshotName { get; set; }

		public int TransportMethod { get; set; }

		public string VixTmpDir { get; set; }

		public int VixTimeoutInSeconds { get; set; }

		public string Username { get; set; }

		public string Password { get; set; }

		public string DeviceCommandParameter { get; set; }

		public TargetTypes TargetType { get; set; }

		public string VirtualApplianceUuid { get; set; }
	}
}
