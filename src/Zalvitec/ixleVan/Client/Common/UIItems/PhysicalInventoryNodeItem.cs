/*
 * Tree node item for a physical inventory node that carries the node DTO, its host connection and
 * its licensed features. Images picks a 16x16 icon from the number and kind of licensed features.
 */
using System.Collections.Generic;


using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Client.Common.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.Licensing.CoreLibrary.WCF;
using Zalvitec.ixleVan.Client.Common.Properties;
using System.Windows.Forms;
using System.Drawing;
using Zalvitec.ixleVan.Facade.Licensing;

namespace Zalvitec.ixleVan.Client.Common.UIItems
{
	public class PhysicalInventoryNodeItem : INodeItem
	{
		#region Constructor

		public PhysicalInventoryNodeItem( IInventoryNode dto )
			: base()
		{
			// Only the DTO is set; HostConnectionDTO and LicensedFeatures stay null until
			// assigned.
			NodeDTO = dto;
		}

		#endregion

		#region Properies
		public WebServiceConnectionDTO PreferredConnection
		{
			get
			{
				// Exposes HostConnectionDTO, so it is null until that is set.
				return HostConnectionDTO;
			}
		}

		public IInventoryNode NodeDTO
		{
			get;
			set;
		}

		public PhysicalMachineConnectionDTO HostConnectionDTO
		{
			get;
			set;
		}

		/// <summary>
		/// No features shows the credentials icon, and 2 or 3 features show the combined icon. With
		/// 1 or more than 3 features, the first feature decides: Backup and PhysicalBackup show the
		/// backup icon, Replication shows the replication icon, and any other feature gives null.
		/// </summary>
		public Image Images
		{
			get
			{
				// If there is no licensed level at all.  Returns key icon on all items.
				if (LicensedFeatures == null || LicensedFeatures.Count == 0)
				{
					return Properties.Resources.Credentials16x16;
				}
				else if (LicensedFeatures.Count == 3)
				{
					return Properties.Resources.BackupReplicationLicense16x16;
				}
				else if (LicensedFeatures.Count == 2)
				{
					return Properties.Resources.BackupReplicationLicense16x16;
				}
				else
				{
					switch (LicensedFeatures[0].Feature)
					{
						case FeatureTypes.Backup:
							{
								return Properties.Resources.BackupLicense16x16;
							}
						case FeatureTypes.Replication:
							{
								return Properties.Resources.ReplicationLicense16x16;
							}
						case FeatureTypes.PhysicalBackup:
							{
								return Properties.Resources.BackupLicense16x16;
							}
					}
				}
				return null;
			}
		}

		public List<LicenseFeature> LicensedFeatures
		{
			get;
			set;
		}
		#endregion Public Properies
	}
}
