/*
 * Binds the generic repository base view to the FTP add-repository presenter and view interface,
 * and adds nothing else.
 */
using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Views
{
    public class AddFTPRepoDesigner : RepositoryBaseView<AddFTPRepositoryPresenter, IAddRepositoryView>
    {
        public AddFTPRepoDesigner() { }
    }
}
