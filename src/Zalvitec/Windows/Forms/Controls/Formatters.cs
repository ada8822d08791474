using System;
using System.Globalization;
using Infragistics.Win.UltraWinSchedule;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>Texts and conversions of the recurrence scheduler.</summary>
    internal static class Formatters
    {
        /// <summary>The short time format of the current culture.</summary>
        public static string TimeFormatString
        {
            get { return CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern; }
        }

        /// <summary>The names of the twelve months in the current culture.</summary>
        public static string[] MonthsOfYear
        {
            get
            {
                var months = new string[12];
                Array.Copy(CultureInfo.CurrentCulture.DateTimeFormat.MonthNames, months, 12);
                return months;
            }
        }

        public static RecurrencePatternDaysOfWeek GetRecurrencePatternDaysOfWeekFromDayOfWeek(DayOfWeek dayOfWeek)
        {
            return (RecurrencePatternDaysOfWeek)(1 << (int)dayOfWeek);
        }

        /// <summary>Which occurrence of its weekday in the month <paramref name="date"/> is (the fifth counts as last).</summary>
        public static RecurrencePatternOccurrenceOfDayInMonth GetOccurrenceOfDayInMonth(DateTime date)
        {
            if (date.Day + 7 > DateTime.DaysInMonth(date.Year, date.Month))
                return RecurrencePatternOccurrenceOfDayInMonth.Last;
            return (RecurrencePatternOccurrenceOfDayInMonth)((date.Day - 1) / 7);
        }
    }
}
