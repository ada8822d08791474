/*
 * Describes a recurrence pattern as a set of settable properties typed by this namespace's
 * scheduling enums. Any implementer must also support cloning, disposal, and reading and writing
 * itself as XML.
 */
using System;
using System.Xml.Serialization;

namespace Zalvitec.ixleVan.Facade.Scheduling
{
    public interface IRecurrence : ICloneable, IDisposable, IXmlSerializable
    {
        /// <summary>
        /// ID has no setter, and neither does IsClone. Callers can only read them; the implementing
        /// class decides their values.
        /// </summary>
        Guid ID { get; }

        DateTime StartTime { get; set; }

        int DayOfMonth { get; set; }

        ScheduleDaysOfWeekTypes DaysOfWeek { get; set; }

        ScheduleFrequencyTypes Frequency { get; set; }

        int Interval { get; set; }

        int MonthOfYear { get; set; }

        ScheduleDayInMonthTypes OccurrenceOfDayInMonth { get; set; }

        ScheduleTypes Type { get; set; }

        DateTime RangeEndDate { get; set; }

        ScheduleRangeLimitTypes RangeLimit { get; set; }

        int RangeMaxOccurrences { get; set; }

        DateTime RangeStartDate { get; set; }

        FirstDayOfWeekTypes FirstDayOfWeek { get; set; }

        int IntervalDay { get; set; }

        int IntervalHour { get; set; }

        int IntervalMinute { get; set; }

        bool IsClone { get; }
    }
}
