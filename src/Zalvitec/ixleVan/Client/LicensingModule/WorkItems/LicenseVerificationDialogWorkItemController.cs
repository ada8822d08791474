/*
 * Shows the license verification view as a popup that carries the message from a
 * LicenseDetailEventArgs, unless that view is already the active part of a visible details
 * workspace. The handler looks up the root work item's "detailsWorkspace" and counts it as showing
 * only when it is a visible DeckWorkspace. Otherwise it passes Popup rendering and the event's
 * message to the base ShowDialog.
 */
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.LicensingModule.Views;
using Zalvitec.ixleVan.Client.LicensingModule.Presenters;
using Zalvitec.ixleVan.Client.LicensingModule.Interfaces;
using Microsoft.Practices.CompositeUI.Commands;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Zalvitec.ixleVan.Client.LicensingModule.WorkItems.Arguments;

namespace Zalvitec.ixleVan.Client.LicensingModule.WorkItems
{
    public class LicenseVerificationDialogWorkItemController : GenericWorkItemControllerBase<LicenseVerificationView, LicenseVerificationPresenter, ILicenseVerificationView>
    {
        private const string LICENSEVERIFICATION_ID = "LICENSE_VERIFICATION_DIALOG_ID";

        #region Class Methods
        #endregion Class Methods

        #region Class Properties

        public override string GetDefaultID
        {
            get
            {
                return "" + LICENSEVERIFICATION_ID;

            }
        }

        #endregion Class Properties

        #region Event Handlers
        public void ShowLicenseDialog(object sender, LicenseDetailEventArgs e)
        {
            bool detailsTabVisible = false;

            IWorkspace detailsWorkspace = base.WorkItem.RootWorkItem.Workspaces["detailsWorkspace"];
            if (detailsWorkspace != null)
            {
                DeckWorkspace parentWorkspace = detailsWorkspace as DeckWorkspace;

                if (parentWorkspace != null && parentWorkspace.Visible)
                {
                    detailsTabVisible = parentWorkspace != null && parentWorkspace.Visible;
                }
            }


            // The order of these tests matters. When the workspace is missing, detailsTabVisible
            // stays false and the ActiveSmartPart check is never reached. For example, with a
            // visible deck whose active part is some other view, the first test is false, the
            // second is true, and the popup opens.
            if (!detailsTabVisible || !(detailsWorkspace.ActiveSmartPart is LicenseVerificationView))
            {
                this.ShowDialog(new LicenseInfoViewInputArgs(LicenseInfoViewInputArgs.RenderingType.Popup, e.Message));
            }
        }

        #endregion Event Handlers
    }
}
