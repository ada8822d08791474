/*
 * Schedule recurrence frequency, daily as 0 or weekly as 1.
 */
namespace Zalvitec.Common.DTO.Scheduling
{
    using System;
    [Serializable()]
    public enum FrequencyTypes
        : Int32
    {
        Daily = 0,
        Weekly = 1,
    }
}
