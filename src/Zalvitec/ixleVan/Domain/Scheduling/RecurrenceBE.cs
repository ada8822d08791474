/*
 * Wraps a RecurrenceDTO as a schedule entity. Every property reads the DTO and writes through
 * SetProperty, except RestoreRecurrenceType, which is held on the entity. GetNextOccurrence walks
 * forward from the range start (RangeStartDate's day at StartTime's hour and minute) by the
 * configured Frequency until it reaches a reference time, counting occurrences as it goes, and
 * then applies the range limit. DateTime.MinValue is the result for a recurrence that has ended or
 * whose settings give no step. The constructor runs this calculation against the current clock and
 * stores it in NextRecurrence, so the DTO's stored value is replaced whenever an entity is built.
 */
using System;
using Zalvitec.Common.Domain;
using Zalvitec.ixleVan.Facade.Interfaces.Scheduling;
using Zalvitec.ixleVan.Facade.Scheduling;
using System.Collections.Generic;

namespace Zalvitec.ixleVan.Domain.Scheduling
{
    public class RecurrenceBE : BusinessEntity<RecurrenceDTO>, IRecurrenceBE
    {
        /// <summary>
        /// Backs RestoreRecurrenceType. It stays at the enum's default until it is set and is never
        /// written to the DTO.
        /// </summary>
        private RestoreRecurrenceTypes restoreRecurrenceType;

        /// <summary>
        /// NextRecurrence is written straight to the DTO here rather than through its setter, and
        /// DTO.MarkChanged is called afterwards. This happens on every construction, including
        /// through ScheduleFactory.
        /// </summary>
        public RecurrenceBE(RecurrenceDTO dto)
            : base(dto)
        {
            DTO.NextRecurrence = GetNextOccurrence();
            DTO.MarkChanged();
        }

        #region Properties

        public DateTime NextRecurrence
        {
            get
            {
                return DTO.NextRecurrence;
            }
            set
            {
                // Every setter below follows the same rule: SetProperty is called only when the
                // value differs from the DTO's, so assigning an equal value raises nothing.
                if (DTO.NextRecurrence != value)
                {
                    SetProperty("NextRecurrence", value);
                }
            }
        }

        public bool RemoveRecurrenceSchedule
        {
            get
            {
                return DTO.RemoveRecurrenceSchedule;
            }
            set
            {
                if (DTO.RemoveRecurrenceSchedule != value)
                {
                    SetProperty("RemoveRecurrenceSchedule", value);
                }
            }
        }

        public Guid RecurrenceID
        {
            get
            {
                return DTO.RecurrenceID;
            }
            set
            {
                if (DTO.RecurrenceID != value)
                {
                    SetProperty("RecurrenceID", value);
                }
            }
        }

        public DateTime StartTime
        {
            get
            {
                return DTO.StartTime;
            }
            set
            {
                if (DTO.StartTime != value)
                {
                    SetProperty("StartTime", value);
                }
            }
        }

        public int DayOfMonth
        {
            get
            {
                return DTO.DayOfMonth;
            }
            set
            {
                if (DTO.DayOfMonth != value)
                {
                    SetProperty("DayOfMonth", value);
                }
            }
        }

        public ScheduleDaysOfWeekTypes DaysOfWeek
        {
            get
            {
                return DTO.DaysOfWeek;
            }
            set
            {
                if (DTO.DaysOfWeek != value)
                {
                    SetProperty("DaysOfWeek", value);
                }
            }
        }

        public ScheduleFrequencyTypes Frequency
        {
            get
            {
                return DTO.Frequency;
            }
            set
            {
                if (DTO.Frequency != value)
                {
                    SetProperty("Frequency", value);
                }
            }
        }

        public int Interval
        {
            get
            {
                return DTO.Interval;
            }
            set
            {
                if (DTO.Interval != value)
                {
                    SetProperty("Interval", value);
                }
            }
        }

        public int IntervalDay
        {
            get
            {
                return DTO.IntervalDay;
            }
            set
            {
                if (DTO.IntervalDay != value)
                {
                    SetProperty("IntervalDay", value);
                }
            }
        }

