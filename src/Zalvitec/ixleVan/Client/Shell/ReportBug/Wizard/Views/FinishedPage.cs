/*
 * Final wizard page that switches between a waiting panel while the report is built and a result
 * panel with a link to the output file. ShowWait shows the waiting panel and hides the Finish
 * button. ShowOutputLocation fills in the link, swaps the panels back and shows Finish again.
 * Whichever method ran last decides what is visible.
 */
using System.Windows.Forms;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Dialogs;
using Zalvitec.Windows.Forms.Wizard;

namespace Zalvitec.ixleVan.Client.Shell.ReportBug.Wizard.Views
{
    public partial class FinishedPage : WizardPage
    {
        public FinishedPage()
        {
            InitializeComponent();
            HeaderLabel.Text = ixleVanCommonStrings.ReportCreated;
            DescriptionLabel.Text = ixleVanCommonStrings.ReportCreatedDescription;
        }

        public void ShowWait()
        {
            Waiter.Text = ixleVanCommonStrings.CreatingixleVanBgReport;
            HideFinishButton = true;
            WaitPanel.Visible = true;
            ResultPanel.Visible = false;
        }

        public void ShowOutputLocation(string filePath)
        {
            var text = ixleVanCommonStrings.OutputLocation+" <a href=\"" + filePath + "\">" + filePath + "</a>";
            OutputLocationLinkLabel.Value = text;
            OutputLocationLinkLabel.BaseURL = filePath;
            ResultPanel.Visible = true;
            WaitPanel.Visible = false;
            HideFinishButton = false;
        }
    }
}
