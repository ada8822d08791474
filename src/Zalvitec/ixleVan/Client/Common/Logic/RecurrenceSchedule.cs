using System;
using System.Text;
using Zalvitec.ixleVan.Facade.Scheduling;

namespace Zalvitec.ixleVan.Client.Common.Logic
{
    /// <summary>
    /// Describes a job's recurrence schedule in words for the summaries and lists.
    /// </summary>
    public static class RecurrenceSchedule
    {
        public static string GetDescription(RecurrenceDTO schedule)
        {
            StringBuilder text = new StringBuilder();
            switch (schedule.Frequency)
            {
                case ScheduleFrequencyTypes.Daily:
                    text.AppendFormat("Every {0} day(s)", Math.Max(schedule.Interval, 1));
                    break;
                case ScheduleFrequencyTypes.Weekly:
                    text.AppendFormat("Every {0} week(s) on {1}", Math.Max(schedule.Interval, 1), schedule.DaysOfWeek);
                    break;
                case ScheduleFrequencyTypes.Monthly:
                    text.AppendFormat("Day {0} of every {1} month(s)", schedule.DayOfMonth, Math.Max(schedule.Interval, 1));
                    break;
                case ScheduleFrequencyTypes.Yearly:
                    text.AppendFormat("Every year on {0:MMMM} {1}", new DateTime(2000, Math.Min(Math.Max(schedule.MonthOfYear, 1), 12), 1), schedule.DayOfMonth);
                    break;
                case ScheduleFrequencyTypes.Interval:
                    text.AppendFormat("Every {0} day(s) {1} hour(s) {2} minute(s)", schedule.IntervalDay, schedule.IntervalHour, schedule.IntervalMinute);
                    break;
            }
            text.AppendFormat(" at {0:t}, starting {1:d}", schedule.StartTime, schedule.RangeStartDate);
            if (schedule.RangeLimit == ScheduleRangeLimitTypes.LimitByNumberOfOccurrences)
            {
                text.AppendFormat(", ending after {0} occurrence(s)", schedule.RangeMaxOccurrences);
            }
            else if (schedule.RangeLimit == ScheduleRangeLimitTypes.LimitByDate)
            {
                text.AppendFormat(", ending by {0:d}", schedule.RangeEndDate);
            }
            return text.ToString();
        }
    }
}
