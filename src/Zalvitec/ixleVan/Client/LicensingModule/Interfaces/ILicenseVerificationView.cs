/*
 * Contract for the license verification view, which is set up to sit either inside a wizard or in
 * a popup.
 */
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.Windows.Forms.Interfaces;
using Zalvitec.ixleVan.Client.LicensingModule.WorkItems.Arguments;

namespace Zalvitec.ixleVan.Client.LicensingModule.Interfaces
{
    public interface ILicenseVerificationView : IBaseView
    {
        void InitializeForWizard();

        void InitializeForPopup();
    }
}
