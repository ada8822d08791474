using System;

namespace Zalvitec.ixleVan.Client.JobModule.CustomEventArgs
{
	/// <summary>
	/// Event Arguments class that carries the id of a job template.
	/// </summary>
	public class JobTemplateIdEventArgs : EventArgs
	{
		/// <summary>
		/// This field store the jobtemplate guid 
		/// </summary>
		public readonly Guid JobTemplateId;
		/// <summary>
		/// Public constructor that takes the JobTemplate Id.
		/// </summary>
		/// <param name="theJobTemplateId">Guid value</param>
		public JobTemplateIdEventArgs(Guid theJobTemplateId)
		{
			// Guid.Empty is accepted as given. The field is readonly, so a handler cannot change
			// the id later subscribers see.
			JobTemplateId = theJobTemplateId;
		}
	}
}
