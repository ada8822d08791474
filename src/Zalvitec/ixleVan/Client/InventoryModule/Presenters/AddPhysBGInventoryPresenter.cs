/*
 * Extends the physical inventory tree presenter so that when a backup group edit starts, each
 * member of that group is marked as checked in the tree view.
 */
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Service;
using Zalvitec.ixleVan.Client.Common.EventArguments;

namespace Zalvitec.ixleVan.Client.InventoryModule.Presenters
{
    public class AddPhysBGInventoryPresenter : PhysicalInventoryTreePresenter
    {
        #region Public Methods

        [InjectionConstructor]
        public AddPhysBGInventoryPresenter(
            [ServiceDependency] WorkItem workItem,
			Zalvitec.ixleVan.Client.Common.Services.RepositoryService _repositoryService
             )
            : base (workItem, _repositoryService)
        {
        }

        internal new IBackupGroupTreeInventory View
        {
            get { return (IBackupGroupTreeInventory)base.View;}
            // The setter accepts only a PhysicalInventoryTreeView, so assigning any other
            // IBackupGroupTreeInventory implementation throws InvalidCastException.
            set { base.View = (Views.PhysicalInventoryTreeView)value;}
        }

        /// <summary>
        /// The Composite UI event broker runs this handler on the user interface thread, so the
        /// view can be updated directly.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//BackupGroupEditInitialized", Thread = ThreadOption.UserInterface)]
        public void BakcupGroupEditIntitialize(object sender, BackupGroupEditIntitializedEventArgs e)
        {
            // Entries not in the group are left as they are, not unchecked.
            foreach (Zalvitec.ixleVan.Facade.Jobs.BackupGroupMemberDTO m in e.CurrentBackupGroup.Members)
            {
                View.SetChecked(m);
            }

        }

        #endregion
    }
}
