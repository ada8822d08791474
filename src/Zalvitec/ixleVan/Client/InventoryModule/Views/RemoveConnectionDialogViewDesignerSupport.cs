/*
 * Binds the generic base view to the remove-connection presenter and view interface, adding no
 * members of its own.
 */
using Zalvitec.ixleVan.Client.InventoryModule.Presenters;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
namespace Zalvitec.ixleVan.Client.InventoryModule.Views
{
    public class RemoveConnectionDialogViewDesignerSupport : GenericBaseView<RemoveConnectionPresenter, IRemoveConnectionView>
    {
        /// <summary>
        /// Empty parameterless constructor; any construction work happens in the base class.
        /// </summary>
        public RemoveConnectionDialogViewDesignerSupport()
        { }
    }
}
