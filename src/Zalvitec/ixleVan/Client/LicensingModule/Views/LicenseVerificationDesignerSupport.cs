/*
 * Fixes the generic base view's type arguments to LicenseVerificationPresenter and
 * ILicenseVerificationView and adds nothing beyond an empty constructor.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

using Infragistics.Win;
using Infragistics.Win.UltraWinListView;

using Zalvitec.ixleVan.Client.Common;

using Zalvitec.ixleVan.Client.LicensingModule.Presenters;
using Zalvitec.ixleVan.Client.LicensingModule.Interfaces;

namespace Zalvitec.ixleVan.Client.LicensingModule.Views
{
    public class LicenseVerificationDesignerSupport : GenericBaseView<LicenseVerificationPresenter, ILicenseVerificationView>
    {
        /// <summary>
        /// Takes no arguments, so it only runs the base class's parameterless constructor.
        /// </summary>
        public LicenseVerificationDesignerSupport()
        {
        }
    }
}
