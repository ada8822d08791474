/*
 * Explicit is 0 and Calculated is 1, so an unset value reads as Explicit.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Scheduling
{
    [Serializable()]
    public enum ScheduleTypes
    {
        Explicit,
        Calculated,
    }
}
