/*
 * Sunday to Saturday are 0 to 6, the same numbering as System.DayOfWeek; Default is 7, outside
 * that range.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Scheduling
{
    [Serializable]
    public enum FirstDayOfWeekTypes
    {
        Sunday = 0,
        Monday = 1,
        Tuesday = 2,
        Wednesday = 3,
        Thursday = 4,
        Friday = 5,
        Saturday = 6,
        Default = 7
    }
}
