/*
 * List of resources and their users, stamped with the time it was polled.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Facade.Jobs
{
	[Serializable()]
	public class ResourceManagerDTO : DTOBase
	{
		public List<ResourceDTO> Resources { get; set; }
		public DateTime PollTime { get; set; }
	}
}
