using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Client.Common.UserControls;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Presenters;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Views
{
    /// <summary>
    /// The job wizard's summary page.
    /// </summary>
    [SmartPart]
    public class SummaryView : WizardPage, ISummaryView
    {
        private SummaryPresenter _presenter;
        private Zalvitec.Windows.Forms.Wizard.Wizard _wizardContainer;

        private readonly JobSummaryView _jobSummaryView;

        public SummaryView()
        {
            Name = "SummaryView";
            IsFinishPage = true;
            AccessibleName = ixleVanCommonStrings.Summary;
            AccessibleDescription = ixleVanCommonStrings.JobWizardSummaryDescription;
            _jobSummaryView = new JobSummaryView { Dock = DockStyle.Fill };
            Controls.Add(_jobSummaryView);
        }

        [CreateNew]
        public SummaryPresenter Presenter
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
            _presenter.SetReplicationSourceHostName();
            _jobSummaryView.ShowJobTemplateDetail(_presenter.jobTemplateDTO, true);
            _jobSummaryView.ExpandAll(true);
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
