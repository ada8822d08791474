/*
 * Binds the NFS add/edit dialog view, AddNFSRepositoryPresenter, IAddRepositoryView and
 * NFSRepositoryDTO, which add mode creates. The only member of its own is the default work item
 * ID.
 */
using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;
using Zalvitec.ixleVan.Client.RepositoryModule.Views;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;

namespace Zalvitec.ixleVan.Client.RepositoryModule.WorkItems
{
    public class AddNfsRepositoryWorkItemController : AddRepositoryWorkItemController<AddNFSRepositoryDialogView, AddNFSRepositoryPresenter, IAddRepositoryView, NFSRepositoryDTO>
    {
        private const string AddNfsRepository = "NFSRepoWI";
        public override string GetDefaultID
        {
            get { return AddNfsRepository; }
        }
    }
}
