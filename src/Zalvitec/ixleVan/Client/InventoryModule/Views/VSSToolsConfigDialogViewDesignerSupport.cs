using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
using Zalvitec.ixleVan.Client.InventoryModule.Presenters;

namespace Zalvitec.ixleVan.Client.InventoryModule.Views
{
    /// <summary>
    /// Closes the generic base's type arguments so views can inherit from a non-generic class.
    /// </summary>
    public class VSSToolsConfigDialogViewDesignerSupport : GenericBaseView<VSSToolsConfigPresenter, IVSSToolsConfigView> //Required in order for the forms designer to initialize the form properly
    {       
    }
}
