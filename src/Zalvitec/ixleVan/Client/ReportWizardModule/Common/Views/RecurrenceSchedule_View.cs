using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Presenters;

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Views
{
    /// <summary>
    /// The report wizard's recurrence page: when the report runs by itself. A report with a recurrence can be published
    /// (the publication page shows); one without runs on demand only.
    /// </summary>
    [SmartPart]
    public class RecurrenceSchedule_View : WizardPage, IRecurrenceSchedule, IWizardPageView
    {
        private RecurrenceSchedule_Presenter _presenter;
        private readonly CheckBox _scheduled;
        private readonly RecurrenceScheduler _recurrenceScheduler;

        public RecurrenceSchedule_View()
        {
            Name = "RecurrenceSchedule_View";
            _scheduled = new CheckBox { Dock = DockStyle.Top, Text = "Run this report on a schedule" };
            _recurrenceScheduler = new RecurrenceScheduler { Dock = DockStyle.Fill, Enabled = false };
            _scheduled.CheckedChanged += delegate
            {
                _recurrenceScheduler.Enabled = _scheduled.Checked;
                _presenter.TogglePublicationScreen(_scheduled.Checked);
            };
            Controls.Add(_recurrenceScheduler);
            Controls.Add(_scheduled);
            ShowFromNext += ShowView;
            CloseFromNext += CloseViewFromNext;
        }

        [CreateNew]
        public RecurrenceSchedule_Presenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        private void ShowView(object sender, EventArgs e)
        {
            _presenter.InitializeView();
            _scheduled.Checked = _presenter.CheckForRecurrence();
            _presenter.TogglePublicationScreen(_scheduled.Checked);
            _presenter.UpdateRecurrenceScheduleSettings(_recurrenceScheduler);
        }

        private void CloseViewFromNext(object sender, PageEventArgs e)
        {
            if (_scheduled.Checked)
            {
                _presenter.SetRecurrenceDTO(_recurrenceScheduler);
            }
            else
            {
                _presenter.DisableRecurrenceAndPublication();
            }
        }

        public void InvalidSettings()
        {
        }

        public void ValidSettings()
        {
        }
    }
}
