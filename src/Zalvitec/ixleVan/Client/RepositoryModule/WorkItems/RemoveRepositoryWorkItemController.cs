/*
 * Binds the remove-repository confirmation dialog, its presenter and view interface through the
 * generic controller base, supplying a fixed default ID and a Run override that does nothing.
 */
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;

using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;
using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;
using Zalvitec.ixleVan.Client.RepositoryModule.Views;

namespace Zalvitec.ixleVan.Client.RepositoryModule.WorkItems
{
    public class RemoveRepositoryWorkItemController : GenericWorkItemControllerBase<RemoveRepositoryConfirmDialogView, RepositoryRemovePresenter, IRemoveRepositoryView>
    {
        public override string GetDefaultID
        {
            get { return "RemoveRepositoryController"; }
        }

        public override void Run()
        {
        }
    }
}
