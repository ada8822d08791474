/*
 * Gives the add-connection dialog a concrete base view that is typed to its presenter and view
 * interface.
 */
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
using Zalvitec.ixleVan.Client.InventoryModule.Presenters;

namespace Zalvitec.ixleVan.Client.InventoryModule.Views
{
    public class AddConnectionDialogViewDesignerSupport : GenericBaseView<AddConnectionPresenter, IAddConnectionView>
    {
        public AddConnectionDialogViewDesignerSupport()
        {
            
        }

        /// <summary>
        /// The control is always resized. When it sits on a form, that form's client area is also
        /// set to the same size.
        /// </summary>
        protected void SetClientSize(System.Drawing.Size size)
        {
            Size = size;
            if (ParentForm != null)
            {
                ParentForm.ClientSize = size;
            }
        }
    }
}
