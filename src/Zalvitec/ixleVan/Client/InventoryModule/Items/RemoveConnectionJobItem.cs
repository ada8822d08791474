/*
 * Read-only grid row on the remove connection page that exposes a job template's name, type and
 * description under column attribute indexes 0, 1 and 2.
 */
using System;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Client.InventoryModule.Items
{
    /// <summary>
    /// Class item containing job data to be shown on Remove connection page.
    /// </summary>
    class RemoveConnectionJobItem
    {
        public RemoveConnectionJobItem(JobTemplateDTO dto)
        {
            JobTemplateDTO = dto;
        }

        public JobTemplateDTO JobTemplateDTO { get; set; }

        [ColumnHeaderAttribute("JobName", 0, 50)]
        public string Name
        {
            // Each column getter reads the current JobTemplateDTO, so replacing that property
            // changes all three values shown.
            get { return JobTemplateDTO.Name; }
        }

        [ColumnHeaderAttribute("JobType", 1, 20)]
        public JobTypes JobTypes
        {
            get { return JobTemplateDTO.Type; }
        }

        [ColumnHeaderAttribute("Description", 2, 100)]
        public string Description
        {
            get { return JobTemplateDTO.Description; }
        }
    }
}
