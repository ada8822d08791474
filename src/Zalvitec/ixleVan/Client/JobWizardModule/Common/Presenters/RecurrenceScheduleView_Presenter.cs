/*
 * Moves a job template's recurrence schedule between the shared active template and a
 * RecurrenceScheduler control, and checks per-minute intervals. InitializeView caches the active
 * template in _jobDTO, and every later method reads or writes that cached object, so it must run
 * first. UpdateRecurrenceScheduleSettings loads the stored schedule, or a default, into the
 * control and tells the view whether the job is on demand. Validate reports a per-minute interval
 * as valid or invalid to the view, and SetRecurrenceDTO writes the control's settings back to the
 * template. The presenter adds itself to the work item when it is built and removes itself and its
 * view on Dispose.
 */
using System;
using System.Globalization;
using Infragistics.Win.UltraWinSchedule;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Scheduling;
using AppointmentRecurrence = Zalvitec.Windows.Forms.Controls.RecurrenceScheduler.AppointmentRecurrenceEx;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Presenters
{
    public class RecurrenceScheduleView_Presenter : PresenterBase, IDisposable
    {
        private readonly WorkItem _workItem;
        private IRecurrenceScheduleView _view;
        /// <summary>
        /// The template cached by InitializeView. SetRecurrenceDTO and
        /// UpdateRecurrenceScheduleSettings dereference it without checks, so they throw
        /// NullReferenceException before InitializeView runs or after Cleanup.
        /// </summary>
        private JobTemplateDTO _jobDTO;
        private IActiveJobTemplateService _activeJobTemplateService;
        private IJobWizardInitializationService _jobWizardInitializationService;
        /// <summary>
        /// Set by the first Dispose call, so later calls skip the removal step.
        /// </summary>
        private bool disposedValue = false;

        [InjectionConstructor]
        public RecurrenceScheduleView_Presenter([ServiceDependency] WorkItem workItem)
        {
            _workItem = workItem;
            // Registers the presenter in the work item's Items; Dispose(true) undoes this.
            _workItem.Items.Add(this);
        }

        internal IRecurrenceScheduleView View
        {
            set { _view = value; }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    if ((_workItem != null))
                    {
                        _workItem.Items.Remove(this);
                        // The view is also taken out of Items here, so disposing the presenter
                        // detaches both.
                        _workItem.Items.Remove(this._view);
                    }
                }
            }
            // Set even when disposing is false, so any call marks the object as disposed.
            this.disposedValue = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [ServiceDependency]
        public IActiveJobTemplateService ActiveJobTemplateService
        {
            set { this._activeJobTemplateService = value; }
        }

        [ServiceDependency]
        public IJobWizardInitializationService JobWizardInitializationService
        {
            set { this._jobWizardInitializationService = value; }
        }

        public void InitializeView()
        {
            // Clears the old template first, so a null result from the service leaves no stale
            // template behind.
            _jobDTO = null;
            this.GetJobTemplate();
        }

        internal void GetJobTemplate()
        {
            _jobDTO = _activeJobTemplateService.ActiveJobTemplateDTO;
        }

        public void Cleanup()
        {
            _jobDTO = null;
            // _view must have been set through the View property, or this call throws.
            _view.Cleanup();
        }

        /// <summary>
        /// If the control is enabled, a new DTO built from it replaces the template's schedule. If
        /// it is disabled, an existing schedule is only flagged for removal. Each enum is cast by
        /// its numeric value, so the control's enums and the facade enums must keep matching
        /// values.
        /// </summary>
        public void SetRecurrenceDTO(RecurrenceScheduler recurrenceSchedulerControl)
        {
            if ((recurrenceSchedulerControl.Enabled))
            {
                RecurrenceDTO recurrence = new RecurrenceDTO();
                recurrence.StartTime = recurrenceSchedulerControl.Recurrence.OccurrenceStartTime;
                recurrence.DayOfMonth = recurrenceSchedulerControl.Recurrence.PatternDayOfMonth;
                recurrence.DaysOfWeek = (Zalvitec.ixleVan.Facade.Scheduling.ScheduleDaysOfWeekTypes)recurrenceSchedulerControl.Recurrence.PatternDaysOfWeek;
                recurrence.Frequency = (Zalvitec.ixleVan.Facade.Scheduling.ScheduleFrequencyTypes)recurrenceSchedulerControl.Recurrence.PatternFrequency;
                recurrence.Interval = recurrenceSchedulerControl.Recurrence.PatternInterval;
                recurrence.MonthOfYear = recurrenceSchedulerControl.Recurrence.PatternMonthOfYear;
                recurrence.OccurrenceOfDayInMonth = (Zalvitec.ixleVan.Facade.Scheduling.ScheduleDayInMonthTypes)recurrenceSchedulerControl.Recurrence.PatternOccurrenceOfDayInMonth;
                recurrence.Type = (Zalvitec.ixleVan.Facade.Scheduling.ScheduleTypes)recurrenceSchedulerControl.Recurrence.PatternType;
                recurrence.RangeLimit = (Zalvitec.ixleVan.Facade.Scheduling.ScheduleRangeLimitTypes)recurrenceSchedulerControl.Recurrence.RangeLimit;
                recurrence.RangeStartDate = recurrenceSchedulerControl.Recurrence.RangeStartDate;
                recurrence.RangeEndDate = recurrenceSchedulerControl.Recurrence.RangeEndDate;
                recurrence.RangeMaxOccurrences = recurrenceSchedulerControl.Recurrence.RangeMaxOccurrences;
                // The first day of the week is not read from the control; it is always stored as
                // Default.
                recurrence.FirstDayOfWeek = Zalvitec.ixleVan.Facade.Scheduling.FirstDayOfWeekTypes.Default;
                recurrence.IntervalDay = recurrenceSchedulerControl.Recurrence.IntervalDay;
                recurrence.IntervalHour = recurrenceSchedulerControl.Recurrence.IntervalHour;
                recurrence.IntervalMinute = recurrenceSchedulerControl.Recurrence.IntervalMinute;
                // A freshly built schedule is never marked for removal, even if the schedule it
                // replaces was.
                recurrence.RemoveRecurrenceSchedule = false;
                _jobDTO.RecurrenceSchedule = recurrence;
            }
            else
            {
                if ((_jobDTO.RecurrenceSchedule != null))
                {
                    // The object is kept and flagged instead of being nulled, so whoever saves the
                    // template can see that a schedule must be deleted.
                    _jobDTO.RecurrenceSchedule.RemoveRecurrenceSchedule = true;
                }
                else
                {
                    _jobDTO.RecurrenceSchedule = null;
                }
            }
        }


        public void UpdateRecurrenceScheduleSettings(RecurrenceScheduler recurrenceSchedulerControl)
        {
            // A placeholder appointment from now with no end, passed to Setup together with the
            // recurrence.
            Appointment tempApt = new Appointment(DateTime.Now, DateTime.MaxValue);
            var recx = new AppointmentRecurrence {RangeStartDate = DateTime.Now};

            // A missing schedule, or one whose StartTime equals DateTime.MinValue (the parsed
            // date), counts as having no schedule. The control then gets no frequency, a one-hour
            // interval, no range limit and a MinValue end date.
            if ((_jobDTO.RecurrenceSchedule == null) || (_jobDTO.RecurrenceSchedule.StartTime ==
                                                         DateTime.Parse("1/1/0001 12:00:00 AM",
                                                             new CultureInfo("en-US"))))
            {
                recx.PatternFrequency = RecurrenceScheduler.RecurrencePatternFrequencyEx.None;
                recx.IntervalDay = 0;
                recx.IntervalHour = 1;
                recx.IntervalMinute = 0;
                recx.RangeLimit = RecurrenceRangeLimit.NoLimit;
                recx.RangeEndDate = DateTime.Parse("1/1/0001 12:00:00 AM", new CultureInfo("en-US"));
            }
            else
            {
                // The reverse of the mapping in SetRecurrenceDTO, using the same numeric enum
                // casts in the other direction.
                recx.OccurrenceStartTime = _jobDTO.RecurrenceSchedule.StartTime;
                recx.PatternDayOfMonth = _jobDTO.RecurrenceSchedule.DayOfMonth;
                recx.PatternFrequency = (Zalvitec.Windows.Forms.Controls.RecurrenceScheduler.RecurrencePatternFrequencyEx)_jobDTO.RecurrenceSchedule.Frequency;
                recx.PatternDaysOfWeek = (Infragistics.Win.UltraWinSchedule.RecurrencePatternDaysOfWeek)_jobDTO.RecurrenceSchedule.DaysOfWeek;
                recx.PatternInterval = _jobDTO.RecurrenceSchedule.Interval;
                recx.PatternMonthOfYear = _jobDTO.RecurrenceSchedule.MonthOfYear;
                recx.PatternOccurrenceOfDayInMonth = (Infragistics.Win.UltraWinSchedule.RecurrencePatternOccurrenceOfDayInMonth)_jobDTO.RecurrenceSchedule.OccurrenceOfDayInMonth;
                recx.PatternType = (Infragistics.Win.UltraWinSchedule.RecurrencePatternType)_jobDTO.RecurrenceSchedule.Type;
                recx.RangeLimit = (Infragistics.Win.UltraWinSchedule.RecurrenceRangeLimit)_jobDTO.RecurrenceSchedule.RangeLimit;
                recx.RangeStartDate = _jobDTO.RecurrenceSchedule.RangeStartDate;
                recx.RangeEndDate = _jobDTO.RecurrenceSchedule.RangeEndDate;
                recx.RangeMaxOccurrences = _jobDTO.RecurrenceSchedule.RangeMaxOccurrences;
                recx.PatternOccurrenceOfDayInMonth = (Infragistics.Win.UltraWinSchedule.RecurrencePatternOccurrenceOfDayInMonth)_jobDTO.RecurrenceSchedule.OccurrenceOfDayInMonth;
                recx.IntervalDay = _jobDTO.RecurrenceSchedule.IntervalDay;
                recx.IntervalHour = _jobDTO.RecurrenceSchedule.IntervalHour;
                recx.IntervalMinute = _jobDTO.RecurrenceSchedule.IntervalMinute;
            }

            recurrenceSchedulerControl.Setup(tempApt, recx, true);

            // In the edit wizard, or once the template has been loaded before, the job is on
            // demand exactly when it has no schedule.
            if (_jobWizardInitializationService.IsEditWizard || !_jobDTO.NewLoad)
            {
                _view.SetOnDemand(_jobDTO.RecurrenceSchedule == null);
            }
            else
            {
                //Determine if this is a Pre-Seed job, by checking the ID of the template.  If 
                //the templates ID is not equal to Guid.Empty, it has already been saved in the DB
                //as an actual "pre-seed" job, if its empty, it could be either a store and forward,
                //or an advanced wizard.  Pre-Seed jobs default to On-Demand.
                _view.SetOnDemand((_jobDTO.TemplateVersionId != Guid.Empty && _jobDTO.RecurrenceSchedule == null) ||
                                  (_jobDTO.TemplateVersionId == Guid.Empty && _jobDTO.Type == JobTypes.PreseedReplicate));
                // Cleared so that later calls take the first branch and follow only the schedule.
                _jobDTO.NewLoad = false;
            }
        }

        internal void Validate(RecurrenceScheduler recurrenceScheduler)
        {
            // Only the per-minute frequency is checked. Other frequencies return without calling
            // either view method, so the view keeps its previous state.
            if (recurrenceScheduler.Recurrence.PatternFrequency != RecurrenceScheduler.RecurrencePatternFrequencyEx.by_minute)
            {
                return;
            }

            // The interval combines the day, hour and minute fields. For example, 0 days, 0 hours
            // and 4 minutes is below the 5-minute minimum and is invalid, while 0 days, 1 hour and
            // 0 minutes is valid.
            TimeSpan interval = new TimeSpan(recurrenceScheduler.Recurrence.IntervalDay,
                recurrenceScheduler.Recurrence.IntervalHour, recurrenceScheduler.Recurrence.IntervalMinute, 0);
            // The upper bound of 4,294,967 seconds, just over 49 days and 17 hours, is exclusive.
            // So 49 days 17 hours (4,294,800 seconds) passes, and 50 days fails.
            if (interval < TimeSpan.FromMinutes(5) || interval >= TimeSpan.FromSeconds(4294967))
            {
                _view.InvalidSettings();
            }
            else
            {
                _view.ValidSettings();
            }
        }
    }
}
