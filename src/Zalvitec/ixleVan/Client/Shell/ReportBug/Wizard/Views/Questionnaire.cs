/*
 * A wizard page that shows four bug-report questions and records the user's answers in the
 * QuestionaireData items passed to SetQuestionaireData. Date and description answers reach their
 * items through data binding on Answer. Reproducibility and frequency answers are written by
 * radio-button handlers into the stored items, so SetQuestionaireData must run before the user
 * picks an option. The frequency answer is either the chosen button's text or, when Other is
 * checked, the free text typed below it.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Client.Shell.ReportBug.Wizard.ViewModels;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.Shell.ReportBug.Wizard.Views
{
    public partial class Questionnaire : Windows.Forms.Wizard.WizardPage
    {
        private const string HeaderDescription = "Please fill out the following bug information.";

        public Questionnaire()
        {
            InitializeComponent();

            if(DesignMode)
                return;

            AccessibleDescription = HeaderDescription;

            // All four frequency buttons share one handler, and the Other text box has its own
            // handler, so both paths write the same FrequencyData item.
            rbtnMonthly.CheckedChanged += new EventHandler(OnFrequencyCheckedChanged);
            rbtnWeekly.CheckedChanged += new EventHandler(OnFrequencyCheckedChanged);
            rbtnDaily.CheckedChanged += new EventHandler(OnFrequencyCheckedChanged);
            rbtnOthers.CheckedChanged += new EventHandler(OnFrequencyCheckedChanged);
            txtBoxOtherFrequency.TextChanged += new EventHandler(OnFrequencyTextChanged);

            rbtnIntermittent.CheckedChanged += new EventHandler(OnReproducibilityCheckChanged);
            rbtnNotReproducible.CheckedChanged += new EventHandler(OnReproducibilityCheckChanged);
            rbtnYesReproducible.CheckedChanged += new EventHandler(OnReproducibilityCheckChanged);

            //set localized text
            rbtnYesReproducible.Text = ixleVanCommonStrings.YesReproducibleByGivenSteps;
            rbtnNotReproducible.Text = ixleVanCommonStrings.NoNotReproducible;
            rbtnIntermittent.Text = ixleVanCommonStrings.Intermittent;

            rbtnDaily.Text = ixleVanCommonStrings.OnceEveryDay;
            rbtnWeekly.Text = ixleVanCommonStrings.OnceEveryWeek;
            rbtnMonthly.Text = ixleVanCommonStrings.OnceEveryMonth;
            rbtnOthers.Text = ixleVanCommonStrings.Other;

            txtBoxOtherFrequency.NullText = ixleVanCommonStrings.PleaseSpecifyBugFreq;
        }

        private QuestionaireData FrequencyData { get; set; }
        private QuestionaireData ReproducibilityData { get; set; }

        private void OnFrequencyCheckedChanged(object sender, EventArgs e)
        {
            // The free-text box is usable only while Other is checked.
            txtBoxOtherFrequency.Enabled = rbtnOthers.Checked;
            // With Other chosen, the answer is the typed text, which may still be empty; otherwise
            // it is the sender button's label.
            FrequencyData.Answer = sender == rbtnOthers ? txtBoxOtherFrequency.Text : ((System.Windows.Forms.RadioButton)sender).Text;
        }

        private void OnFrequencyTextChanged(object sender, EventArgs e)
        {
            // Typing changes the answer only while Other is checked, so leftover text never
            // overwrites a fixed choice.
            if (rbtnOthers.Checked)
            {
                FrequencyData.Answer = txtBoxOtherFrequency.Text;
            }
        }

        private void OnReproducibilityCheckChanged(object sender, EventArgs e)
        {
            ReproducibilityData.Answer = ((System.Windows.Forms.RadioButton)sender).Text;
        }

        public void SetQuestionaireData(IList<QuestionaireData> data)
        {
            //NOTE: Use GUI element names instead of enums due to complexity of binding to enums. Too much additional coding...
            foreach (var item in data)
            {
                // Each item is routed by its Key; any key other than these four throws, so the
                // list may hold only these questions.
                switch (item.Key)
                {
                    case Facade.BugReport.QuestionKey.Date:
                        BindControls(item, DateLabel, comboCalendar1);
                        break;
                    case Facade.BugReport.QuestionKey.Description:
                        BindControls(item, label1, textboxDescription);
                        // The item's sample text becomes the grey hint shown while the description
                        // box is empty.
                        textboxDescription.NullText = item.QuestionSample;
                        break;
                    case Facade.BugReport.QuestionKey.Reproducibility:
                        label2.Text = item.Question;
                        ReproducibilityData = item;
                        break;
                    case Facade.BugReport.QuestionKey.Frequency:
                        label3.Text = item.Question;
                        FrequencyData = item;
                        break;
                    default :
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        private static void BindControls(QuestionaireData questionaireData, Windows.Forms.Controls.Label controlLabel, System.Windows.Forms.Control control)
        {
            controlLabel.Text = questionaireData.Question;
            // The control's Text is bound to the item's Answer, so user edits flow back into the
            // item.
            control.DataBindings.Add("Text", questionaireData, "Answer");
        }
    }
}
