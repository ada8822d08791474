/*
 * Plain record holding Name, ID, Task_Name, Task_ID and an InUse count for one user of a resource.
 */
using System;
using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Facade.Jobs
{
	[Serializable()]
	public class TaskDetailDTO
	{
		public string Name { get; set; }
		public string ID { get; set; }
		public string Task_Name { get; set; }
		public string Task_ID { get; set; }
		public int InUse { get; set; }
	}
}
