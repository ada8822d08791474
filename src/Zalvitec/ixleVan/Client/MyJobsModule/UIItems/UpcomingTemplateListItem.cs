/*
 * Represents a scheduled job template as a grid row. Name, type and enabled state are read from
 * the JobTemplateDTO passed to the constructor on every access. Source, destination, next-run
 * text, next-run date and task rows are left to whoever fills in the item, and SearchJobListItem
 * copies all of them when it builds a search row.
 */
using System;
using System.ComponentModel;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.ixleVan.Localization;
using Zalvitec.Common.ExtensionMethods;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization.Properties;


namespace Zalvitec.ixleVan.Client.MyJobsModule.UIItems
{
    public class UpcomingTemplateListItem : BindingListItemBase
    {
        private BindingList<UpcomingTemplateTasksListItem> _taskBindingList;

        private DateTime _hiddenNextRun;

        public UpcomingTemplateListItem(JobTemplateDTO jobTemplateDTO, IConnectionProvider connectionService)
            : base(jobTemplateDTO, connectionService)
        {
        }
       
        [ColumnHeader("Name", 0)]
        public string Name
        {
            get { return this.JobTemplateDTO.Name; }
        }

        public JobTypes Type
        {
            get { return this.JobTemplateDTO.Type; }
        }

        [ColumnHeader("Type", 1)]
        public string LocalizedType
        {
            get { return this.JobTemplateDTO.Type.GetFriendlyName(); }
        }

        [ColumnHeader("Source", 2)]
        public string Source { get; set; }

        [ColumnHeader("Destination", 3)]
        public string Destination { get; set; }

        [ColumnHeader("Enabled", 4)]
        public string Enabled
        {
            get
            {
                // Shows the localized True or False text rather than the raw bool.
                return (this.JobTemplateDTO.IsEnabled == false) ? ixleVanCommonStrings.False : ixleVanCommonStrings.True;
            }
        }

        /// <summary>
        /// Set independently of NextRun; nothing here keeps the date and the text in step.
        /// </summary>
        public DateTime HiddenNextRun
        {
            get { return this._hiddenNextRun; }
            set { this._hiddenNextRun = value; }
        }

        [ColumnHeader("NextRun", 5)] 
        public string NextRun { get; set;}

        public BindingList<UpcomingTemplateTasksListItem> TemplateTasks
        {
            get { return this._taskBindingList; }
            set { this._taskBindingList = value; }
        }

        /// <summary>
        /// Returns the template ID held by the base class.
        /// </summary>
        public override Guid TemplateId
        {
            get
            {
                return this.JobTemplateId;
            }
        }

    }
}
