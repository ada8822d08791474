/*
 * Binds the DDBoost add/edit dialog view, AddDDBoostRepositoryPresenter, IAddRepositoryView and
 * DDBoostRepositoryDTO, the type RunDialog() creates in add mode. GetDefaultID supplies the work
 * item ID.
 */
using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;
using Zalvitec.ixleVan.Client.RepositoryModule.Views;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;

namespace Zalvitec.ixleVan.Client.RepositoryModule.WorkItems
{
    public class AddDDBoostRepositoryWorkItemController : AddRepositoryWorkItemController<AddDDBoostRepositoryDialogView, AddDDBoostRepositoryPresenter, IAddRepositoryView, DDBoostRepositoryDTO>
    {
        private const string AddDDBoostRepository = "AddDDBoostWIC";
        public override string GetDefaultID
        {
            get { return AddDDBoostRepository; }
        }
    }
}
