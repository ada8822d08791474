/*
 * Plain data holder for one task of an upcoming template. Every value is set by the caller, and
 * SearchTasksListingItem reads its name, type, source, destination and template DTO.
 */
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.ixleVan.Localization;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.MyJobsModule.UIItems
{
    public class UpcomingTemplateTasksListItem : BindingListItemBase
    {
        public string Name { get; set; }
        public JobTypes Type { get; set; }
        public string Source { get; set; }
        public string Destination { get; set; }
        public string Enabled { get; set; }
        [ColumnHeader("NextRun", 5)] 
        public string NextRun { get; set;}
    }
}
