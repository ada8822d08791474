/*
 * Controller for the Windows share browse dialog, binding its view, BrowseWindowsSharePresenter
 * and IBrowseWindowsShareView under the ID from GetDefaultID.
 */
namespace Zalvitec.ixleVan.Client.RepositoryModule.WorkItems
{
    using System.Windows.Forms;
    using Microsoft.Practices.CompositeUI;
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;
    using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;
    using Zalvitec.ixleVan.Client.RepositoryModule.Views;

    public class BrowseWindowsShareWorkItemController : GenericWorkItemControllerBase<BrowseWindowsShareDialogView, BrowseWindowsSharePresenter, IBrowseWindowsShareView>
    {
        private const string BROWSE_WINDOWS_SHARE_ID = "BrowseWindowsShareDialogView";
        public override string GetDefaultID
        {
            get { return BROWSE_WINDOWS_SHARE_ID; }
        }

        /// <summary>
        /// Packs the three values into BrowseWindowsShareArgs and returns the dialog's result;
        /// AddCifsRepositoryPresenter.RunBrowseDialog calls this and ignores the result.
        /// </summary>
        public DialogResult RunDialog(string location, string userName, string password)
        {
            return base.ShowDialog(
                new BrowseWindowsShareArgs(location, userName, password));
        }
    }
}
