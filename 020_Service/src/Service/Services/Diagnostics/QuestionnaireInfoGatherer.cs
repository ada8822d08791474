using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.BugReport;

namespace Zalvitec.ixleVan.Service.Services.Diagnostics
{
    internal class QuestionnaireInfoGatherer
    {
        public static string GetBugDateAnswer(IDictionary<QuestionKey, Answer> answers)
        {
            return GetAnswer(answers, QuestionKey.WhenDidYouSeeThisProblem);
        }

        public static string GetBugDescriptionAnswer(IDictionary<QuestionKey, Answer> answers)
        {
            return GetAnswer(answers, QuestionKey.BugDescription);
        }

        public static string GetBugReproducibilityAnswer(IDictionary<QuestionKey, Answer> answers)
        {
            return GetAnswer(answers, QuestionKey.BugReproducibility);
        }

        public static string GetBugFrequencyAnswer(IDictionary<QuestionKey, Answer> answers)
        {
            return GetAnswer(answers, QuestionKey.BugFrequency);
        }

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
