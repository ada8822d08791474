/*
 * Presenter for the inventory tree that, when a backup group edit starts, marks that group's
 * members as checked in its view. It passes the WorkItem and repository service to the base
 * presenter and exposes the base view through a backup-group interface.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.ixleVan.Client.Common.Services;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Microsoft.Practices.ObjectBuilder;

namespace Zalvitec.ixleVan.Client.InventoryModule.Presenters
{
    public class AddBGInventoryPresenter : InventoryTreePresenter
    {
        #region Constructors

        [InjectionConstructor]
        public AddBGInventoryPresenter([ServiceDependency] WorkItem workItem, RepositoryService _repositoryService)
            : base(workItem, _repositoryService)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get yields null when the base view lacks the interface; set throws InvalidCastException
        /// unless the value is an InventoryTreeView.
        /// </summary>
        internal new IBackupGroupTreeInventory View
        {
            get
            {
                return base.View as IBackupGroupTreeInventory;
            }
            set
            {
                base.View = (Views.InventoryTreeView)value;
            }
        }

        #endregion 

        #region EventsHandling

        /// <summary>
        /// The event broker delivers this topic on the user interface thread, so the view can be
        /// updated directly.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//BackupGroupEditInitialized", ThreadOption.UserInterface)]
        public void BakcupGroupEditIntitialize(object sender, BackupGroupEditIntitializedEventArgs e)
        {
            foreach (var member in e.CurrentBackupGroup.Members)
            {
                View.SetChecked(member);
            }
        }

        #endregion
    }
}
