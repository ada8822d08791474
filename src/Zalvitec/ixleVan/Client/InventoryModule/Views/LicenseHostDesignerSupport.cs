/*
 * Fixes the generic base view to the inventory grid presenter and view interface as a concrete
 * class adding no members.
 */
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
using Zalvitec.ixleVan.Client.InventoryModule.Presenters;
using Zalvitec.ixleVan.Client.Common;

namespace Zalvitec.ixleVan.Client.InventoryModule.Views
{
    public class LicenseHostDesignerSupport : GenericBaseView<InventoryGridView_Presenter, IInventoryGridView>
    {

    }
}
