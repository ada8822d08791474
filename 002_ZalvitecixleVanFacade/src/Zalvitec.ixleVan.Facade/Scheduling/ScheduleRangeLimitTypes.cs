using System;

namespace Zalvitec.ixleVan.Facade.Scheduling
{
    [Serializable()]
    public enum ScheduleRangeLimitTypes
    {
        NoLimit,
        LimitByNumberOfOccurrences,
        LimitByDate,
        AfterDateRangeMarker = LimitByNumberOfOccurrences,
        EndByDateMarker = LimitByDate,
        NoEndDate = NoLimit,
        NumberOfOccurrences = LimitByNumberOfOccurrences,
        EndByDate = LimitByDate
    }
}
