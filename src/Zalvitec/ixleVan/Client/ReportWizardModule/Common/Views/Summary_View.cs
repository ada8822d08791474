using System;
using System.Text;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Presenters;

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Views
{
    /// <summary>
    /// The report wizard's last page: what the report will hold, before Finish saves it.
    /// </summary>
    [SmartPart]
    public class Summary_View : WizardPage, ISummaryView, IWizardPageView
    {
        private SummaryPresenter _presenter;
        private readonly TextBox _summary;

        public Summary_View()
        {
            Name = "Summary_View";
            IsFinishPage = true;
            _summary = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            Controls.Add(_summary);
            ShowFromNext += delegate { Initialize(); };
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

        public void Initialize()
        {
            _presenter.PopulateInformation();
        }

        public void PopulateInformation(ReportDTO report)
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine("Name: " + report.Name);
            text.AppendLine("Type: " + report.Type);
            text.AppendLine("Scheduled: " + (report.Recurrence != null ? "yes" : "no"));
            if (report.InputFilters != null)
            {
                foreach (string filter in report.InputFilters.Keys)
                {
                    text.AppendLine("Filter: " + filter);
                }
            }
            _summary.Text = text.ToString();
        }

        public void InvalidSettings()
        {
        }

        public void ValidSettings()
        {
        }
    }
}
