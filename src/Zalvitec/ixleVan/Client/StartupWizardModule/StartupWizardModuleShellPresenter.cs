/*
 * Presenter for the startup wizard shell form. The framework constructs it with the parent work
 * item, and it registers itself among that item's Items. The shell view's Presenter setter then
 * gives it the view. InitializeView, called from the form's Load, requires the parent to be a
 * StartupWizardModuleWorkItem. It sets the window title, then clears and re-adds the hosted smart
 * parts so the wizard pages are rebuilt whenever the form loads.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Localization.Properties;



namespace Zalvitec.ixleVan.Client.StartupWizardModule
{
    /// <summary>
    /// Presenter of the Startup Wizard.
    /// Pattern MVP-Model View Presenter
    /// </summary>
    public class StartupWizardModuleShellPresenter : PresenterBase
    {

        #region Methods and Functions

        [InjectionConstructor]
        public StartupWizardModuleShellPresenter(
            [ServiceDependency] WorkItem workItem)
        {
            _ParentWorkItem = workItem;
            // Adding itself to Items places the presenter in the work item's container alongside
            // the objects it manages.
            _ParentWorkItem.Items.Add(this);

        }

        /// <summary>
        /// Set-only; the shell view assigns itself here, and InitializeView uses it, so the view
        /// must be set before InitializeView runs.
        /// </summary>
        internal IStartupWizardModuleShellView View
        {
            set
            {
                _view = value;

            }
        }



        #endregion

        #region < View Events Handlers >

        #endregion < View Events Handlers >
        #region < Views methods > 
        public void InitializeView()
        {
            StartupWizardModuleWorkItem workItem = _ParentWorkItem as StartupWizardModuleWorkItem;

            // The cast yields null for any other work item type, so the presenter works only when
            // built inside the wizard module's work item.
            if (workItem == null)
            {
                throw new InvalidOperationException("Could not find the necessary workItem to complete the operation.");
            }

            // Set the title
            this._view.WizardTitle = ixleVanCommonStrings.StartupWizardNoAmp;
            // Remove the smart part wich is hosting at this time
            workItem.RemoveSmartParts();
            // Add the appropriate smart part wich will be hosted.
            workItem.AddSmartParts();
        }

        #endregion < View methods >
        #region < Private Methods and Functions >

        #endregion < Private Methods and Functions >


        #region < Private Fields > 
        private readonly WorkItem _ParentWorkItem;
        private IStartupWizardModuleShellView _view;
        #endregion < Private Fields > 
    }
}
