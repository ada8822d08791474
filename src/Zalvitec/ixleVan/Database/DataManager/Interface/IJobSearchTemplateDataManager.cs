/*
 * Creates, updates, reads singly or all together, and removes saved JobSearchTemplateDTO search
 * criteria.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
	public interface IJobSearchTemplateDataManager
	{
		void Save(JobSearchTemplateDTO bizDto);
		/// <summary>
		/// Update is declared apart from Save, with the same argument type.
		/// </summary>
		void Update(JobSearchTemplateDTO bizDTO);
		JobSearchTemplateDTO Get(Guid jobSearchTemplateId);
		List<JobSearchTemplateDTO> GetAll();
		void Remove(JobSearchTemplateDTO bizDto);
	}
}
