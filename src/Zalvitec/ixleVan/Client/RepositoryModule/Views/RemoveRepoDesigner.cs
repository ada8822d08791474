// The designer base of RemoveRepositoryConfirmDialogView (missing in the first commit), like the Add*RepoDesigner classes.
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;
using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Views
{
    public class RemoveRepoDesigner : GenericBaseView<RepositoryRemovePresenter, IRemoveRepositoryView>
    {
    }
}
