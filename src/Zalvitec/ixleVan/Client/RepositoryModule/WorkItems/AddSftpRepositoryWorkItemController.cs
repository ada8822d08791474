/*
 * Binds the SFTP add/edit dialog view, AddSFTPRepositoryPresenter, IAddRepositoryView and
 * SFTPRepositoryDTO, which add mode creates. The only member of its own is the default work item
 * ID.
 */
using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;
using Zalvitec.ixleVan.Client.RepositoryModule.Views;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;

namespace Zalvitec.ixleVan.Client.RepositoryModule.WorkItems
{
    public class AddSftpRepositoryWorkItemController : AddRepositoryWorkItemController<AddSFTPRepositoryDialogView, AddSFTPRepositoryPresenter, IAddRepositoryView, SFTPRepositoryDTO>
    {
        private const string AddSftpRepository = "SFTPRepoWI";
        public override string GetDefaultID
        {
            get { return AddSftpRepository; }
        }
    }
}
