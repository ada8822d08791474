/*
 * The view contract for a job summary pane: clearing it, expanding its items (optionally at every
 * level), and showing detail for a job task or a job template.
 */
using System;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Client.Common.Interfaces
{
	public interface IJobSummaryView
	{
        void Clear();

        void ExpandAll(bool expandAllLevels);

        void ShowJobTaskDetail(JobTaskDTO jobTaskDTO);

        void ShowJobTemplateDetail(JobTemplateDTO jobTemplateDTO, bool inWizard);

        void ShowJobTemplateDetail(JobTemplateDTO jobTemplateDTO, bool inWizard, Guid jobID);
	}
}
