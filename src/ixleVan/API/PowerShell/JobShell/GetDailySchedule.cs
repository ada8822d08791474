/*
 * Implements New-DailySchedule. It builds a Schedule that recurs every day, or only on weekdays
 * when WeekdayOnly is set, at the given StartTime, asks the service client for the next occurrence
 * and writes the schedule to the pipeline. The range has no limit, yet an end date ten days after
 * now and a maximum of ten occurrences are still filled in.
 */
using System;
using System.Management.Automation;
using ixleVan.API.PowerShell.vAPIService;
using RecurrenceType = ixleVan.API.Types.Job.RecurrenceType;
using ScheduleRangeLimitType = ixleVan.API.Types.Job.ScheduleRangeLimitType;
using ScheduleType = ixleVan.API.Types.Job.ScheduleType;

namespace ixleVan.API.PowerShell.JobShell
{
    [Cmdlet("New", "DailySchedule", SupportsShouldProcess = true)]
    public class GetDailySchedule : Cmdlet
    {
        #region Parameters

        [ValidateNotNullOrEmpty]
        [Parameter(
            Position = 0,
            Mandatory = true,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "Whether to run the job only on weekdays.")]
        public bool WeekdayOnly { get; set; }

        [ValidateNotNullOrEmpty]
        [Parameter(
            Position = 1,
            Mandatory = true,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "Job start time")]
        public DateTime StartTime { get; set; }

        #endregion

        #region Overrides

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetDailySchedule::ProcessRecord");
                IVAPIHost client = VAPIHostClientFactory.Create();
                Schedule schedule = new Schedule();
                schedule.Frequency = RecurrenceType.Daily;
                schedule.ExecutionDays = DaysOfWeek.All;
                // WeekdayOnly replaces DaysOfWeek.All rather than being combined with it.
                if (WeekdayOnly == true)
                {
                    schedule.ExecutionDays = DaysOfWeek.AllWeekdays;
                }
                // Interval 1 means the schedule runs every day; this cmdlet offers no parameter to
                // change it.
                schedule.Interval = 1;
                schedule.StartTime = this.StartTime;
                schedule.FirstDayOfWeek = FirstDayOfWeekSetting.Default;
                schedule.DayOfMonth = 0;
                schedule.MonthOfYear = 0;
                schedule.TypeOfSchedule = ScheduleType.Explicit;
                schedule.RangeLimit = ScheduleRangeLimitType.NoLimit;
                // RangeStartDate keeps the current time of day instead of being cut to midnight.
                // Add-BackupJobTemplate rejects a schedule whose RangeStartDate or StartTime is
                // still DateTime.MinValue.
                schedule.RangeStartDate = DateTime.Now;
                schedule.RangeEndDate = schedule.RangeStartDate.AddDays(10.0);
                schedule.RangeMaxOccurrences = 10;
                // This call comes last, so the service sees every field set above.
                schedule.NextRecurrence = client.FillNextOccurrence(schedule);

                WriteObject(schedule);
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // Any failure, including one from the service call, ends the command with no
                // target object.
                ThrowTerminatingError(new ErrorRecord(ex, "2", ErrorCategory.InvalidOperation, null));
            }
            finally
            {
                PSLogger.Instance.Logger.LeaveMethod("GetDailySchedule::ProcessRecord");
            }
        }

        #endregion
    }
}
