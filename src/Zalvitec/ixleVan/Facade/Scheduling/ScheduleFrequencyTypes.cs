/*
 * How often a schedule repeats. The implicit values run 0 to 4, and Cycle is fixed at 5.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Scheduling
{
    [Serializable()]
    public enum ScheduleFrequencyTypes
    {
        Daily,
        Weekly,
        Monthly,
        Yearly,
        Interval,
        Cycle = 5
    }
}
