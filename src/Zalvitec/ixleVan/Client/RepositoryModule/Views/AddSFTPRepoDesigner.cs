/*
 * Declares a view class with no members of its own, binding the generic repository base view to
 * the SFTP add-repository presenter and view interface.
 */
using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;
using Zalvitec.Common;
using System.Windows.Forms;
using Zalvitec.ixleVan.Client.Common.Services;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Views
{
    public class AddSFTPRepoDesigner : RepositoryBaseView<AddSFTPRepositoryPresenter, IAddRepositoryView>
    {
        /// <summary>
        /// The empty body means all setup comes from the base class's parameterless constructor,
        /// which C# runs implicitly.
        /// </summary>
        public AddSFTPRepoDesigner()
        {
        }
    }
}
