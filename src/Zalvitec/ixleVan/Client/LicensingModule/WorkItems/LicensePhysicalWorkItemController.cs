/*
 * Handles the "PhysicalLicensing" command by showing the same license host view and presenter pair
 * that the host controller uses. The view is placed in the root work item's details workspace.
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
    public class LicensePhysicalWorkItemController : GenericWorkItemControllerBase<LicenseHost, LicenseHostPresenter, ILicenseHostView>
    {
        /// <summary>
        /// This holds the same string value as the host controller's identifier, so both
        /// controllers report an identical default ID.
        /// </summary>
        private const string LICENSEPHYSICAL_ID = "LICENSEHOSTID";

        #region Class Methods
        
        /// <summary>
        /// Does nothing, so the view is shown only when the command fires.
        /// </summary>
        public override void Run()
        {
         
        }

        #endregion Class Methods

        #region Class Properties

        public override string GetDefaultID
        {
            get
            {
                return "" + LICENSEPHYSICAL_ID;
                
            }
        }

        #endregion Class Properties

        #region Event Handlers

        [CommandHandler("PhysicalLicensing")]
        public void KenPHY(object sender, EventArgs e)
        {
            IWorkspace detailsWorkspace = base.WorkItem.RootWorkItem.Workspaces["detailsWorkspace"];

            Show(detailsWorkspace);

        }

        #endregion Event Handlers
    }
}