        public int IntervalHour
        {
            get
            {
                return DTO.IntervalHour;
            }
            set
            {
                if (DTO.IntervalHour != value)
                {
                    SetProperty("IntervalHour", value);
                }
            }
        }

        public int IntervalMinute
        {
            get
            {
                return DTO.IntervalMinute;
            }
            set
            {
                if (DTO.IntervalMinute != value)
                {
                    SetProperty("IntervalMinute", value);
                }
            }
        }

        public int MonthOfYear
        {
            get
            {
                return DTO.MonthOfYear;
            }
            set
            {
                if (DTO.MonthOfYear != value)
                {
                    SetProperty("MonthOfYear", value);
                }
            }
        }

        public ScheduleDayInMonthTypes OccurrenceOfDayInMonth
        {
            get
            {
                return DTO.OccurrenceOfDayInMonth;
            }
            set
            {
                if (DTO.OccurrenceOfDayInMonth != value)
                {
                    SetProperty("OccurrenceOfDayInMonth", value);
                }
            }
        }

        public ScheduleTypes ScheduleType
        {
            get
            {
                return DTO.Type;
            }
            set
            {
                if (DTO.Type != value)
                {
                    // The DTO member is named Type, so the name passed to SetProperty is Type
                    // rather than ScheduleType.
                    SetProperty("Type", value);
                }
            }
        }

        public DateTime RangeEndDate
        {
            get
            {
                return DTO.RangeEndDate;
            }
            set
            {
                if (DTO.RangeEndDate != value)
                {
                    SetProperty("RangeEndDate", value);
                }
            }
        }

        public ScheduleRangeLimitTypes RangeLimit
        {
            get
            {
                return DTO.RangeLimit;
            }
            set
            {
                if (DTO.RangeLimit != value)
                {
                    SetProperty("RangeLimit", value);
                }
            }
        }

        public int RangeMaxOccurrences
        {
            get
            {
                return DTO.RangeMaxOccurrences;
            }
            set
            {
                if (DTO.RangeMaxOccurrences != value)
                {
                    SetProperty("RangeMaxOccurrences", value);
                }
            }
        }

        public DateTime RangeStartDate
        {
            get
            {
                return DTO.RangeStartDate;
            }
            set
            {
                if (DTO.RangeStartDate != value)
                {
                    SetProperty("RangeStartDate", value);
                }
            }
        }

        public FirstDayOfWeekTypes FirstDayOfWeek
        {
            get
            {
                return DTO.FirstDayOfWeek;
            }
            set
            {
                if (DTO.FirstDayOfWeek != value)
                {
                    SetProperty("FirstDayOfWeek", value);
                }
            }
        }

