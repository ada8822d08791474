/*
 * Presents the job wizard's welcome page. Its one working action stores the page's "do not show"
 * choice in the wizard initialization service, which is injected through the
 * JobWizardInitializationService setter.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;



using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;


namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Presenters
{
    public class WelcomeView_Presenter : PresenterBase
    {
        private readonly WorkItem _ParentWorkItem;
        private IWelcomeView _view;

        #region Services

        private IJobWizardInitializationService jobWizardInitializationService;

        #endregion

        #region Constructor and Public Members

        [InjectionConstructor]
        public WelcomeView_Presenter([ServiceDependency]WorkItem workItem)
        {
            // Adds itself to the work item's Items when created.
            _ParentWorkItem = workItem;
            _ParentWorkItem.Items.Add(this);
        }

        #region Properties

        internal IWelcomeView View
        {
            set { _view = value; }
        }

        #endregion

        #region Services

        #region Properties

        [ServiceDependency]
        public IJobWizardInitializationService JobWizardInitializationService
        {
            set { this.jobWizardInitializationService = value; }
        }

        #endregion

        #endregion


        #endregion

        internal void InitializeView()
        {
        }

        /// <summary>
        /// The flag is stored inverted: checking do-not-show passes true here and sets
        /// ShowWelcomeScreen to false.
        /// </summary>
        public void ShowWelcomePageChanged(bool DoNotShowWelcomePage)
        {
            this.jobWizardInitializationService.ShowWelcomeScreen = !DoNotShowWelcomePage;
        }
    }
}
