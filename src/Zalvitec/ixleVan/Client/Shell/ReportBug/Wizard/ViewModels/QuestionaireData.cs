/*
 * Holds one questionnaire question and its answer text. ToAnswer copies the key and text into an
 * Answer that is always marked answered, even when the text is empty.
 */
using Zalvitec.ixleVan.Facade.BugReport;

namespace Zalvitec.ixleVan.Client.Shell.ReportBug.Wizard.ViewModels
{
    public class QuestionaireData
    {
        public QuestionKey Key { get; set; }
        public string Question { get; set; }
        public string QuestionSample { get; set; }
        public string Answer { get; set; }

        public Answer ToAnswer()
        {
            return new Answer
            {
                Answered = true,
                Question = Key,
                Text = Answer
            };
        }
    }
}