        /// <summary>
        /// Lives only on this entity, not in the DTO, and ScheduleFactory's mapping does not copy
        /// it.
        /// </summary>
        public RestoreRecurrenceTypes RestoreRecurrenceType
        {
            get
            {
                return restoreRecurrenceType;
            }
            set
            {
                if (restoreRecurrenceType != value)
                {
                    restoreRecurrenceType = value;
                    // Listeners receive the name RecurrenceType, not RestoreRecurrenceType.
                    RaiseEventPropertyChanged("RecurrenceType");
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// These three explicit interface members only forward to the base entity's DTOType,
        /// IsEmpty and SyncRoot.
        /// </summary>
        Type IRecurrenceBE.DTOType
        {
            get { return base.DTOType; }
        }

        bool IRecurrenceBE.IsEmpty
        {
            get { return base.IsEmpty; }
        }

        object IRecurrenceBE.SyncRoot
        {
            get { return base.SyncRoot; }
        }

        /// <summary>
        /// Uses the current clock as the reference. The constructor relies on this overload.
        /// </summary>
        public DateTime GetNextOccurrence()
        {
            return GetNextOccurrence(DateTime.Now);
        }

        /// <summary>
        /// Calculates what the next occurrence of a recurring job would be if it was due right now
        /// </summary>
        /// <param name="referenceDateTime">Determine the next occurrence of a recurring job based on a given reference date/time</param>
        /// <returns>the next occurrence of a recurring job</returns>
        public DateTime GetNextOccurrence(DateTime referenceDateTime)
        {
            //each of these assumes that they start at the same time as scheduled
            DateTime rangeStart = new DateTime(RangeStartDate.Year, RangeStartDate.Month, RangeStartDate.Day, StartTime.Hour, StartTime.Minute, 0);
            // The walk starts at the range start. For Daily, Interval and the Monthly or Yearly
            // Explicit paths, a reference at or before that point leaves the loops unrun, and the
            // first scheduled date is returned.
            DateTime nextOccurrence = rangeStart;
            // A 1-based index of the occurrence being returned, counting the range start. It is
            // checked against RangeMaxOccurrences at the end.
            int numOccurrences = 0;

            switch (Frequency)
            {
                case ScheduleFrequencyTypes.Daily:
                    {
                        // A zero or negative day step would never advance, so it yields MinValue
                        // before anything is counted.
                        if (Interval < 1)
                            return DateTime.MinValue;

                        // Counts the range start itself as occurrence one, and each loop step adds
                        // one more.
                        numOccurrences++;
                        TimeSpan timeInterval = new TimeSpan(Interval, 0, 0, 0);

                        // Only the exact All value steps plainly by Interval days. Any other
                        // DaysOfWeek value takes the weekday-only path below, whichever days it
                        // names.
                        if (DaysOfWeek == ScheduleDaysOfWeekTypes.All)
                        {
                            // Example: Interval 2, range start at 09:00, reference two and a half
                            // days later. The loop steps to day 2 (count 2) and then to day 4
                            // (count 3), which is returned.
                            while (nextOccurrence < referenceDateTime)
                            {
                                //This is done to first increment the occurrence on the range start date
                                nextOccurrence = nextOccurrence.Add(timeInterval);
                                numOccurrences++;
                            }
                        }
                        else
                        {
                            //increment by number of days specified 
                            //if you are running on a weekday, skip on past the weekend days
                            while ((nextOccurrence < referenceDateTime) || (!IsWeekDay(nextOccurrence.DayOfWeek)))
                            {
                                //This is done to first increment the occurrence on the range start date
                                nextOccurrence = nextOccurrence.Add((IsWeekendDay(nextOccurrence.DayOfWeek) && (Interval % 7 == 0)) ? new TimeSpan(1, 0, 0, 0) : timeInterval);
                                // Every step counts, including one-day steps across a weekend.
                                // With Interval 7 and a Saturday start, the loop goes Saturday,
                                // then Sunday (+1), then Monday (+1). With Interval 2 from a
                                // Friday, it goes to Sunday and then Tuesday.
                                numOccurrences++;
                            }
                        }
                    }
                    break;

                case ScheduleFrequencyTypes.Weekly:
                    {
                        if (Interval < 1)
                            return DateTime.MinValue;

                        //Using enum type as convience, to select all days of week as a list
                        List<DayOfWeek> daysOfWeek = new List<DayOfWeek>();

                        // Collects the DayOfWeek values whose flags are set in DaysOfWeek.
                        foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
                        {
                            // Parses by the day's name, so ScheduleDaysOfWeekTypes must have a
                            // member for each DayOfWeek name, or Enum.Parse throws
                            // ArgumentException.
                            ScheduleDaysOfWeekTypes sday = (ScheduleDaysOfWeekTypes)Enum.Parse(typeof(ScheduleDaysOfWeekTypes), day.ToString());
                            // True when every bit of this day's flag is present in DaysOfWeek.
                            if ((sday & DaysOfWeek) == sday)
                            {
                                DayOfWeek tday = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), sday.ToString());
                                daysOfWeek.Add(tday);
                            }
                        }

                        //Calculate first date to start each week against
                        List<DateTime> firstDayOfWeek = new List<DateTime>();

                        // Seven consecutive days from the range start contain each selected
                        // weekday exactly once, so the list holds the first date of each in date
                        // order.
                        for (int i = 0; i < 7; i++)
                        {
                            DateTime day = nextOccurrence.AddDays(i);
                            if (daysOfWeek.Contains(day.DayOfWeek))
                            {
                                firstDayOfWeek.Add(day);
                            }
                        }

                        // With no selected weekday the inner loop below would never move
                        // nextOccurrence, so this early MinValue is what stops the do-while from
                        // running forever.
                        if (firstDayOfWeek.Count == 0)
                            return DateTime.MinValue;

                        //Calculate the next date given selected days of the week
                        do
                        {
                            // Round-robin over the week: each entry is taken, counted, then pushed
                            // Interval weeks ahead. Example: Monday and Wednesday, Interval 2,
                            // start on a Monday, reference that Thursday. Monday gives count 1,
                            // Wednesday gives count 2, and Monday two weeks later gives count 3
                            // and is returned.
                            for (int i = 0; i < firstDayOfWeek.Count; i++)
                            {
                                DateTime day = firstDayOfWeek[i];
                                nextOccurrence = day;
                                numOccurrences++;

                                firstDayOfWeek[i] = day.AddDays(7 * Interval);

                                // Stopping mid-list returns the earliest entry at or after the
                                // reference. Because this is a do-while, a reference before the
                                // range start still takes the first selected day.
                                if (nextOccurrence >= referenceDateTime)
                                    break;
                            }
                        }
                        while (nextOccurrence < referenceDateTime);
                    }
                    break;

                case ScheduleFrequencyTypes.Monthly:
                    // This Interval guard covers both Monthly schedule types. A ScheduleType other
                    // than Explicit or Calculated leaves the range start as the result.
                    if (Interval < 1)
                        return DateTime.MinValue;


                    switch (ScheduleType)
                    {
                        case ScheduleTypes.Explicit:
                            //Modifier date times so that days and hours are comparable between referenceDate and scheduleDate
                            DateTime compareDateTime = GetClampedDate(nextOccurrence, DayOfMonth);

                            // Moves one month on when the chosen day lies before the range start.
                            // For example, DayOfMonth 5 with a start on the 20th gives the 5th of
                            // the next month.
                            while (compareDateTime < nextOccurrence)
                            {
                                compareDateTime = compareDateTime.AddMonths(1);
                            }

                            // The first day reached on or after the range start is occurrence one.
                            numOccurrences++;
                            //Algorithm is:
                            //NextDate = (MaxValue(dayOfMonth, daysInMonth(referenceDateTime.Year, referenceDateTime.Month, dayOfMonth).AddMonths(n)
                            //IF (NextDate < referenceDateTime) then n = n + MonthInterval
                            while (compareDateTime < referenceDateTime)
                            {
                                // Re-clamping after each step restores the requested day.
                                // DayOfMonth 31 is clamped to the 30th in a 30-day month,
                                // AddMonths keeps the 30th, and GetClampedDate moves it back to
                                // the 31st in a 31-day month.
                                compareDateTime = GetClampedDate(compareDateTime.AddMonths(Interval), DayOfMonth);
                                numOccurrences++;
                            }

                            nextOccurrence = compareDateTime;
                            break;

                        case ScheduleTypes.Calculated:
                            //Modifier date times so that days and hours are comparable between referenceDate and scheduleDate
                            DateTime firstDayOfMonth = new DateTime(nextOccurrence.Year, nextOccurrence.Month, 1, nextOccurrence.Hour, nextOccurrence.Minute, 0);
                            // The helper picks the OccurrenceOfDayInMonth-th selected weekday of
                            // this month or of the month Interval months on. See its choice
                            // against the current clock.
                            nextOccurrence = GetNextOccurenceforCalculated(firstDayOfMonth, ScheduleFrequencyTypes.Monthly);
                            numOccurrences++;
                           
                            //Naive approach, but it works
                            while (nextOccurrence < referenceDateTime)
                            {
                                // Each pass restarts the helper from the first day of the month of
                                // its previous result, until the result is no earlier than
                                // referenceDateTime.
                                firstDayOfMonth = new DateTime(nextOccurrence.Year, nextOccurrence.Month, 1, nextOccurrence.Hour, nextOccurrence.Minute, 0);
                                nextOccurrence = GetNextOccurenceforCalculated(firstDayOfMonth, ScheduleFrequencyTypes.Monthly);
                                numOccurrences++;
                            }
                            break;
                    }

                    break;

                case ScheduleFrequencyTypes.Yearly:
                    // Yearly checks Interval only on the Explicit path. The Calculated path does
                    // not read Interval here.
                    switch (ScheduleType)
                    {
                        case ScheduleTypes.Explicit:
                            // The date below is DayOfMonth of MonthOfYear in the range start's
                            // year, clamped to that month's length and set to the start time.
                            if (Interval < 1)
                                return DateTime.MinValue;

                            //Modifier date times so that days and hours are comparable between referenceDate and scheduleDate
                            DateTime compareDateTime = new DateTime(nextOccurrence.Year, MonthOfYear, Math.Min(DayOfMonth, DateTime.DaysInMonth(nextOccurrence.Year, MonthOfYear)), nextOccurrence.Hour, nextOccurrence.Minute, 0);

                            // Moves whole years until the date is not before the range start.
                            while (compareDateTime < nextOccurrence)
                            {
                                compareDateTime = compareDateTime.AddYears(1);
                            }

                            numOccurrences++;
                            //Algorithm is:
                            //NextDate = (MaxValue(dayOfMonth, daysInMonth(referenceDateTime.Year, referenceDateTime.Month, dayOfMonth).AddMonths(n)
                            //IF (NextDate < referenceDateTime) then n = n + MonthInterval
                            while (compareDateTime < referenceDateTime)
                            {
                                // AddYears does not re-clamp, so a day that was clamped short
                                // stays short in later years, unlike the monthly path.
                                compareDateTime = compareDateTime.AddYears(Interval);
                                numOccurrences++;
                            }

                            nextOccurrence = compareDateTime;
                            break;

                        case ScheduleTypes.Calculated:
                            //Modifier date times so that days and hours are comparable between referenceDate and scheduleDate
                            DateTime firstDayOfMonth = new DateTime(nextOccurrence.Year, MonthOfYear, 1, nextOccurrence.Hour, nextOccurrence.Minute, 0);
                            // The helper's second candidate for Yearly is MonthOfYear one year
                            // later, whatever Interval holds.
                            nextOccurrence = GetNextOccurenceforCalculated(firstDayOfMonth, ScheduleFrequencyTypes.Yearly);
                            numOccurrences++;

                            //Naive approach, but it works
                            while (nextOccurrence < referenceDateTime)
                            {
                                firstDayOfMonth = new DateTime(nextOccurrence.Year, MonthOfYear, 1, nextOccurrence.Hour, nextOccurrence.Minute, 0);
                                nextOccurrence = GetNextOccurenceforCalculated(firstDayOfMonth, ScheduleFrequencyTypes.Yearly);
                                numOccurrences++;
                            }
                            break;
                    }

                    break;

                case ScheduleFrequencyTypes.Interval:
                    // Interval frequency adds days, hours and minutes together, for example 1 day
                    // and 6 hours is a 30-hour step.
                    TimeSpan interval = new TimeSpan(IntervalDay, IntervalHour, IntervalMinute, 0);
                    // A zero span leaves the range start as the result with a count of 0, so the
                    // occurrence limit does not end it for any non-negative RangeMaxOccurrences.
                    if (interval != new TimeSpan(0, 0, 0, 0))
                    {
                        numOccurrences++;
                        while (nextOccurrence < referenceDateTime)
                        {
                            //This is done to first increment the occurrence on the range start date
                            nextOccurrence = nextOccurrence.Add(interval);
                            numOccurrences++;
                        }
                    }

                    break;
            }

            //if number of occurences calculated is greater than limit then set the next sceudle retention to minvalue.
            //this indicates the recurrece has ended so look at removing the schedule
            if ((RangeLimit == ScheduleRangeLimitTypes.LimitByNumberOfOccurrences) && (numOccurrences > RangeMaxOccurrences))
            {
                // Example: max 3, daily from 09:00, reference on day 3 at 10:00. The walk reaches
                // day 4 as count 4, which exceeds 3, so the recurrence is treated as ended.
                nextOccurrence = DateTime.MinValue;
            }

            //the same as above but if the next occurrenc is later than the input end date
            if (RangeLimit == ScheduleRangeLimitTypes.LimitByDate)
            {
                // For every frequency only the date parts are compared, so an occurrence at any
                // time on RangeEndDate's day is kept.
                if (Frequency.Equals(ScheduleFrequencyTypes.Interval))
                {
                    if (nextOccurrence.Date > RangeEndDate.Date)
                    {
                        nextOccurrence = DateTime.MinValue;
                    }
                }
                else
                {
                    if (nextOccurrence.Date > RangeEndDate.Date)
                    {
                        nextOccurrence = DateTime.MinValue;
                    }
                }
            }

            // MinValue here means the recurrence has ended, Interval was below 1, or no weekly day
            // was selected.
            return nextOccurrence;
        }

        /// <summary>
        /// Returns the time of the last occurrence: estimated for an occurrence-count limit, the
        /// end date at StartTime for a date limit, and MaxValue when there is no limit.
        /// </summary>
        public DateTime GetEndOfRecurrence()
        {
            if (RangeLimit == ScheduleRangeLimitTypes.LimitByNumberOfOccurrences)
            {
                // Takes the span from RangeStartDate to the first occurrence found from it and
                // adds that span RangeMaxOccurrences times, treating occurrences as evenly spaced.
                DateTime nextAfterMax = GetNextOccurrence(RangeStartDate);
                TimeSpan diff = (nextAfterMax - RangeStartDate);
                return RangeStartDate.Add(new TimeSpan(diff.Ticks * RangeMaxOccurrences));
            }
            else if (RangeLimit == ScheduleRangeLimitTypes.LimitByDate)
            {
                // Uses RangeEndDate's day with StartTime's hour and minute and zero seconds,
                // matching how occurrences are built.
                return new DateTime(RangeEndDate.Year, RangeEndDate.Month, RangeEndDate.Day, StartTime.Hour, StartTime.Minute, 0);
            }

            return DateTime.MaxValue;
        }

        private bool IsWeekDay(DayOfWeek day)
        {
            return (day == DayOfWeek.Monday ||
                day == DayOfWeek.Tuesday ||
                day == DayOfWeek.Wednesday ||
                day == DayOfWeek.Thursday ||
                day == DayOfWeek.Friday);
        }

        /// <summary>
        /// Keeps the year, month, hour and minute of monthDate and uses the requested day or the
        /// month's last day, whichever is smaller. Day 31 in a 30-day month gives the 30th. Seconds
        /// are always zero.
        /// </summary>
        private DateTime GetClampedDate(DateTime monthDate, int day)
        {
            return new DateTime(monthDate.Year, monthDate.Month, Math.Min(day, DateTime.DaysInMonth(monthDate.Year, monthDate.Month)), monthDate.Hour, monthDate.Minute, 0);
        }

        private bool IsWeekendDay(DayOfWeek day)
        {
            return (day == DayOfWeek.Sunday || day == DayOfWeek.Saturday);

        }

        /// <summary>
        /// Get the occurrence for calculated monthly or yearly schedules
        /// </summary>
        private DateTime GetNextOccurenceforCalculated(DateTime firstDayOfMonth, ScheduleFrequencyTypes type)
        {
            //Using enum type as convience, to select all days of week as a list
            List<DayOfWeek> daysOfWeek = new List<DayOfWeek>();

            // Builds the selected weekdays the same way as the Weekly path, with the same
            // Enum.Parse requirement.
            foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
            {
                ScheduleDaysOfWeekTypes sday = (ScheduleDaysOfWeekTypes)Enum.Parse(typeof(ScheduleDaysOfWeekTypes), day.ToString());
                if ((sday & DaysOfWeek) == sday)
                {
                    DayOfWeek tday = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), sday.ToString());
                    daysOfWeek.Add(tday);
                }
            }

