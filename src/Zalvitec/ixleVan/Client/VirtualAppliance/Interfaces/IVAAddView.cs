/*
 * Defines the add appliance view, which can show an error and initialize itself, and which exposes
 * its embedded properties control so callers can reach the appliance fields.
 */
using Zalvitec.ixleVan.Client.VirtualAppliance.UserControls;
using Zalvitec.Windows.Forms.Interfaces;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.Interfaces
{
    internal interface IVAAddView : IBaseView
    {
        void ShowError(string error);
        void InitializeView();
        VAPropertiesView VAProperties { get; }
    }
}
