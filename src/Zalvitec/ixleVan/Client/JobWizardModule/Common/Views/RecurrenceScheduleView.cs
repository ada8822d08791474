using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Presenters;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Views
{
    /// <summary>
    /// The job wizard's recurrence schedule page.
    /// </summary>
    [SmartPart]
    public class RecurrenceScheduleView : WizardPage, IRecurrenceScheduleView
    {
        private RecurrenceScheduleView_Presenter _presenter;
        private Zalvitec.Windows.Forms.Wizard.Wizard _wizardContainer;

        private readonly RecurrenceScheduler _recurrenceScheduler;
        private readonly CheckBox _onDemand;

        public RecurrenceScheduleView()
        {
            Name = "RecurrenceScheduleView";
            AccessibleName = ixleVanCommonStrings.JobWizardRecurrenceScheduleName;
            AccessibleDescription = ixleVanCommonStrings.JobWizardRecurrenceScheduleDescription;
            _recurrenceScheduler = new RecurrenceScheduler { Dock = DockStyle.Fill };
            Controls.Add(_recurrenceScheduler);
            _onDemand = new CheckBox { Dock = DockStyle.Top, Text = ixleVanCommonStrings.JobWizardRecurrenceScheduleOnDemandCheckbox };
            _onDemand.CheckedChanged += delegate { _recurrenceScheduler.Enabled = !_onDemand.Checked; };
            Controls.Add(_onDemand);
        }

        public void Cleanup()
        {
            _presenter.Cleanup();
        }

        public void SetOnDemand(bool value)
        {
            _onDemand.Checked = value;
            _recurrenceScheduler.Enabled = !value;
        }

        [CreateNew]
        public RecurrenceScheduleView_Presenter Presenter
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
            _presenter.UpdateRecurrenceScheduleSettings(_recurrenceScheduler);
        }

        protected internal override void OnShowFromBack(Zalvitec.Windows.Forms.Wizard.Wizard wizard)
        {
            _wizardContainer = wizard;
            base.OnShowFromBack(wizard);
        }

        protected internal override void OnCloseFromNext(Zalvitec.Windows.Forms.Wizard.Wizard wizard, PageEventArgs e)
        {
            _presenter.Validate(_recurrenceScheduler);
            _presenter.SetRecurrenceDTO(_recurrenceScheduler);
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
