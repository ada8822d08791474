/*
 * Carries the uuid, datastore Unix path, host type and host connection of a newly created target
 * VM as serializable event data.
 */
using System;

using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Common.Types;

namespace Zalvitec.Core.Replication
{
	[Serializable]
	public class VmTargetCreatedEventArgs : EventArgs
	{
		/// <summary>
		/// Copies each argument straight into its property without checks, so null values pass
		/// through unchanged.
		/// </summary>
		public VmTargetCreatedEventArgs(string uuid, string datastoreUnixPath, HostTypes hosttype, HostConnectionDTO hostConnection)
		{
			this.Uuid = uuid;
			this.DatastoreUnixPath = datastoreUnixPath;
			this.HostType = hosttype;
			this.HostConnection = hostConnection;
		}

		public string Uuid { get; set; }
		public string DatastoreUnixPath { get; set; }
		public HostTypes HostType { get; set; }
		public HostConnectionDTO HostConnection { get; set; }
	}
}
