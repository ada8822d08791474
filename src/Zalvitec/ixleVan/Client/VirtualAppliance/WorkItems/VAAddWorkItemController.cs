/*
 * Controls the add appliance dialog by binding the add view, its presenter and its view contract
 * to the shared dialog controller base. When it runs, it makes sure an inventory list child work
 * item exists under a fixed ID.
 */
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.VirtualAppliance.UserControls;
using Zalvitec.ixleVan.Client.VirtualAppliance.Common;
using Zalvitec.ixleVan.Client.VirtualAppliance.Interfaces;
using Zalvitec.ixleVan.Client.VirtualAppliance.Presenters;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.WorkItems
{
    internal class VAAddWorkItemController : VirtualApplianceDialogWorkItemController<VAAddView, VAAddPresenter, IVAAddView, List<VirtualApplianceConfigDTO>>
    {
        public override string GetDefaultID
        {
            // Fixed ID that replaces the base class's empty default.
            get { return "AddVA"; }
        }

        public VAAddPresenter Presenter { get; set; }

        public ControlledWorkItem<InventoryTreeWorkItemController> InventoryList { get; private set; }

        #region void Run()
        /// <summary>
        /// Runs the base first. It then looks up the inventory list child by its fixed ID and
        /// creates it only when it is absent, so a second run reuses the same child instead of
        /// adding a duplicate. When there is no work item, nothing past the base call happens.
        /// </summary>
        public override void Run()
        {
            base.Run();
            if (WorkItem != null)
            {
                InventoryList = WorkItem.WorkItems.Get<ControlledWorkItem<InventoryTreeWorkItemController>>(WorkItemNames.WORKITEM_ID_INVENTORY_LIST);

                if (InventoryList == null)
                {
                    InventoryList = WorkItem.WorkItems.AddNew<ControlledWorkItem<InventoryTreeWorkItemController>>(WorkItemNames.WORKITEM_ID_INVENTORY_LIST);
                }
            }
        }
        #endregion
    }
}
