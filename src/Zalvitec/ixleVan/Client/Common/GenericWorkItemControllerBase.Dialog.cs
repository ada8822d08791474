using System.Windows.Forms;
using Zalvitec.Windows.Forms.Dialogs;

namespace Zalvitec.ixleVan.Client.Common
{
    public abstract partial class GenericWorkItemControllerBase<TView, TPresenter, TIView>
    {
        /// <summary>
        /// Shows the work item's view modal, in a dialog of its own, set up with <paramref name="args"/>.
        /// </summary>
        public DialogResult ShowDialog( GenericWorkitemInputArgs args )
        {
            TView view;
            SetupWorkItem( out view, GetDefaultID, args );

            using( WorkspaceDialogBox dialog = new WorkspaceDialogBox( view ) { Text = view.Title } )
            {
                DialogResult result = dialog.ShowDialog( Form.ActiveForm );
                dialog.Controls.Remove( view );
                return result;
            }
        }
    }
}
