using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Client.InventoryModule.Presenters;
using Zalvitec.ixleVan.Client.InventoryModule.Views;
using Zalvitec.ixleVan.Client.InventoryModule.WorkItems.Arguments;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Client.InventoryModule.WorkItems
{
    /// <summary>
    /// Provides the controller with all hosts credential screen logic.
    /// </summary>
    public class HostCredentialWorkItemController : GenericWorkItemControllerBase
                                                        <HostCredentialView, HostCredentialPresenter, Interfaces.IHostCredentialView>
    {
        #region Constants

        /// <summary>
        /// The id reported by GetDefaultID for the host credential screen.
        /// </summary>
        const string HOST_CREDENTIAL_ID = "HostCredentialView";

        #endregion

        #region Properties

        /// <summary>
        /// Gets the default id for this work item controller.
        /// </summary>
        public override string GetDefaultID
        {
            get
            {
                return HOST_CREDENTIAL_ID;
            }
        }

        /// <summary>
        /// Gets the presenter for the screen, if it has been loaded.
        /// </summary>
        private HostCredentialPresenter Presenter
        {
            get
            {
                // The presenter is looked up on every access, not cached, so it reflects what is
                // loaded right now. If the lookup result is not a List<object>, the cast yields
                // null and so does this property.
                List<object> presenterList = 
                    base.WorkItem.Items.FindByType(typeof(HostCredentialPresenter)) as List<object>;

                if (presenterList != null && presenterList.Count > 0)
                {
                    // Only the first presenter found is used. Any others are ignored.
                    return presenterList[0] as HostCredentialPresenter;
                }

                return null;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Notifies the host credentials screen to modify the host item status
        /// as well as add an icon (if neccessary).
        /// </summary>
        /// <param name="args"></param>
        public void ModifyHostItemStatus(ConnectionModifyEventArgs<HostConnectionDTO> args)
        {
            // The presenter is read once into a local so the lookup runs once and not once per
            // item.
            HostCredentialPresenter presenter = Presenter;
            // When the screen is not loaded, the status update is dropped without an error.
            if (presenter != null)
            {
                foreach (HostConnectionDTO dto in args.Items)
                {
                    // The presenter gets one call per DTO, all with the same status and result
                    // args. args.Items must not be null.
                    presenter.ModifyHostItemStatusByDTO(dto, args.Status, args.ResultArgs);
                }
            }
        }

        /// <summary>
        /// Shows a 'Loading Hosts' waiting box within the HostInformationView.
        /// </summary>
        /// <param name="data"></param>
        public void ShowHostsLoadingWaitImage(string data)
        {
            // When the screen is not loaded, the wait image request is dropped.
            HostCredentialPresenter presenter = Presenter;
            if (presenter != null)
                presenter.ShowHostsLoadingWaitImage(data);
        }

        #endregion


    }
}
