/*
 * Serializable keys for four questionnaire answers, numbered 0 to 3 in order.
 */
namespace Zalvitec.ixleVan.Facade.BugReport
{
    using System;

    [Serializable]
    public enum QuestionKey
    {
        Date,
        Description,
        Reproducibility,
        Frequency
    }
}
