/*
 * Inventory tree node for a cluster compute resource. The constructor sets the inherited sort
 * value to the cluster entry of SortOrderValue. It holds one resource pool reference ID and a list
 * of host reference IDs, and XmlIgnore keeps both out of XML serialization.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Utilities;
namespace Zalvitec.ixleVan.Facade.DTO
{
	[Serializable()]
	public class ClusterComputeResourceNodeDTO : InventoryNodeDTO, IResoucePoolContainer
	{
		public ClusterComputeResourceNodeDTO()
		{
			_sortValue = (int)SortOrderValue.ClusterComputeResource;
		}

		private List<string> _hostSystemVirtualizationObjectRefIDs = new List<string>();

		[XmlIgnore]
		public string ResourcePoolVirtualizationObjectRefID { get; set; }
		[XmlIgnore]
		public List<string> HostSystemVirtualizationObjectRefIDs
		{
			get { return _hostSystemVirtualizationObjectRefIDs; }
			// The setter replaces the whole list, and it accepts null.
			set { _hostSystemVirtualizationObjectRefIDs = value; }
		}
	}
}
