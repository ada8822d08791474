/*
 * Declares a view that adds nothing to its generic base, which pairs the DD Boost add-repository
 * presenter with the add-repository view interface.
 */
using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;
using Zalvitec.ixleVan.Client.Common;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Views
{
   public class AddDDBoostRepoDesigner : RepositoryBaseView<AddDDBoostRepositoryPresenter, IAddRepositoryView>
   {
       /// <summary>
       /// The body is empty, so construction does only what the base class's parameterless
       /// constructor does.
       /// </summary>
       public AddDDBoostRepoDesigner()
       {

       }
   }
}
