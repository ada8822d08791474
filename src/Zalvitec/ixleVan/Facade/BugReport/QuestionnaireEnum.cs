/*
 * Bit flags that choose which of four questions to ask. All sets every bit.
 */
namespace Zalvitec.ixleVan.Facade.BugReport
{
    using System;

    [Flags]
    public enum QuestionnaireEnum
    {
        None = 0,
        BugDate = 1,
        BugDescription = 2,
        BugReproducible = 4,
        BugFrequency = 8,
        All = 0x7fffffff
    }
}