            List<DateTime> datesOfMonth = new List<DateTime>();
            List<DateTime> datesOfNextMonth = new List<DateTime>();
            // These start at the current time and are replaced by the switch for the five listed
            // OccurrenceOfDayInMonth values.
            DateTime later = DateTime.Now;
            DateTime hi = DateTime.Now;

            // The first scan covers every day of firstDayOfMonth's month. Callers always pass the
            // 1st, so that is the whole month.
            int DaysInCurrentMonth = DateTime.DaysInMonth(firstDayOfMonth.Year, firstDayOfMonth.Month);
            DateTime DaysInNextMonth = DateTime.Now;

            // Only Monthly and Yearly are passed by GetNextOccurrence. DaysInNextMonth holds the
            // date the second scan starts from.
            switch (type)
            {
                case ScheduleFrequencyTypes.Monthly:
                    // Interval months after the 1st stays on a 1st, so the second scan covers a
                    // whole month.
                    DaysInNextMonth = firstDayOfMonth.AddMonths(Interval);
                    break;

                case ScheduleFrequencyTypes.Yearly:
                    // Yearly callers pass the 1st of MonthOfYear, so the second scan covers the
                    // same month one year later.
                    DaysInNextMonth = firstDayOfMonth.AddYears(1);
                    break;
            }
            
            
            int DaysInNextMonthFound = DateTime.DaysInMonth(DaysInNextMonth.Year, (DaysInNextMonth.Month));          
            

