/*
 * Implements New-WeeklySchedule. It parses a comma-separated list of day names into a combined
 * DaysOfWeek value, applies defaults for start time and interval, builds a weekly Schedule, asks
 * the service client for the next occurrence and then sets the range limit. When no days are
 * given, the schedule runs on today's weekday. The range rules match the monthly cmdlet: no limit,
 * limit by date or limit by count, with RangeEndDate and RangeByOccurrence not allowed together.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Security.Permissions;
using ixleVan.API.PowerShell.vAPIService;
using RecurrenceType = ixleVan.API.Types.Job.RecurrenceType;
using ScheduleRangeLimitType = ixleVan.API.Types.Job.ScheduleRangeLimitType;
using ScheduleType = ixleVan.API.Types.Job.ScheduleType;

namespace ixleVan.API.PowerShell.JobShell
{
    [Cmdlet("New", "WeeklySchedule", SupportsShouldProcess = true)]
    public class GetWeeklySchedule : Cmdlet
    {
        #region Parameters

        /// <summary>
        /// Unlike the other parameters, this one is not bound from pipeline property names. It
        /// takes English day names, matched case-insensitively.
        /// </summary>
        [Parameter(
            Position = 0,
            Mandatory = false,
            ValueFromPipelineByPropertyName = false,
            HelpMessage =
                "Days of the week on which the job will be run: Monday, Tuesday etc.  Sperate multiple days by ','")]
        public string ExecutionDays { get; set; }

        [Parameter(
            Position = 1,
            Mandatory = false,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "Job start time. The date portion will be used as range start date.  Default is NOW.")]
        public DateTime StartTime { get; set; }

        [ValidateNotNullOrEmpty]
        [Parameter(
            Position = 2,
            Mandatory = false,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "Range end date")]
        public DateTime RangeEndDate { get; set; }

        [ValidateNotNullOrEmpty]
        [Parameter(
            Position = 3,
            Mandatory = false,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "The maximum number of times a job is executed.")]
        public int? RangeByOccurrence { get; set; }

        [ValidateNotNullOrEmpty]
        [Parameter(
            Position = 4,
            Mandatory = false,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "Interval.  The job will be executed every interval # of week(s)")]
        public int? Interval { get; set; }

        #endregion

        #region Overrides

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetWeeklySchedule::ProcessRecord");
                IVAPIHost client = VAPIHostClientFactory.Create();
                // The conflict check comes before any defaults and reads only the values the
                // caller passed.
                if (RangeEndDate != DateTime.MinValue)
                {
                    if (RangeByOccurrence.HasValue == true)
                    {
                        throw new ArgumentException(
                            "RangeEndDate and RangeByOccurrence can not be both specified");
                    }
                }

                Schedule schedule = new Schedule();
                schedule.Frequency = RecurrenceType.Weekly;

                if (StartTime == DateTime.MinValue)
                {
                    // StartTime.Date later becomes RangeStartDate, so a defaulted start puts the
                    // range start at today's midnight.
                    StartTime = DateTime.Now;
                }

                //set default interval to one week if not specified
                if (!Interval.HasValue)
                {
                    Interval = 1;
                }

                // Each piece is trimmed, so "Monday, friday" gives "Monday" and "friday". An empty
                // piece, such as the one after a trailing comma, is kept and then rejected by the
                // switch below.
                List<string> executionDays = new List<string>();
                if (string.IsNullOrEmpty(ExecutionDays) != true)
                {
                    foreach (string executionDay in ExecutionDays.Split(','))
                    {
                        executionDays.Add(executionDay.Trim());
                    }
                }

                //convert the execution days specified as strings into the enum values.
                DaysOfWeek lastExecutionDay = DaysOfWeek.Sunday;
                // The DaysOfWeek value for today becomes the execution days when no days were
                // listed.
                DaysOfWeek currentDayOfWeek = DaysOfWeek.Sunday;
                // This maps System.DayOfWeek to the DaysOfWeek type that Schedule uses, one case
                // per weekday.
                switch (DateTime.Now.DayOfWeek)
                {
                        case DayOfWeek.Sunday: currentDayOfWeek  = DaysOfWeek.Sunday;
                            break;

                        case DayOfWeek.Monday: currentDayOfWeek  = DaysOfWeek.Monday;
                            break;

                        case DayOfWeek.Tuesday: currentDayOfWeek  = DaysOfWeek.Tuesday;
                            break;

                        case DayOfWeek.Wednesday: currentDayOfWeek  = DaysOfWeek.Wednesday;
                            break;

                        case DayOfWeek.Thursday: currentDayOfWeek  = DaysOfWeek.Thursday;
                            break;

                        case DayOfWeek.Friday: currentDayOfWeek  = DaysOfWeek.Friday;
                            break;

                        case DayOfWeek.Saturday: currentDayOfWeek  = DaysOfWeek.Saturday;
                            break;
                }
                lastExecutionDay = currentDayOfWeek;
                // This flag lets the first listed day replace today's value instead of being OR'ed
                // onto it, so today is included only when it is listed.
                bool firstExecutionDay = true;

                foreach (string executionDay in executionDays)
                {
                    DaysOfWeek nextExecutionDay = currentDayOfWeek;
                    // ToUpper makes the match case-insensitive. Every case assigns a day and
                    // anything else throws, so the starting value of nextExecutionDay is never
                    // kept.
                    switch (executionDay.ToUpper())
                    {
                        case "SUNDAY": nextExecutionDay = DaysOfWeek.Sunday;
                            break;

                        case "MONDAY": nextExecutionDay = DaysOfWeek.Monday;
                            break;

                        case "TUESDAY": nextExecutionDay = DaysOfWeek.Tuesday;
                            break;

                        case "WEDNESDAY": nextExecutionDay = DaysOfWeek.Wednesday;
                            break;

                        case "THURSDAY": nextExecutionDay = DaysOfWeek.Thursday;
                            break;

                        case "FRIDAY": nextExecutionDay = DaysOfWeek.Friday;
                            break;

                        case "SATURDAY": nextExecutionDay = DaysOfWeek.Saturday;
                            break;

                        default:
                            throw new ArgumentException(string.Format("Not a valid day: {0}.  Valid days are Monday, Tuesday, etc.  Seperate multiple days by ','", executionDay));
                    }

                    if (firstExecutionDay)
                    {
                        lastExecutionDay = nextExecutionDay;
                        firstExecutionDay = false;
                    }
                    else
                    {
                        // Later days are combined as flags, so "Monday,Wednesday" gives Monday |
                        // Wednesday, and listing a day twice changes nothing.
                        lastExecutionDay |= nextExecutionDay;
                    }
                }
                // With an empty or omitted ExecutionDays, this still holds today's weekday.
                schedule.ExecutionDays = lastExecutionDay;
                schedule.Interval = Interval.Value;
                schedule.StartTime = StartTime;
                schedule.FirstDayOfWeek = FirstDayOfWeekSetting.Default;
                schedule.DayOfMonth = 0;
                schedule.MonthOfYear = 0;
                schedule.TypeOfSchedule = ScheduleType.Explicit;
                schedule.RangeStartDate = StartTime.Date;
                // The next occurrence is computed before the range is set, because the unlimited
                // case below takes its end date from it.
                schedule.NextRecurrence = client.FillNextOccurrence(schedule);

                // Neither limit was given, so the range is unlimited, with an end ten days after
                // the next run and a count of 10 still filled in.
                if (RangeEndDate == DateTime.MinValue && RangeByOccurrence.HasValue == false)
                {
                    schedule.RangeLimit = ScheduleRangeLimitType.NoLimit;
                    schedule.RangeEndDate = schedule.NextRecurrence.AddDays(10.0);
                    schedule.RangeMaxOccurrences = 10;
                }
                else if (RangeEndDate != DateTime.MinValue)
                {
                    schedule.RangeLimit = ScheduleRangeLimitType.LimitByDate;
                    schedule.RangeEndDate = RangeEndDate;
                    // RangeMaxOccurrences still receives 10 when the range is limited by date.
                    schedule.RangeMaxOccurrences = 10;
                }
                else if (RangeByOccurrence.HasValue)
                {
                    schedule.RangeLimit = ScheduleRangeLimitType.LimitByNumberOfOccurrences;
                    schedule.RangeMaxOccurrences = RangeByOccurrence.Value;
                    // With a count limit, RangeEndDate receives the current time.
                    schedule.RangeEndDate = DateTime.Now;
                }

                WriteObject(schedule);
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // An unknown day name, conflicting range options and service errors all end the
                // command here.
                ThrowTerminatingError(new ErrorRecord(ex, "2", ErrorCategory.InvalidOperation, null));
            }
            finally
            {
                PSLogger.Instance.Logger.LeaveMethod("GetWeeklySchedule::ProcessRecord");
            }
        }

        #endregion

    }
}
