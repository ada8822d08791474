/*
 * Controller binding the delete-save-point dialog view, RepositorySavePointDeletePresenter and
 * IRepositorySavePointDeleteView under the ID "RepoDeleteSavePoint". Its Run does nothing, so the
 * dialog opens only when other code shows it.
 */
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;
using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;
using Zalvitec.ixleVan.Client.RepositoryModule.Views;
namespace Zalvitec.ixleVan.Client.RepositoryModule.WorkItems
{
    public class RepositorySavePointDeleteWorkItemController : GenericWorkItemControllerBase<DeleteSavePointDialogView, RepositorySavePointDeletePresenter, IRepositorySavePointDeleteView>
    {
        public override void Run() 
        {
        }

        public override string GetDefaultID
        {
            get { return "RepoDeleteSavePoint"; }
        }
    }
}
