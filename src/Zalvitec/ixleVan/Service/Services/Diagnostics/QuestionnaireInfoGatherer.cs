/*
 * Turns questionnaire answers into report text, with one public method per question and all of
 * them routed through a single lookup.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.BugReport;

namespace Zalvitec.ixleVan.Service.Services.Diagnostics
{
    internal class QuestionnaireInfoGatherer
    {
        public static string GetBugDateAnswer(IDictionary<QuestionKey, Answer> answers)
        {
            return GetAnswer(answers, QuestionKey.Date);
        }

        public static string GetBugDescriptionAnswer(IDictionary<QuestionKey, Answer> answers)
        {
            return GetAnswer(answers, QuestionKey.Description);
        }

        public static string GetBugReproducibilityAnswer(IDictionary<QuestionKey, Answer> answers)
        {
            return GetAnswer(answers, QuestionKey.Reproducibility);
        }

        public static string GetBugFrequencyAnswer(IDictionary<QuestionKey, Answer> answers)
        {
            return GetAnswer(answers, QuestionKey.Frequency);
        }

        /// <summary>
        /// Three outcomes: a missing key gives N/A, an entry not marked answered gives undisclosed,
        /// and otherwise the answer text is returned. DiagnosticsService also prints undisclosed
        /// for items that were not requested, so the two cases read the same in the report.
        /// </summary>
        private static string GetAnswer(IDictionary<QuestionKey, Answer> answers, QuestionKey question)
        {
            Answer answer;

            if (answers.TryGetValue(question, out answer))
            {
                if (!answer.Answered)
                    return "undisclosed";
                else
                    return answer.Text;
            }
            else
                return "N/A";
        }
    }
}
