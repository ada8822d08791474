/*
 * Opens the license host view as a dialog unless the license verification view is already on show
 * in the shell's details workspace. ShowHostLicenseDialog looks up the root work item's
 * "detailsWorkspace" and checks whether it is a visible DeckWorkspace. If so, it scans the
 * workspace's smart parts for a LicenseVerificationView, then calls the base ShowDialog with plain
 * input arguments. GetDefaultID supplies the dialog's identifier.
 */
using System;

using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.LicensingModule.Views;
using Zalvitec.ixleVan.Client.LicensingModule.Presenters;
using Zalvitec.ixleVan.Client.LicensingModule.Interfaces;
using Microsoft.Practices.CompositeUI.Commands;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;

namespace Zalvitec.ixleVan.Client.LicensingModule.WorkItems
{
    public class LicenseHostDialogWorkItemController : GenericWorkItemControllerBase<LicenseHost, LicenseHostPresenter, ILicenseHostView>
    {
        private const string LICENSEHOSTDIALOG_ID = "LICENSE_HOST_DIALOG_ID";

        #region Class Methods

        #endregion Class Methods

        #region Class Properties

        public override string GetDefaultID
        {
            get
            {
                return "" + LICENSEHOSTDIALOG_ID;
            }
        }

        #endregion Class Properties

        #region Event Handlers

        /// <summary>
        /// In effect, the dialog is skipped only when the details workspace is a visible
        /// DeckWorkspace that holds a LicenseVerificationView among its smart parts, whether or not
        /// that view is the active one. In every other case the dialog opens, including when the
        /// workspace is missing or hidden.
        /// </summary>
        public void ShowHostLicenseDialog(object sender, EventArgs e)
        {
            bool verificationViewVisible = false;
            bool detailsTabVisible = false;

            IWorkspace detailsWorkspace = base.WorkItem.RootWorkItem.Workspaces["detailsWorkspace"];
            if (detailsWorkspace != null)
            {
                DeckWorkspace parentWorkspace = detailsWorkspace as DeckWorkspace;

                if (parentWorkspace != null && parentWorkspace.Visible)
                {
                    foreach (object o in detailsWorkspace.SmartParts)
                    {
                        if (o is LicenseVerificationView)
                        {
                            verificationViewVisible = true;
                            break;
                        }
                    }
                }
                // This is set apart from the scan, so a visible deck with no verification view in
                // it still leads to the dialog opening.
                detailsTabVisible = parentWorkspace != null && parentWorkspace.Visible;
            }

            if (verificationViewVisible)
            {
                if (detailsTabVisible)
                {
                    return;
                }
                this.ShowDialog(new GenericWorkitemInputArgs());
            }
            else
            {
                this.ShowDialog(new GenericWorkitemInputArgs());
            }
        }

        #endregion Event Handlers
    }
}
