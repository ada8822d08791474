/*
 * Links a template version to a transport type with a rank, and the Guid constructor hands the id
 * to DTOBase.
 */
using System;

using Zalvitec.Common.DTO;
namespace Zalvitec.ixleVan.Facade.DTO
{
	[Serializable()]
	public class TemplateTransportDTO : DTOBase
	{
		public TemplateTransportDTO()
		{
		}

		public TemplateTransportDTO(Guid id)
			: base(id)
		{
		}
		public Guid TemplateVersionId { get; set; }
		public byte TransportTypeId { get; set; }
		public int Rank { get; set; }
	}
}
