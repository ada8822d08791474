/*
 * Ways to bound a schedule's range: none, an occurrence count, or a date.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Scheduling
{
    [Serializable()]
    public enum ScheduleRangeLimitTypes
    {
        NoLimit,
        LimitByNumberOfOccurrences,
        LimitByDate,
    }
}
