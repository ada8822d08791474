/*
 * Binds the CIFS add/edit dialog: its view, AddCifsRepositoryPresenter, IAddRepositoryView and
 * CIFSRepositoryDTO, which RunDialog() creates in add mode. GetDefaultID names the work item.
 */
using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;
using Zalvitec.ixleVan.Client.RepositoryModule.Views;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;

namespace Zalvitec.ixleVan.Client.RepositoryModule.WorkItems
{
    public class AddCifsRepositoryWorkItemController : AddRepositoryWorkItemController<AddCIFSRepositoryDialogView, AddCifsRepositoryPresenter, IAddRepositoryView, CIFSRepositoryDTO>
    {
        private const string AddCifsRepository = "AddCIFSWIC";
        public override string GetDefaultID
        {
            get { return AddCifsRepository; }
        }
    }
}
