/*
 * Handles the "ProductLicensing" command by showing the license verification view and its
 * presenter in the shell's details workspace, found by name from the root work item. GetDefaultID
 * gives this embedded instance an identifier that differs from the popup dialog controller's.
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

namespace Zalvitec.ixleVan.Client.LicensingModule.WorkItems
{
    public class LicenseVerificationWorkItemController : GenericWorkItemControllerBase<LicenseVerificationView, LicenseVerificationPresenter, ILicenseVerificationView>
    {
        private const string LICENSEVERIFICATION_ID = "LICENSEVERIFICATIONID";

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

        [CommandHandler("ProductLicensing")]
        public void Ken(object sender, EventArgs e)
        {
            // The workspace is looked up by name each time the command fires rather than kept in a
            // field.
            IWorkspace detailsWorkspace = base.WorkItem.RootWorkItem.Workspaces["detailsWorkspace"];

           Show(detailsWorkspace);
                       

        }

        #endregion Event Handlers
    }
}
