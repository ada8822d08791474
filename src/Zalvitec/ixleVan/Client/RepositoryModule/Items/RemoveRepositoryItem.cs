/*
 * Presents a job template as a three-column row: name, job type and description. Each value is
 * read from the wrapped DTO every time a property is read.
 */
using System;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization;
using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Items
{
    internal class RemoveRepositoryItem
    {
        public RemoveRepositoryItem(JobTemplateDTO dto)
        {
            JobTemplateDTO = dto;
        }

        public JobTemplateDTO JobTemplateDTO { get; set; }

        [ColumnHeader("JobName", 0, 150)]
        public String Name
        {
            get { return JobTemplateDTO.Name; }
        }

        [ColumnHeader("JobType", 1, 70)]
        public String JobTypes
        {
            // The job type enum becomes display text through
            // ReadableDescriptionAttribute.GetFriendlyName instead of ToString.
            get { return ReadableDescriptionAttribute.GetFriendlyName(JobTemplateDTO.Type); }
        }

        [ColumnHeader("Description", 2)]
        public String Description
        {
            get { return JobTemplateDTO.Description; }
        }
    }
}
