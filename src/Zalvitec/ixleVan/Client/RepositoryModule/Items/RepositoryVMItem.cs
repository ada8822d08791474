/*
 * Holds one virtual machine row for a repository's VM list; only the name and host properties
 * carry ColumnHeader attributes, while the UUID and repository ID carry none.
 */
using System;
using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Items
{
	public class RepositoryVMItem
	{
		public string VMUUID { get; set; }
		public Guid RepositoryID { get; set; }

		[ColumnHeader("VM Name", 1)]
		public string VMName { get; set; }

		[ColumnHeader("Host", 2)]
		public string HostName { get; set; }

		public RepositoryVMItem(string vmUUID, string vmName, string hostName, Guid repositoryID)
		{
			VMUUID = vmUUID;
			VMName = vmName;
			HostName = hostName;
			RepositoryID = repositoryID;
		}
	}
}
