using System.Collections.Generic;
using System.Drawing;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Client.Common.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Licensing;
using Zalvitec.Licensing.CoreLibrary.WCF;

namespace Zalvitec.ixleVan.Client.Common.UIItems
{
	/// <summary>
	/// A virtual inventory node in the trees, with the connections (vCenter, host) it is reached through.
	/// </summary>
	public class InventoryNodeItem : INodeItem
	{
		public InventoryNodeItem(IInventoryNode dto)
		{
			NodeDTO = dto;
		}

		public IInventoryNode NodeDTO { get; set; }

		public VcConnectionDTO VcConnectionDTO { get; set; }

		public HostConnectionDTO HostConnectionDTO { get; set; }

		/// <summary>
		/// The vCenter's connection if the node is reached through one, else the host's.
		/// </summary>
		public WebServiceConnectionDTO PreferredConnection
		{
			get
			{
				if (VcConnectionDTO != null)
				{
					return VcConnectionDTO;
				}
				return HostConnectionDTO;
			}
		}

		public List<LicenseFeature> LicensedFeatures { get; set; }

		public Image Images
		{
			get
			{
				if (LicensedFeatures == null || LicensedFeatures.Count == 0)
				{
					return Properties.Resources.Credentials16x16;
				}
				if (LicensedFeatures.Count > 1)
				{
					return Properties.Resources.BackupReplicationLicense16x16;
				}
				switch (LicensedFeatures[0].Feature)
				{
					case FeatureTypes.Replication:
					case FeatureTypes.EsxReplication:
						return Properties.Resources.ReplicationLicense16x16;
					default:
						return Properties.Resources.BackupLicense16x16;
				}
			}
		}
	}
}
