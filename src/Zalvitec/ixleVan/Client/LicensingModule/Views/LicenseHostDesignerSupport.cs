using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.LicensingModule.Interfaces;
using Zalvitec.ixleVan.Client.LicensingModule.Presenters;

namespace Zalvitec.ixleVan.Client.LicensingModule.Views
{
    /// <summary>
    /// LicenseHost's base (the designer needs a non-generic base class), as LicenseVerificationDesignerSupport is
    /// LicenseVerificationView's.
    /// </summary>
    public class LicenseHostDesignerSupport : GenericBaseView<LicenseHostPresenter, ILicenseHostView>
    {
        public LicenseHostDesignerSupport()
        {
        }
    }
}
