/*
 * Restore kinds, numbered explicitly 0 to 4, so reordering the members keeps each value.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Scheduling
{
    [Serializable()]
    public enum RestoreRecurrenceTypes
    {
        Full = 0,
        Incremental = 1,
        Differential = 2,
        None = 3,
        Now = 4
    }
}
