/*
 * One resource type with its maximum availability and the task details currently using it.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Facade.Jobs
{
	[Serializable()]
	public class ResourceDTO
	{
		public string Type { get; set; }
		public int MaxAvailable { get; set; }
		public List<TaskDetailDTO> InUseBy { get; set; }
	}
}
