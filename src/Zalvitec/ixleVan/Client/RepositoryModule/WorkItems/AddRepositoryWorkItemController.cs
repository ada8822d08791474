/*
 * Generic base for repository add/edit dialog controllers. It opens the dialog with a repository
 * DTO and an add or edit mode, and its Run does nothing, so the dialog appears only through
 * RunDialog.
 */
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;
using Zalvitec.ixleVan.Client.RepositoryModule.Views;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;

namespace Zalvitec.ixleVan.Client.RepositoryModule.WorkItems
{
    public abstract class AddRepositoryWorkItemController<TView, TPresenter, TIView, TRepositoryDTO> : GenericWorkItemControllerBase<TView, TPresenter, TIView>
        where TView : GenericBaseView<TPresenter, TIView>, TIView
        where TPresenter : GenericPresenterBase<TIView>
        where TIView : Zalvitec.Windows.Forms.Interfaces.IBaseView
        where TRepositoryDTO : RepositoryDTO, new()
    {
        #region virtuals
        public override void Run()
        {
        }
        #endregion

        #region methods
        public void RunDialog(RepositoryDTO dto)
        {
            // Edit mode hands the dialog the object returned by dto.Clone(), not dto itself; a
            // null dto throws here.
            var newDto = (RepositoryDTO)dto.Clone();
            var input = new AddRepositoryInputArgs(newDto, AddEditMode.Edit);

            base.ShowDialog(input);
        }
        public void RunDialog()
        {
            // Add mode starts from a new TRepositoryDTO, which the new() constraint allows.
            var input = new AddRepositoryInputArgs( new TRepositoryDTO(), AddEditMode.Add);

            base.ShowDialog(input);
        }
        #endregion
    }
}
