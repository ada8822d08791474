using System;
using System.Collections.Generic;
using System.Management.Automation;
using ixleVan.API.PowerShell.vAPIService;
using System.ServiceModel;
using System.Security.Principal;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using System.ServiceModel.Channels;
using System.Security.Cryptography.X509Certificates;
using Zalvitec.Logging;
using RecurrenceType = ixleVan.API.Types.Job.RecurrenceType;
using ScheduleRangeLimitType = ixleVan.API.Types.Job.ScheduleRangeLimitType;
using ScheduleType = ixleVan.API.Types.Job.ScheduleType;

namespace ixleVan.API.PowerShell.JobShell
{
    [Cmdlet(VerbsCommon.New, "IntervalSchedule" , SupportsShouldProcess = true)]
    public class GetIntervalSchedule : Cmdlet
    {
        #region Parameters

        [Parameter(Position = 0, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Number of days to use for interval schedule.  Default is 0.")]
        [ValidateNotNullOrEmpty]
        public System.Int32 IntervalDays
        {
            get;
            set;
        }

        [Parameter(Position = 1, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Number of hours to use for interval schedule.  Default is 0.")]
        [ValidateNotNullOrEmpty]
        public int IntervalHours
        {
            get;
            set;
        }

        [Parameter(Position = 2, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Number of minutes to use for interval schedule.  Default is 0.")]
        [ValidateNotNullOrEmpty]
        public int IntervalMinutes
        {
            get;
            set;
        }

        [Parameter(Position = 3, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Job start time. . The date portion will be used as range start date.  Default is NOW.")]
        [ValidateNotNullOrEmpty]
        public DateTime StartTime
        {
            get;
            set;
        }

        [Parameter(Position = 4, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Range end date")]
        [ValidateNotNullOrEmpty]
        public DateTime RangeEndDate {get;set;}

        [Parameter(Position = 5, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "The maximum number of times a job is executed.")]
        [ValidateNotNullOrEmpty]
        public int? RangeByOccurrence
        {
            get;
            set;
        }

        #endregion

        #region Cmdlet Members

        /// <summary>
        /// Get the schedule based on the input parameters
        /// </summary>
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetYearlySchedule::ProcessRecord");
                //check to see if we have a valid schedule
                if (IntervalMinutes == 0 && IntervalHours == 0 && IntervalDays == 0)
                {
                    throw new ArgumentException("The interval schedule requires a greater than 0 interval. Please specify a positive IntervalMinutes, IntervalHours and/or IntervalDays.");
                }

                if (IntervalMinutes < 5 && IntervalHours <= 0 && IntervalDays <=0)
                {
                    throw new ArgumentException("The interval schedule must be greater than or equal to 5 minutes.");
                }

                if (IntervalDays > 49)
                {
                    throw new ArgumentException("The interval days must be less than or equal to 49 days.");
                }
                if (IntervalDays < 0)
                {
                    throw new ArgumentException("The interval days must not be negative value.");
                }

                if (IntervalHours > 23)
                {
                    throw new ArgumentException("The interval hours must be less than or equal to 23 hours.");
                }
                if (IntervalHours < 0)
                {
                    throw new ArgumentException("The interval hours must not be negative value.");
                }

                if (IntervalMinutes > 59)
                {
                    throw new ArgumentException("The interval minutes must be less than or equal to 59 minutes.");
                }
                if (IntervalMinutes < 0)
                {
                    throw new ArgumentException("The interval minutes must not be negative value.");
                }

                if (RangeEndDate != DateTime.MinValue)
                {
                    if (RangeByOccurrence != null)
                    {
                        throw new ArgumentException("RangeEndDate and RangeByOccurrence can not be both specified");
                    }
                }

                if (StartTime == DateTime.MinValue)
                {
                    StartTime = DateTime.Now;
                }
                

                // build the new schedule
                Schedule schedule = new Schedule();
                schedule.Frequency = RecurrenceType.Interval;
                schedule.IntervalDay = IntervalDays;
                schedule.IntervalHour = IntervalHours;
                schedule.IntervalMinute = IntervalMinutes;
                schedule.ExecutionDays = DaysOfWeek.All;
                schedule.Interval = 1;
                schedule.RangeStartDate = StartTime.Date;
                schedule.StartTime = StartTime;
                schedule.FirstDayOfWeek = FirstDayOfWeekSetting.Default;
                schedule.TypeOfSchedule = ScheduleType.Explicit;
                // calculate the first backup time:  Starting time specified by the user + the repeat interval that falls after the client's current time.
                DateTime firstBackupDateTime = new DateTime(StartTime.Year, StartTime.Month, StartTime.Day, StartTime.Hour, StartTime.Minute, 0);
                DateTime nextBackupDateTime = firstBackupDateTime;

                // Since the distance between any two jobs is at least 5 minutes, so the 5-mins looping is guaranteed to 
                // find the next job after the current time which is used to save the service status.
                int iter = 0;
                TimeSpan scheduleSpan = new TimeSpan(IntervalDays, IntervalHours, IntervalMinutes, 0);
    	        // First loop is the first savepoint after "Now" that it would be done anyway, it's always
                // bigger than "Now" because the StartTime gets rounded down to the minute in the logic above, and the
                // currentTime is also rounded down by taking IncludeDays, IncludeHours and IncludeSeconds using 0 as
                // the value in each of those cases.  Also, the Span we're passing in is at least 5 minutes according to
                // the logic above.
                iter++;
                while (nextBackupDateTime < DateTime.Now)
                {
                    nextBackupDateTime = nextBackupDateTime.Add(scheduleSpan);
                    iter++;
                }
                schedule.NextRecurrence = nextBackupDateTime;

                //range does not need any calculation
                if (RangeEndDate == DateTime.MinValue && RangeByOccurrence == null)
                {
                    schedule.RangeLimit = ScheduleRangeLimitType.NoLimit;
                    // this is pointless for unlimited interval scheds, and we don't use it in the UI value, but I'm copying the logic used
                    // in setting up the non-interval scheds; maybe there is a reason for this, but it doesn't seem to matter since the
                    // "range" is not used when the Limit Type is "NoLimit"
                    schedule.RangeEndDate = schedule.RangeStartDate.AddDays(10);
                    schedule.RangeMaxOccurrences = 10;
                } else
                    if (RangeEndDate != DateTime.MinValue)
                    {
                        schedule.RangeLimit = ScheduleRangeLimitType.LimitByDate;
                        schedule.RangeEndDate = RangeEndDate;
                        // this is pointless for limit by date schedules, and we don't use it in the UI value, but I'm copying the logic
                        //used in setting up the non-interval scheds; maybe there is a reason for this
                        schedule.RangeMaxOccurrences = 10;

                    } else if (RangeByOccurrence != null)
                        {
                            schedule.RangeLimit = ScheduleRangeLimitType.LimitByNumberOfOccurrences;
                            schedule.RangeMaxOccurrences = RangeByOccurrence.GetValueOrDefault();
                            schedule.RangeEndDate = DateTime.Now;
                        }
                WriteObject(schedule);
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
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
