/*
 * Binds the FTP add/edit dialog view, AddFTPRepositoryPresenter, IAddRepositoryView and
 * FTPRepositoryDTO, which add mode creates. The only member of its own is the default work item
 * ID.
 */
using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;
using Zalvitec.ixleVan.Client.RepositoryModule.Views;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;

namespace Zalvitec.ixleVan.Client.RepositoryModule.WorkItems
{
    public class AddFtpRepositoryWorkItemController : AddRepositoryWorkItemController<AddFTPRepositoryDialogView, AddFTPRepositoryPresenter, IAddRepositoryView, FTPRepositoryDTO>
    {
        private const string AddFtpRepository = "FTPRepoWI";
        public override string GetDefaultID
        {
            get { return AddFtpRepository; }
        }
    }
}
