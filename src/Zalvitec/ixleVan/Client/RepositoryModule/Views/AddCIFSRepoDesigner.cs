/*
 * Empty subclass that closes the generic base view over the CIFS add-repository presenter and view
 * interface.
 */
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;
using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Views
{
	public class AddCIFSRepoDesigner : RepositoryBaseView<AddCifsRepositoryPresenter, IAddRepositoryView>
	{
	}
}
