/*
 * Implements New-YearlySchedule. It checks the month, day and range options, takes missing month
 * and day values from today's date, builds a yearly Schedule, asks the service client for the next
 * occurrence and writes the schedule to the pipeline. The range rules match the monthly and weekly
 * cmdlets: no limit, limit by date or limit by count. RangeEndDate and RangeByOccurrence cannot be
 * given together.
 */
using System;
using System.Management.Automation;
using ixleVan.API.PowerShell.vAPIService;
using RecurrenceType = ixleVan.API.Types.Job.RecurrenceType;
using ScheduleRangeLimitType = ixleVan.API.Types.Job.ScheduleRangeLimitType;
using ScheduleType = ixleVan.API.Types.Job.ScheduleType;

namespace ixleVan.API.PowerShell.JobShell
{
    [Cmdlet("New", "YearlySchedule", SupportsShouldProcess = true)]
    public class GetYearlySchedule : Cmdlet
    {
        #region Parameters

        /// <summary>
        /// Null means the month was not supplied, and ProcessRecord then uses the current month.
        /// </summary>
        [Parameter(
            Position = 0,
            Mandatory = false,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "Month of the year in which the job will be run (1-12)")]
        [ValidateNotNullOrEmpty]
        public int? ExecutionMonth { get; set; }

        [Parameter(
            Position = 1,
            Mandatory = false,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "Day of the month on which the job will be run (1-31)")]
        [ValidateNotNullOrEmpty]
        public int? ExecutionDayOfMonth { get; set; }

        [Parameter(
            Position = 2,
            Mandatory = false,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "Job start time. The date portion will be used as range start date.  Default is NOW. ")]
        [ValidateNotNullOrEmpty]
        public DateTime StartTime { get; set; }

        /// <summary>
        /// DateTime.MinValue, the unset default, is read as "no end date supplied".
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(
            Position = 3,
            Mandatory = false,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "Range end date")]
        public DateTime RangeEndDate { get; set; }

        [Parameter(
            Position = 4,
            Mandatory = false,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "The maximum number of times a job is executed.")]
        [ValidateNotNullOrEmpty]
        public int? RangeByOccurrence { get; set; }

        [ValidateNotNullOrEmpty]
        [Parameter(
            Position = 5,
            Mandatory = false,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "Interval.  The job will be executed every interval # of month(s)")]
        public int? Interval { get; set; }

        #endregion

        #region Overrides

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetYearlySchedule::ProcessRecord");
                IVAPIHost client = VAPIHostClientFactory.Create();
                // Comparisons with a null int? are false, so an omitted month passes and gets its
                // default later, while 0 or 13 throws.
                if (ExecutionMonth < 1 || ExecutionMonth > 12)
                    throw new ArgumentException("Valid months are 1-12");

                // An omitted day passes in the same way, while 0 or 32 throws.
                if (ExecutionDayOfMonth < 1 || ExecutionDayOfMonth > 31)
                    throw new ArgumentException("Valid days of month are 1-31");

                // This check runs on the caller's values before any defaults are filled in.
                if (RangeEndDate != DateTime.MinValue)
                {
                    if (RangeByOccurrence.HasValue == true)
                    {
                        throw new ArgumentException(
                            "RangeEndDate and RangeByOccurrence can not be both specified");
                    }
                }

                if (!ExecutionDayOfMonth.HasValue)
                {
                    // The defaults come from today. With neither month nor day given, the job runs
                    // every year on today's month and day.
                    ExecutionDayOfMonth = DateTime.Now.Day;
                }

                if (!ExecutionMonth.HasValue)
                {
                    ExecutionMonth = DateTime.Now.Month;
                }

                if (StartTime == DateTime.MinValue)
                {
                    // StartTime.Date becomes RangeStartDate below, so a defaulted start makes
                    // today at midnight the range start.
                    StartTime = DateTime.Now;
                }

                //set default interval to one month if not specified
                if (!Interval.HasValue)
                {
                    Interval = 1;
                }

                Schedule schedule = new Schedule();
                schedule.Frequency = RecurrenceType.Yearly;
                schedule.ExecutionDays = DaysOfWeek.All;
                schedule.Interval = Interval.Value;
                schedule.StartTime = StartTime;
                schedule.FirstDayOfWeek = FirstDayOfWeekSetting.Default;
                schedule.DayOfMonth = ExecutionDayOfMonth.Value;
                // Yearly schedules are the only ones here that set MonthOfYear to something other
                // than 0.
                schedule.MonthOfYear = ExecutionMonth.Value;
                schedule.TypeOfSchedule = ScheduleType.Explicit;
                schedule.RangeStartDate = StartTime.Date;
                // This is called before the range is chosen, because the unlimited case below sets
                // RangeEndDate to ten days after NextRecurrence.
                schedule.NextRecurrence = client.FillNextOccurrence(schedule);

                // Neither limit was given, so the range is unlimited, with an end date and a count
                // of 10 still filled in.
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
                // Range-check failures and service errors alike end the command, with no target
                // object.
                ThrowTerminatingError(new ErrorRecord(ex, "2", ErrorCategory.InvalidOperation, null));
            }
            finally
            {
                PSLogger.Instance.Logger.LeaveMethod("GetYearlySchedule::ProcessRecord");
            }
        }

        #endregion
    }
}
