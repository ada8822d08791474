/*
 * Ordinal positions within a month, with None as the zero default.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Scheduling
{
    [Serializable()]
    public enum ScheduleDayInMonthTypes
    {
        None = 0,
        First = 1,
        Second = 2,
        Third = 3,
        Fourth = 4,
        Last = 5
    }
}
