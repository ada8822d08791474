using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Presenters;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Views
{
    /// <summary>
    /// The job wizard's welcome page.
    /// </summary>
    [SmartPart]
    public class WelcomeView : WizardPage, IWelcomeView
    {
        private WelcomeView_Presenter _presenter;
        private Zalvitec.Windows.Forms.Wizard.Wizard _wizardContainer;

        private readonly CheckBox _doNotShow;

        public WelcomeView()
        {
            Name = "WelcomeView";
            System.Windows.Forms.Label text = new System.Windows.Forms.Label { Dock = DockStyle.Fill, Text = "This wizard creates a job: choose what to protect, where to keep it, and when it runs." };
            _doNotShow = new CheckBox { Dock = DockStyle.Bottom, Text = "Do not show this page again" };
            _doNotShow.CheckedChanged += delegate { _presenter.ShowWelcomePageChanged(_doNotShow.Checked); };
            Controls.Add(text);
            Controls.Add(_doNotShow);
        }

        [CreateNew]
        public WelcomeView_Presenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        protected internal override void OnShowFromNext(Zalvitec.Windows.Forms.Wizard.Wizard wizard)
        {
            _wizardContainer = wizard;
            base.OnShowFromNext(wizard);
            _presenter.InitializeView();
        }

        protected internal override void OnShowFromBack(Zalvitec.Windows.Forms.Wizard.Wizard wizard)
        {
            _wizardContainer = wizard;
            base.OnShowFromBack(wizard);
        }

        protected internal override void OnCloseFromNext(Zalvitec.Windows.Forms.Wizard.Wizard wizard, PageEventArgs e)
        {

            base.OnCloseFromNext(wizard, e);
        }

        public void InvalidSettings()
        {
            if (_wizardContainer != null)
                _wizardContainer.NextEnabled = false;
        }

        public void ValidSettings()
        {
            if (_wizardContainer != null)
                _wizardContainer.NextEnabled = true;
        }
    }
}
