/*
 * Selects a group in the main explorer bar by name. The parent work item must be injected through
 * the write-only property before SwitchGroup runs. SwitchGroup then looks up the explorer bar
 * registered under the main explorer bar name, and changes the selection only when both the bar
 * and the named group are non-null.
 */
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.CustomUIExtentionSites;
using Infragistics.Win.UltraWinExplorerBar;

namespace Zalvitec.ixleVan.Client.Common.Services
{
    public class SwitchSelectedGroup
    {
        WorkItem parentWorkItem;

        /// <summary>
        /// The CompositeUI builder fills this setter when it creates the object, which is why the
        /// property has no getter.
        /// </summary>
        [ServiceDependency]
        public WorkItem ParentWorkItem
        {
            set
            {
                this.parentWorkItem = value;
            }
        }

        public void SwitchGroup(string groupName)
        {
            OutlookExplorerBar explorer = this.parentWorkItem.Items.Get<OutlookExplorerBar>(UIExtensionSiteNames.MAIN_EXPLORER_BAR);

            if (explorer == null)
                return;
           
            UltraExplorerBarGroup group = explorer.Groups[groupName];
            if (group != null)
                explorer.SelectedGroup = group;
        }
    }
}
