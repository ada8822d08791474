/*
 * Binds the NVSD add/edit dialog view, AddNVSDRepositoryPresenter, IAddRepositoryView and
 * NVSDRepositoryDTO, which RunDialog() creates in add mode. GetDefaultID supplies the work item
 * ID.
 */
using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;
using Zalvitec.ixleVan.Client.RepositoryModule.Views;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;

namespace Zalvitec.ixleVan.Client.RepositoryModule.WorkItems
{
    public class AddNVSDRepositoryWorkItemController : AddRepositoryWorkItemController<AddNVSDRepositoryDialogView, AddNVSDRepositoryPresenter, IAddRepositoryView, NVSDRepositoryDTO>
    {
        private const string ADD_NVSD_REPOSITORY = "NVSDRepoWI";
        public override string GetDefaultID
        {
            get { return ADD_NVSD_REPOSITORY; }
        }


    }
}
