/*
 * Declares the repository list view. Paired enable and disable calls toggle the remove, edit, add,
 * delete, history and refresh commands. A binding list of repository trees fills the tree, and a
 * node is selected either by default or by repository id. RemovingRepository reports removal
 * progress with a caption.
 */
using System;
using System.ComponentModel;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.RepositoryModule.Items;
using Zalvitec.ixleVan.Client.RepositoryModule.WorkItems;




namespace Zalvitec.ixleVan.Client.RepositoryModule.Interfaces
{
    public interface IRepositoryView
    {
        void DisableRepositoryRemove();
        void EnableRepositoryRemove();

        void DisableRepositoryEdit();
        void EnableRepositoryEdit();

        void DisableRepositoryAddNew();
        void EnableRepositoryAddNew();

        void EnableRepositoryDelete();
        void DisableRepositoryDelete();

        void EnableViewHistory();
        void DisableViewHistory();

        void UpdateData(BindingList<RepositoryTree> data);
        void SetButtonState(ControlledWorkItem<RepositoryListWorkItemController> workItem, bool enabled, string cabKey);
        void SelectDefaultRepositoryTreeNode();
        void SelectRepositoryTreeNode(Guid repositoryid);
        void RemovingRepository(StatusOperation op, string caption);

        void EnableRepositoryRefresh();
        void DisableRepositoryRefresh();
        bool IsWizardPage();
    }

    /// <summary>
    /// Start, Update and End are the steps passed to RemovingRepository.
    /// </summary>
    public enum StatusOperation { Start, Update, End }
}
