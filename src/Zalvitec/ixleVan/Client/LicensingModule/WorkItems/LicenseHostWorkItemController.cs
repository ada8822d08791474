/*
 * Shows the license host view inside the shell's details workspace when the "HostLicesning"
 * command fires. The handler looks up the workspace by name from the root work item and hands it
 * to the base Show.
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
using System.Windows.Forms;

namespace Zalvitec.ixleVan.Client.LicensingModule.WorkItems
{
    public class LicenseHostWorkItemController : GenericWorkItemControllerBase<LicenseHost, LicenseHostPresenter, ILicenseHostView>
    {
        private const string LICENSEHOST_ID = "LICENSEHOSTID";

        #region Class Methods

        /// <summary>
        /// Empty override, so running the controller displays nothing; the view appears only
        /// through the command handler.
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
                return "" + LICENSEHOST_ID;
                
            }
        }

        #endregion Class Properties

        #region Event Handlers

        /// <summary>
        /// The command is bound by this exact string, spelling included, so it must match the name
        /// under which the command is raised, or the handler never runs.
        /// </summary>
        [CommandHandler("HostLicesning")]
        public void Ken(object sender, EventArgs e)
        {
             IWorkspace detailsWorkspace = base.WorkItem.RootWorkItem.Workspaces["detailsWorkspace"];

             Show(detailsWorkspace);
                       

        }

        #endregion Event Handlers
    }
}
