namespace Zalvitec.Common.DTO.Scheduling
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Because this is IXmlSerializable, XmlSerializer calls the implementer's ReadXml and WriteXml
    /// instead of serialising these properties itself; Clone from ICloneable returns object and
    /// needs a cast back to ISchedule.
    /// </summary>
    public interface ISchedule
        : ICloneable, IXmlSerializable
    {
        #region Properties

        /// <summary>
        /// Specifies the frequency to execute a scheduled operation as a daily job.
        /// </summary>
        DailyFrequencyTypes DailyFrequency
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies the time to start executing a scheduled operation for a one occurrence job.
        /// </summary>
        DateTime DailyStartTime
        {
            get;
            set;
        }


        /// <summary>
        /// Specifies the time to stop executing a scheduled operation.
        /// </summary>
        DateTime DailyEndTime
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies the time interval to use when executing a scheduled operation.
        /// </summary>
        DailyTimeSelectionTypes DailyEveryTimeInterval
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies value of the time interval (Minutes or Hours) to use when executing a scheduled operation.
        /// </summary>
        int DailyEveryTimeValue
        {
            // Counted in the unit set by DailyEveryTimeInterval, so 30 with Minutes means every 30
            // minutes and 2 with Hours every two hours.
            get;
            set;
        }

        /// <summary>
        /// Specifies the time to start executing the scheduled opertion.
        /// </summary>
        DateTime DailyOneTimeStart
        {
            get;
            set;
        }

        /// <summary>
        /// Sprcifies the day of the month (1-31) to execute a scheduled operation.
        /// </summary>
        int DayOfMonth
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies that days of the week to execute a scheduled operation.
        /// </summary>
        DaysOfWeekTypes DaysOfWeek
        {
            // Flags value, so several days combine with OR; Monday | Friday is 2 | 32 = 34.
            get;
            set;
        }

        /// <summary>
        /// Specifies the value (Daily or Weekly) to use for scheduling an operation.
        /// </summary>
        FrequencyTypes Frequency
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies the interval in which to execute the operation.
        /// </summary>
        int Interval
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies the month of the year (1-12) to execute a scheduled operation.
        /// </summary>
        int MonthOfYear
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies the date to having the schedule execute operations until.
        /// </summary>
        DateTime RangeEndDate
        {
            get;
            set;
        }

        /// <summary>
        /// Flag used to indicate whether the old schedule should be removed or not.
        /// </summary>
        bool RemoveRecurrenceSchedule
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies how the schedule should end (no limit or by date).
        /// </summary>
        RangeLimitTypes RangeLimit
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies the date to having the schedule execute operations from.
        /// </summary>
        DateTime RangeStartDate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/sets the next time this schedule will execute its job.
        /// </summary>
        DateTime NextRecurrence
        {
            get;
            set;
        }

        /// <summary>
        /// List of Yearly day to exclude while executing a job.
        /// </summary>
        List<DateTime> ExcludedAnnual
        {
            // All three exclusion lists have setters, so callers may replace them, even with null;
            // nothing here guarantees a non-null list.
            get;
            set;
        }

        /// <summary>
        /// List of days to exclude while executing a job.
        /// </summary>
        List<DateTime> ExcludedDays
        {
            get;
            set;
        }

        /// <summary>
        /// List of dates to exclude while executing a job.
        /// </summary>
        List<DateTime> ExcludedDates
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates whether this schedule is a clone.
        /// </summary>
        bool IsClone
        {
            // No setter, so only the implementing class decides whether an instance is marked as a
            // clone.
            get;
        }

        Guid ID
        {
            // Unlike IsClone, the identifier can be assigned from outside.
            get;
            set;
        }

        #endregion
    }
}
