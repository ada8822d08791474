/*
 * Kinds of task a schedule engine can run, numbered 0 to 3 by default.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Scheduling
{
    [Serializable()]
    public enum ScheduleEngineTaskTypes
    {
        PopulateList,
        CalculateRangeEndDate,
        QueryHasActivity,
        GetNextOccurrence
    }
}
