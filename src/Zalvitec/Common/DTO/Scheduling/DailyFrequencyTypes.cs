/*
 * Whether a daily schedule runs once or repeats at an interval.
 */
namespace Zalvitec.Common.DTO.Scheduling
{
    using System;

    [Serializable()]
    public enum DailyFrequencyTypes
        : int
    {
        Once = 0,
        Every = 1
    }
}
