/*
 * Bit flags for the days of the week, one bit per day, so any set of days combines with bitwise
 * OR.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Scheduling
{
    [Serializable()]
    [Flags()]
    public enum ScheduleDaysOfWeekTypes
    {
        /// <summary>
        /// All is 127, the OR of every day bit, while None is 0.
        /// </summary>
        All = Sunday | Monday |
              Tuesday | Wednesday |
              Thursday | Friday | Saturday,
        None = 0,
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64,
        /// <summary>
        /// AllWeekdays is 62 and AllWeekendDays is 65, and together they make All.
        /// </summary>
        AllWeekdays = Monday |
                        Tuesday | Wednesday |
                        Thursday | Friday,
        AllWeekendDays = Sunday | Saturday,
    }
}
