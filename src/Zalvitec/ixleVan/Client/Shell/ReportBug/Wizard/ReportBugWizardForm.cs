using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Shell.ReportBug.Wizard.Presenters;
using Zalvitec.ixleVan.Client.Shell.ReportBug.Wizard.ViewModels;
using Zalvitec.ixleVan.Client.Shell.ReportBug.Wizard.Views;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Wizard;

namespace Zalvitec.ixleVan.Client.Shell.ReportBug.Wizard
{
    /// <summary>
    /// Help/Report a Bug: the questionnaire, then the report is made by the service (BugReportRunner) and its file shown.
    /// </summary>
    [SmartPart]
    public class ReportBugWizardForm : Zalvitec.Windows.Forms.Form
    {
        private readonly Windows.Forms.Wizard.Wizard _wizard = new Windows.Forms.Wizard.Wizard();
        private readonly Questionnaire _questionnairePage = new Questionnaire();
        private readonly FinishedPage _finishedPage = new FinishedPage();
        private ReportBugWizardPresenter _presenter;

        public ReportBugWizardForm()
        {
            Text = ixleVanCommonStrings.ReportABug.Replace("&", "");
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(640, 480);
            _wizard.Dock = DockStyle.Fill;
            _wizard.Pages.AddRange(new WizardPage[] { _questionnairePage, _finishedPage });
            _questionnairePage.CloseFromNext += OnQuestionnaireDone;
            Controls.Add(_wizard);
        }

        [CreateNew]
        public ReportBugWizardPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
                _presenter.InitializeView();
            }
        }

        public void SetData(List<QuestionaireData> questionnaire, List<GatheredDataCollection> gatheredData, OutputData output)
        {
            _questionnairePage.SetQuestionaireData(questionnaire);
        }

        public void ShowWait()
        {
            _finishedPage.ShowWait();
        }

        public void ShowOutputLocation(string filePath)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<string>(ShowOutputLocation), filePath);
                return;
            }

            _finishedPage.ShowOutputLocation(filePath);
        }

        private void OnQuestionnaireDone(object sender, PageEventArgs e)
        {
            _presenter.Run();
        }
    }
}
