using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.InventoryModule.Presenters;
using Zalvitec.ixleVan.Client.InventoryModule.Views;
using Zalvitec.ixleVan.Client.InventoryModule.WorkItems.Arguments;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.InventoryModule.WorkItems
{
    /// <summary>
    /// Provides the controller with all inventory grid screen logic.
    /// </summary>
    public class InventoryGridViewWorkItemController : GenericWorkItemControllerBase
                                        <InventoryGridView, InventoryGridView_Presenter, Interfaces.IInventoryGridView>
    {
        #region Constants

        /// <summary>
        /// The id reported by GetDefaultID for the inventory grid screen.
        /// </summary>
        const string Inventory_ID = "InventoryGridViewID";
       
        #endregion

        #region Properties

        /// <summary>
        /// Gets the default id for this work item controller.
        /// </summary>
        public override string GetDefaultID
        {
            get
            {
                return Inventory_ID;
            }
        }

        /// <summary>
        /// Gets the presenter for the screen, if it has been loaded.
        /// </summary>
        private InventoryGridView_Presenter Presenter
        {
            get
            {
                // The presenter is looked up on every access, not cached. The result is null both
                // when the screen is not loaded and when the lookup result is not a List<object>.
                List<object> presenterList = 
                    base.WorkItem.Items.FindByType(typeof(InventoryGridView_Presenter)) as List<object>;

                if (presenterList != null && presenterList.Count > 0)
                {
                    // Only the first presenter found is used.
                    return presenterList[0] as InventoryGridView_Presenter;
                }

                return null;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Notifies the inventory grid screen to modify the VC item status
        /// as well as add an icon (if neccessary).
        /// </summary>
        /// <param name="args"></param>
        public void ModifyVCItemStatus(ConnectionModifyEventArgs<InventoryNodeDTO> args)
        {
            // The presenter is read once into a local, so one lookup serves the whole loop.
            InventoryGridView_Presenter presenter = Presenter;
            // When the grid is not loaded, the status update is dropped without an error.
            if (presenter != null)
            {
                foreach (InventoryNodeDTO dto in args.Items)
                {
                    // The presenter gets one call per DTO, all with the same status and result
                    // args. args.Items must not be null.
                    presenter.ModifyVCItemStatusByDTO(dto, args.Status, args.ResultArgs);
                }
            }
        }

        #endregion

    }
}
