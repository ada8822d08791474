/*
 * Provides the common base for presenters that list credential items of one DTO type. It publishes
 * a global event asking for the add dialog for a connection type. Subclasses supply how selected
 * items become DTOs and how the modify dialog is opened.
 */
namespace Zalvitec.ixleVan.Client.InventoryModule.Presenters {
    #region Using Directives

    using System;
    using System.Collections.Generic;

    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Microsoft.Practices.CompositeUI.Utility;

    using Zalvitec.Common.DTO;
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Client.InventoryModule.Items;
    using Zalvitec.ixleVan.Facade.Enumerations;
    using Zalvitec.Windows.Forms.Interfaces;

    #endregion

    public abstract class CredentialPresenterBase<TView, TDTO> : GenericPresenterBase<TView>
        where TView : IBaseView
        where TDTO : DTOBase {
        protected CredentialPresenterBase(WorkItem workitem)
            : base(workitem) {
        }

        [EventPublication("Global::ixleVan//Client//ShowAddDialog", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<ConnectionTypes>> ShowAddDialogEvent;

        /// <summary>
        /// Raises the event with this presenter as sender; the EventBroker delivers it to
        /// subscribers of that global topic anywhere in the application.
        /// </summary>
        internal void ShowAddDialog(ConnectionTypes type) {
            ShowAddDialogEvent(this, new DataEventArgs<ConnectionTypes>(type));
        }

        /// <summary>
        /// TItem is bound to InventoryItem of TDTO, so an implementation can read each selected
        /// item's DTO directly.
        /// </summary>
        internal abstract void ShowModifyDialog<TItem>(ConnectionTypes type, List<TItem> selectedItems) where TItem : InventoryItem<TDTO>;

        internal abstract List<TDTO> ConvertListToDTOs<TItem>(List<TItem> selectedItems) where TItem : InventoryItem<TDTO>;
    }
}
