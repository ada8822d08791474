/*
 * Moves a report's recurrence schedule between a RecurrenceScheduler control and the RecurrenceDTO
 * on the ReportDTO of the shared ReportWizardCommonWorkItem. UpdateRecurrenceScheduleSettings
 * loads the stored DTO into the control, or an empty pattern with no frequency when none is
 * stored. SetRecurrenceDTO writes the control's pattern back, or clears the recurrence when the
 * control is disabled. TogglePublicationScreen shows or hides the publication page, and
 * DisableRecurrenceAndPublication clears both the recurrence and the publisher list. Enumerations
 * pass between the control's types and the facade's types by plain casts, so the two sets must
 * keep matching numeric values.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Constants;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.ReportWizardModule.Constants;
using Zalvitec.ixleVan.Facade.Scheduling;
using Zalvitec.Windows.Forms.Controls;
using Infragistics.Win.UltraWinSchedule;
using System.Windows.Forms;
using System.Globalization;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Presenters
{
	public class RecurrenceSchedule_Presenter : wizardPagePresenter
	{
        #region constructors
        [InjectionConstructor]
        public RecurrenceSchedule_Presenter([ServiceDependency] WorkItem workItem) : base(workItem)
        {
            _workItem.Items.Add(this);
        }
        #endregion

		#region public properties
		internal IRecurrenceSchedule View
		{
			set
			{
				this._view = value;
			}
		}
        #endregion

        #region public methods
        /// <summary>
        /// The result is discarded, so this call has an effect only through an exception raised by
        /// its casts.
        /// </summary>
        public void InitializeView()
        {
            getJobTemplate();
        }

        /// <summary>
        /// Empty: the report's recurrence is written only by SetRecurrenceDTO.
        /// </summary>
        internal new void SaveData()
        {}

        /// <summary>
        /// Gives null when the report holds no recurrence; UpdateRecurrenceScheduleSettings treats
        /// that the same as a StartTime equal to DateTime.MinValue.
        /// </summary>
        internal RecurrenceDTO getJobTemplate()
        {
            return (RecurrenceDTO)((ReportWizardCommonWorkItem)_workItem).ReportDTO.Recurrence; ;
        }

        public void Cleanup()
        { }


        /// <summary>
        /// A disabled control stores null, leaving the report unscheduled. An enabled one replaces
        /// the stored DTO with a new one built field by field from the control's recurrence.
        /// </summary>
        public void SetRecurrenceDTO(RecurrenceScheduler recurrenceSchedulerControl)
        {
            if (recurrenceSchedulerControl.Enabled)
            {
                RecurrenceDTO recurrenceDTO = new RecurrenceDTO()
                {
                    DayOfMonth = recurrenceSchedulerControl.Recurrence.PatternDayOfMonth,
                    DaysOfWeek = (Zalvitec.ixleVan.Facade.Scheduling.ScheduleDaysOfWeekTypes)recurrenceSchedulerControl.Recurrence.PatternDaysOfWeek,
                    Frequency = (Zalvitec.ixleVan.Facade.Scheduling.ScheduleFrequencyTypes)recurrenceSchedulerControl.Recurrence.PatternFrequency,
                    Interval = recurrenceSchedulerControl.Recurrence.PatternInterval,
                    MonthOfYear = recurrenceSchedulerControl.Recurrence.PatternMonthOfYear,
                    OccurrenceOfDayInMonth = (Zalvitec.ixleVan.Facade.Scheduling.ScheduleDayInMonthTypes)recurrenceSchedulerControl.Recurrence.PatternOccurrenceOfDayInMonth,
                    Type = (Zalvitec.ixleVan.Facade.Scheduling.ScheduleTypes)recurrenceSchedulerControl.Recurrence.PatternType,
                    RangeLimit = (Zalvitec.ixleVan.Facade.Scheduling.ScheduleRangeLimitTypes)recurrenceSchedulerControl.Recurrence.RangeLimit,
                    RangeStartDate = recurrenceSchedulerControl.Recurrence.RangeStartDate,
                    RangeEndDate = recurrenceSchedulerControl.Recurrence.RangeEndDate,
                    RangeMaxOccurrences = recurrenceSchedulerControl.Recurrence.RangeMaxOccurrences,
                    FirstDayOfWeek = (Zalvitec.ixleVan.Facade.Scheduling.FirstDayOfWeekTypes)recurrenceSchedulerControl.Recurrence.PatternOccurrenceOfDayInMonth,
                    IntervalDay = recurrenceSchedulerControl.Recurrence.IntervalDay,
                    IntervalHour = recurrenceSchedulerControl.Recurrence.IntervalHour,
                    IntervalMinute = recurrenceSchedulerControl.Recurrence.IntervalMinute
                };
                try
                {
                    // A start time within 3 minutes of now, before or after, is moved to now plus
                    // 2 minutes. For example, at 10:00 both 10:02 and 9:58 become 10:02, while
                    // 10:05 and 9:55 are kept; a gap of exactly 3 minutes is also kept.
                    TimeSpan t = recurrenceSchedulerControl.Recurrence.OccurrenceStartTime - DateTime.Now;
                    if (Math.Abs(t.TotalMinutes) < 3)
                    {
                        recurrenceDTO.StartTime = DateTime.Now.AddMinutes(2);
                    }
                    else
                    {
                        recurrenceDTO.StartTime = recurrenceSchedulerControl.Recurrence.OccurrenceStartTime;
                    }
                }
                catch (Exception)
                {
                    // On any exception in the block above, the control's own start time is used as
                    // is.
                    recurrenceDTO.StartTime = recurrenceSchedulerControl.Recurrence.OccurrenceStartTime;
                }
                ((ReportWizardCommonWorkItem)_workItem).ReportDTO.Recurrence = recurrenceDTO;
                // Returning here skips the null assignment below, which therefore runs only for a
                // disabled control.
                return;
            }
            ((ReportWizardCommonWorkItem)_workItem).ReportDTO.Recurrence = null;
        }


		/// <summary>
		/// Every error is logged and then rethrown with throw, which keeps the original stack
		/// trace, so the caller still sees the failure.
		/// </summary>
		public void UpdateRecurrenceScheduleSettings(RecurrenceScheduler recurrenceSchedulerControl)
		{
            try
            {

                // Both range dates start at the current time; the empty branch replaces the end
                // date, and the stored branch replaces both.
                RecurrenceScheduler.AppointmentRecurrenceEx appointmentRecurrenceEx =
                    new RecurrenceScheduler.AppointmentRecurrenceEx() {RangeStartDate = System.DateTime.Now, RangeEndDate = System.DateTime.Now};
                RecurrenceScheduler.AppointmentRecurrenceEx appointmentRecurrenceEx2 = appointmentRecurrenceEx;
                RecurrenceDTO recurrenceDTO = getJobTemplate();

                //no stored recurrence yet: leave the schedule empty with a frequency of None
                if (recurrenceDTO == null || recurrenceDTO.StartTime == DateTime.Parse("1/1/0001 12:00:00 AM", new CultureInfo("en-US")))
                {
                    appointmentRecurrenceEx2.PatternFrequency = RecurrenceScheduler.RecurrencePatternFrequencyEx.None;
                    appointmentRecurrenceEx2.RangeLimit = RecurrenceRangeLimit.NoEndDate;
                    // The en-US culture fixes how this string parses, so on any machine it gives
                    // DateTime.MinValue, the same value the check above treats as unset.
                    appointmentRecurrenceEx2.RangeEndDate = DateTime.Parse("1/1/0001 12:00:00 AM", new CultureInfo("en-US"));
                }
                //populate the appointmentrecurrenceEx from the recurrence stored on the report
                else
                {
                    // Copies the stored DTO into the control's recurrence field by field,
                    // reversing SetRecurrenceDTO's mapping.
                    appointmentRecurrenceEx2.OccurrenceStartTime = recurrenceDTO.StartTime;
                    appointmentRecurrenceEx2.PatternDayOfMonth = recurrenceDTO.DayOfMonth;
                    appointmentRecurrenceEx2.PatternFrequency = (Zalvitec.Windows.Forms.Controls.RecurrenceScheduler.RecurrencePatternFrequencyEx)recurrenceDTO.Frequency;
                    appointmentRecurrenceEx2.PatternDaysOfWeek = (Infragistics.Win.UltraWinSchedule.RecurrencePatternDaysOfWeek)recurrenceDTO.DaysOfWeek;
                    appointmentRecurrenceEx2.PatternInterval = recurrenceDTO.Interval;
                    appointmentRecurrenceEx2.PatternMonthOfYear = recurrenceDTO.MonthOfYear;
                    appointmentRecurrenceEx2.PatternOccurrenceOfDayInMonth = (Infragistics.Win.UltraWinSchedule.RecurrencePatternOccurrenceOfDayInMonth)recurrenceDTO.OccurrenceOfDayInMonth;
                    appointmentRecurrenceEx2.PatternType = (Infragistics.Win.UltraWinSchedule.RecurrencePatternType)recurrenceDTO.Type;
                    appointmentRecurrenceEx2.RangeLimit = (Infragistics.Win.UltraWinSchedule.RecurrenceRangeLimit)recurrenceDTO.RangeLimit;
                    appointmentRecurrenceEx2.RangeStartDate = recurrenceDTO.RangeStartDate;
                    appointmentRecurrenceEx2.RangeEndDate = recurrenceDTO.RangeEndDate;
                    appointmentRecurrenceEx2.RangeMaxOccurrences = recurrenceDTO.RangeMaxOccurrences;
                    appointmentRecurrenceEx2.PatternOccurrenceOfDayInMonth = (Infragistics.Win.UltraWinSchedule.RecurrencePatternOccurrenceOfDayInMonth)recurrenceDTO.FirstDayOfWeek;
                    appointmentRecurrenceEx2.IntervalDay = recurrenceDTO.IntervalDay;
                    appointmentRecurrenceEx2.IntervalHour = recurrenceDTO.IntervalHour;
                    appointmentRecurrenceEx2.IntervalMinute = recurrenceDTO.IntervalMinute;

                }
                // Setup runs on both paths, with the appointment spanning from now to
                // DateTime.MaxValue and either the empty or the loaded recurrence.
                Appointment appointment = new Appointment(DateTime.Now, DateTime.MaxValue);
                recurrenceSchedulerControl.Setup(appointment, appointmentRecurrenceEx2, true);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("RSP update exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                throw;
            }
		}

        /// <summary>
        /// Showing passes 6 when the VM picker view is among the main shell workspace's smart parts
        /// and 5 otherwise; hiding takes only the key.
        /// </summary>
        public void TogglePublicationScreen(bool show)
        {

            ReportWizardCommonWorkItem commonWorkItem = (ReportWizardCommonWorkItem)this._workItem;
            if (show)
            {
                IWorkspace workspace = commonWorkItem.Workspaces[WorkSpaceNames.MAIN_SHELL_WORKSPACE];
                object SMP = commonWorkItem.SmartParts.Get(SmartPartNames.SET_REPORT_VMPICKER_VIEW);

                if (workspace.SmartParts.Contains(SMP))
                {
                    commonWorkItem.ShowSmartPart(SmartPartNames.SET_REPORT_PUBLICATION_VIEW, 6);
                }
                else
                {
                    commonWorkItem.ShowSmartPart(SmartPartNames.SET_REPORT_PUBLICATION_VIEW, 5);
                }
            }
            else
            {
                commonWorkItem.HideSmartPart(SmartPartNames.SET_REPORT_PUBLICATION_VIEW);
            }
        }

        /// <summary>
        /// True while any RecurrenceDTO is stored, as after SetRecurrenceDTO with an enabled
        /// control; false after it stores null or after DisableRecurrenceAndPublication.
        /// </summary>
        public bool CheckForRecurrence()
        {
            if (((ReportWizardCommonWorkItem)this._workItem).ReportDTO.Recurrence != null)
                return true;

            return false;
        }

        /// <summary>
        /// Publishers is cleared in place rather than replaced, so every holder of that list sees
        /// it empty; a null list stays null.
        /// </summary>
        public void DisableRecurrenceAndPublication()
        {
            ((ReportWizardCommonWorkItem)this._workItem).ReportDTO.Recurrence = null;
            var lstPublishers = ((ReportWizardCommonWorkItem)this._workItem).ReportDTO.Publishers;
            if (lstPublishers != null)
                lstPublishers.Clear();
        }
        #endregion
	}
}
