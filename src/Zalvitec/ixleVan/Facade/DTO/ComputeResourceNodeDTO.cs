/*
 * Inventory node for a single compute resource. The constructor sets the inherited sort value to
 * the compute-resource entry. One host reference ID and one resource pool reference ID are kept
 * out of XML.
 */
using System;
using System.Xml.Serialization;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Utilities;
namespace Zalvitec.ixleVan.Facade.DTO
{
	[Serializable()]
	public class ComputeResourceNodeDTO : InventoryNodeDTO, IResoucePoolContainer
	{

		public ComputeResourceNodeDTO()
		{
			_sortValue = (int)SortOrderValue.ComputeResource;
		}

		[XmlIgnore]
		public string ResourcePoolVirtualizationObjectRefID { get; set; }
		[XmlIgnore]
		public string HostSystemVirtualizationObjectRefID { get; set; }
	}
}
