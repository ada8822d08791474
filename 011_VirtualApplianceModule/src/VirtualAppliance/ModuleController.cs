using System;
using Infragistics.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.Utility;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.VirtualAppliance.WorkItems;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.VirtualAppliance
{
	public class ModuleController : WorkItemController
	{
        [EventPublication("AddVANodesToOptionsTreeJob", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<string>> AddVANodesToOptionsTree; 

		public override void Run()
		{
			ExtendUI();
		}

		private void ExtendUI()
		{
		}

		[EventSubscription("AddConfigOptionsWorkItem")]
		public void OnAddingOptionsWorkItem(object sender, WorkItemEventArgs e)
		{
            e.ParentWorkItem.WorkItems.AddNew< ControlledWorkItem<VAWorkItemController>>();
            if (AddVANodesToOptionsTree != null)
            {
                AddVANodesToOptionsTree(this, new DataEventArgs<string>(UIExtensionSiteNames.CONFIG_OPTIONS_TREE));
            }

		}//OnAddingOptionsWorkItem
	}
}