            for (int i = 0; i < DaysInCurrentMonth; i++)
            {
                DateTime day = firstDayOfMonth.AddDays(i);
                if (daysOfWeek.Contains(day.DayOfWeek))
                {
                    datesOfMonth.Add(day);
                }
            }

            //Add the dates of the next month that fall within the days of the week
            for (int i = 0; i < DaysInNextMonthFound; i++)
            {
                
                // Collects the selected weekdays of the later month in date order.
                DateTime day = DaysInNextMonth.AddDays(i);
                if (daysOfWeek.Contains(day.DayOfWeek))
                {
                    datesOfNextMonth.Add(day);
                }
            }

            //This should always be the case - 1 to 5 days we are matching to ScheduleDayInMonthTypes and getting a valid date to be the earlier date for the calculated day of day
            later = DateTime.Now;
            hi = DateTime.Now;
            // Positions count selected days in date order across all chosen weekdays. With Monday
            // and Wednesday selected in a month that begins on a Tuesday, the dates are Wednesday
            // the 2nd, Monday the 7th and so on, so Second gives Monday the 7th. Any selected
            // weekday occurs at least four times a month, so indexes 0 to 3 exist. With no weekday
            // selected the lists are empty, and indexing throws ArgumentOutOfRangeException.
            switch (OccurrenceOfDayInMonth)
            {
                case ScheduleDayInMonthTypes.First:
                    later = datesOfMonth[0];
                    hi = datesOfNextMonth[0];
                    break;

                case ScheduleDayInMonthTypes.Second:
                    later = datesOfMonth[1];
                    hi = datesOfNextMonth[1];
                    break;

                case ScheduleDayInMonthTypes.Third:
                    later = datesOfMonth[2];
                    hi = datesOfNextMonth[2];
                    break;

                case ScheduleDayInMonthTypes.Fourth:
                    later = datesOfMonth[3];
                    hi = datesOfNextMonth[3];
                    break;

                case ScheduleDayInMonthTypes.Last:
                    // Last takes the final selected day of each month, which can be the fourth or
                    // fifth occurrence.
                    later = datesOfMonth[datesOfMonth.Count - 1];
                    hi = datesOfNextMonth[datesOfNextMonth.Count - 1];
                    break;
            }

            // Compares with the current clock, not with a reference date. If this month's chosen
            // day is still ahead it is returned; otherwise the same position in the later month or
            // year is returned.
            if (later > DateTime.Now)
            {
                return later;
            }
            else
            {
                return hi;
            }
        }

        #endregion
    }
}
