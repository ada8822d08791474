/*
 * Whether a schedule runs without end or stops at a date.
 */
using System;

namespace Zalvitec.Common.DTO.Scheduling
{
    [Serializable()]
    public enum RangeLimitTypes
        : Int32
    {
        NoLimit = 0,
        LimitByDate = 1,
    }
}
