/*
 * Closes the generic base view over the share-browsing presenter and IBaseView as a non-generic
 * class.
 */
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Presenters;
using Zalvitec.Windows.Forms.Interfaces;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Views
{
    public class BrowseWindowsShareDialogViewDesignerSupport : GenericBaseView<BrowseWindowsShareFilesDialogViewPresenter, IBaseView>
    {
    }
}
