/*
 * Shows the user's job templates in one of three lists: scheduled (enabled, with a recurrence
 * schedule), on-demand (enabled, with no schedule) and disabled, and keeps the toolbar in step
 * with the grid selection. A view change enters through ChangeMyJobView, which sets the toolbar
 * buttons and calls LoadData. LoadData runs InnerLoadData behind a wait form; InnerLoadData
 * rebuilds the shared grid list _jobTemplateData and the calendar list _apptList under LoadLock
 * and hands both to the view. Selection flows through OnBeforeSelectChange into
 * SelectedJobTemplates and RefreshDetail, which sets _toolBarjobDTO, and the command handlers act
 * on those two fields. Template and job notifications either patch rows in place or reload the
 * current list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Common.DTO;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.Common.Interfaces;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Client.MyJobsModule.Components;
using Zalvitec.ixleVan.Client.MyJobsModule.Interfaces;
using Zalvitec.ixleVan.Client.MyJobsModule.Properties;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;
using Zalvitec.ixleVan.Client.MyJobsModule.Views;
using Zalvitec.ixleVan.Client.MyJobsModule.WorkItems;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Scheduling;
using Zalvitec.ixleVan.Localization.Properties;
using static Zalvitec.Windows.Forms.Controls.RecurrenceScheduler;
using Zalvitec.Windows.Forms.Dialogs;

namespace Zalvitec.ixleVan.Client.MyJobsModule.Presenters
{
	using Resources = Zalvitec.ixleVan.Client.MyJobsModule.Properties.Resources;
	/// <summary>
	/// The class is not partial, so fields used here but not declared here, such as _view,
	/// _selectedTemplate, _activityType and _workItemController, come from MyJobsPresenterBase.
	/// </summary>
	public class UpcomingActivityPresenter : MyJobsPresenterBase
	{
		/// <summary>
		/// Holds four controls that ManageTabs finds once by name. Slot 0 is the tab control, 1 is
		/// its parent, 2 is the tab page and 3 is the activity grid. Keeping them lets the grid
		/// move between the tab page and the parent across list switches.
		/// </summary>
		private readonly Control[] _tempControlContainer = new Control[4];
		/// <summary>
		/// Joins a host or repository name to a machine name in Source and Destination texts, so
		/// "Repo1" and "VM7" give "Repo1: VM7".
		/// </summary>
		private const string SEPARATOR = ": ";

		/// <summary>
		/// The grid's data source, bound in SetDataSource. InnerLoadData rebuilds it on each load,
		/// and the notification handlers change its rows in place.
		/// </summary>
		private readonly JobTemplateBindingList<UpcomingTemplateListItem> _jobTemplateData
			= new JobTemplateBindingList<UpcomingTemplateListItem>();

		public JobTemplateBindingList<UpcomingTemplateListItem> JobTemplateData
		{
			get { return _jobTemplateData; }
		}

		/// <summary>
		/// Calendar appointments built in the same pass as the grid rows. They are cleared and
		/// refilled on every load and passed to the view together with the grid list.
		/// </summary>
		private readonly BindingList<Appointment> _apptList = new BindingList<Appointment>();
		/// <summary>
		/// The template that the Run, Edit, Failover and Test Failover handlers act on. It is set
		/// by a single-row selection in RefreshDetail and by add or edit notifications, and it
		/// becomes null after a remove notification.
		/// </summary>
		private JobTemplateDTO _toolBarjobDTO;

		/// <summary>
		/// The templates of every row in the latest non-empty grid selection. Remove, Enable and
		/// Disable act on this whole list, while Run and Edit use only _toolBarjobDTO.
		/// </summary>
		private List<JobTemplateDTO> SelectedJobTemplates;

		/// <summary>
		/// Static, so every instance of this presenter shares it. It serializes the list rebuild in
		/// InnerLoadData with the task assignment in CreateRestoreTemplateTasks.
		/// </summary>
		private static readonly object LoadLock = new object();

		/// <summary>
		/// Lets WaitForm.Show call InnerLoadData, with the activity type passed in its object
		/// array.
		/// </summary>
		private delegate void InnerLoadDataDelegate(ActivityTypes activityType);

		#region Constructors

		/// <summary>
		/// Adding itself to the work item's Items brings the presenter under that work item, where
		/// its CommandHandler and EventPublication attributes take effect.
		/// </summary>
		[InjectionConstructor]
		public UpcomingActivityPresenter([ServiceDependency] ControlledWorkItem<ModuleController> moduleController)
		{
			_workItemController = moduleController;
			_workItemController.Items.Add(this);
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Runs on every view change but does work only for the three job lists. For any other list
		/// it just sets IsCurrent to false, and OnBeforeSelectChange then ignores grid selections.
		/// </summary>
		public override void ChangeMyJobView(object sender, MyJobsChangeViewEventArgs e)
		{
			IsCurrent = (e.ActivityTypes.Equals(ActivityTypes.MyJobs))
			            || (e.ActivityTypes.Equals(ActivityTypes.MyNextJobs))
			            || (e.ActivityTypes.Equals(ActivityTypes.MyDisabledJobs));
			if (IsCurrent)
			{
				// The hourglass is turned off in finally, so a load that throws does not leave it
				// on.
				try
				{
					ModuleController.Controller.SetNavigationHourglass(true);
					// These states are defaults for a list with no selection yet. A single-row
					// selection later replaces them through RefreshDetail.
					ModuleController.Controller.SetToolBarButton(ToolBarAction.Cancel, string.Empty, false, true);
					ModuleController.Controller.SetToolBarButton(ToolBarAction.Run2, ixleVanCommonStrings.Run, false, false);
					ModuleController.Controller.SetToolBarButton(ToolBarAction.Remove, ixleVanCommonStrings.Remove, true, true);
					ModuleController.Controller.SetToolBarButton(ToolBarAction.Run, ixleVanCommonStrings.Run, true, true);
					ModuleController.Controller.SetToolBarButton(ToolBarAction.Edit, ixleVanCommonStrings.Edit, true, true);
					ModuleController.Controller.SetToolBarButton(ToolBarAction.Add, ixleVanCommonStrings.Add, true, true);

					// Makes sure the add-job popup has its entries and their enabled state before
					// the list is shown.
					SetupAddJobButtons();
					// The scheduled and on-demand lists offer only Disable, and the disabled list
					// offers only Enable.
					if (e.ActivityTypes.Equals(ActivityTypes.MyJobs) || e.ActivityTypes.Equals(ActivityTypes.MyNextJobs))
					{
						ModuleController.Controller.SetToolBarButton(
							ToolBarAction.Enable, ixleVanCommonStrings.Enable, false, false);
						ModuleController.Controller.SetToolBarButton(
							ToolBarAction.Disable, ixleVanCommonStrings.Disable, true, true);
					}
					else if (e.ActivityTypes.Equals(ActivityTypes.MyDisabledJobs))
					{
						ModuleController.Controller.SetToolBarButton(
							ToolBarAction.Enable, ixleVanCommonStrings.Enable, true, true);
						ModuleController.Controller.SetToolBarButton(
							ToolBarAction.Disable, ixleVanCommonStrings.Disable, false, false);
					}

					// Remembers the mode for the code that later reloads or re-sorts this list.
					_activityType = e.ActivityTypes;

					// A template carried in the event takes precedence. Otherwise the template
					// last used by the toolbar stays selected.
					SetSelectedTemplate(e);
					SetActivityFormHeader(e.ActivityTypes);

					LoadData(e.ActivityTypes);
				}
				finally
				{
					ModuleController.Controller.SetNavigationHourglass(false);
				}
			}
		}

		private void SetSelectedTemplate(MyJobsChangeViewEventArgs eventArgs)
		{
			_selectedTemplate = (eventArgs.JobTemplateDto != null) ? eventArgs.JobTemplateDto : _toolBarjobDTO;
		}

		public void OnBeforeSelectChange(object sender, BeforeSelectChangeEventArgs e)
		{
			// An empty selection, or one made while another list is current, leaves
			// SelectedJobTemplates and the detail pane unchanged.
			if (e.NewSelections.Rows.Count > 0 && IsCurrent)
			{
				List<object> selectedObjs = e.NewSelections.Rows.Cast<UltraGridRow>()
					.Select(row => row.ListObject).ToList();

				// A row is either a template row or one of its per-savepoint task rows, and both
				// map to their template. Three task rows of one restore template therefore give
				// three entries of that same template. Rows without a template are dropped.
				SelectedJobTemplates = selectedObjs.Select(selectedObj => selectedObj is UpcomingTemplateTasksListItem
						? (JobTemplateDTO) ((UpcomingTemplateTasksListItem) selectedObj).JobTemplateDTO
						: ((UpcomingTemplateListItem) selectedObj).JobTemplateDTO)
					.Where(selectedJobTemplateDto => selectedJobTemplateDto != null).ToList();
				// A CannotRetrieveTemplateVersionIdException raised while refreshing the detail is
				// only logged as a warning, so the selection change itself still completes.
				try
				{
					RefreshDetail(selectedObjs, sender as IJobSummaryView);
				}
				catch (CannotRetrieveTemplateVersionIdException exception)
				{
					Logger.Get().WriteWarning(exception);
				}
			}
		}
		#endregion

		#region Public Events

		/// <summary>
		/// Raised by TestFailoverJob, carrying the chosen template, to any subscriber of this
		/// global topic.
		/// </summary>
		[EventPublication("Global::ixleVan//Client//TestFailoverDialogEven", PublicationScope.Global)]
		public event EventHandler<DataEventArgs<JobTemplateDTO>> OnTestFailoverDialog;

		/// <summary>
		/// Raised by EditJob with the template ID and the job type it maps to.
		/// </summary>
		[EventPublication("Global:ixleVan//JobTemplateEdit", PublicationScope.Global)]
		public event EventHandler<JobIdentifierEventArgs> EditSelectedJob;

		#endregion

		#region Private Methods

		private void LoadData(ActivityTypes activityType)
		{
			// The detail pane is collapsed while the wait form runs. It is reopened after
			// WaitForm.Show returns, and only if it was open before.
			var collapsedDetailIfShown = _view.IsDetailShown;
			if (collapsedDetailIfShown)
			{
				_view.HideDetail();
			}
			WaitForm.Show(ixleVanCommonStrings.PleaseWaitUntilLoadingCompletes,
				new InnerLoadDataDelegate(InnerLoadData), new object[] {activityType});
			if (collapsedDetailIfShown)
			{
				_view.ShowDetail();
			}
		}

		/// <summary>
		/// Expands an interval schedule into one appointment per run, because the calendar gets no
		/// recurrence pattern for it. With a 6-hour interval starting at 08:00, runs fall at 08:00,
		/// 14:00, 20:00 and so on. NoLimit stops 400 days from now, LimitByNumberOfOccurrences
		/// stops after RangeMaxOccurrences runs, and LimitByDate stops at 23:59 on RangeEndDate.
		/// Any other range limit adds nothing.
		/// </summary>
		private void AddAppointmentsForInterval(JobTemplateDTO jobTemplateDto)
		{
			int maxOccurrences = jobTemplateDto.RecurrenceSchedule.RangeMaxOccurrences;
			DateTime startTime = jobTemplateDto.RecurrenceSchedule.StartTime;

			switch (jobTemplateDto.RecurrenceSchedule.RangeLimit)
			{
				case ScheduleRangeLimitTypes.NoLimit:
					// The 400-day horizon is the only bound on an open-ended schedule.
					while (startTime < DateTime.Now.AddDays(400))
					{
						startTime = RunAddSingleAppointmentMethod(jobTemplateDto, startTime);
					}
					break;

				case ScheduleRangeLimitTypes.LimitByNumberOfOccurrences:
					for (int index = 0; index < maxOccurrences; index++)
					{
						startTime = RunAddSingleAppointmentMethod(jobTemplateDto, startTime);
					}
					break;

				case ScheduleRangeLimitTypes.LimitByDate:
					// Adding 23:59 lets runs on the end date itself count. An end date of midnight
					// on the 10th still admits a run at 18:00 on the 10th.
					while (startTime < jobTemplateDto.RecurrenceSchedule.RangeEndDate.AddHours(23).AddMinutes(59))
					{
						startTime = RunAddSingleAppointmentMethod(jobTemplateDto, startTime);
					}
					break;
			}
		}

		/// <summary>
		/// Adds one appointment at startTime and returns the next start: startTime plus the day,
		/// hour and minute intervals. For example, 1 day, 2 hours and 30 minutes after Monday 10:00
		/// gives Tuesday 12:30.
		/// </summary>
		private DateTime RunAddSingleAppointmentMethod(JobTemplateDTO jobTemplateDto, DateTime startTime)
		{
			AddSingleAppointment(jobTemplateDto, startTime);
			DateTime buildTime = startTime.AddDays(jobTemplateDto.RecurrenceSchedule.IntervalDay);
			startTime = buildTime.AddHours(jobTemplateDto.RecurrenceSchedule.IntervalHour)
				.AddMinutes(jobTemplateDto.RecurrenceSchedule.IntervalMinute);
			return startTime;
		}

		private void AddSingleAppointment(JobTemplateDTO jobTemplateDto, DateTime dateTime)
		{
			// A one-minute appointment only marks a start time. Tag keeps the template so whoever
			// handles the appointment can reach it.
			var appt = new Appointment(dateTime, dateTime.AddMinutes(1))
			           	{
			           		Description = jobTemplateDto.Description,
			           		Subject = jobTemplateDto.Name,
			           		Tag = jobTemplateDto
			           	};
			_apptList.Add(appt);
		}

		private void InnerLoadData(ActivityTypes activityType)
		{
			// Copies the thread's current culture name into its UI culture, so resource strings
			// read on the thread the wait form uses follow the same culture as formatting.
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(Thread.CurrentThread.CurrentCulture.Name, false);
			// The lock covers the whole rebuild and the handover to the view. Restore task
			// assignment in CreateRestoreTemplateTasks takes the same lock again on this thread,
			// which Monitor allows.
			lock (LoadLock)
			{
				_apptList.Clear();
				// Change events stay off while the list is refilled. After the loop they are
				// turned back on and a single reset is sent, so the grid redraws once rather than
				// once per row.
				_jobTemplateData.RaiseListChangedEvents = false;
				_jobTemplateData.Clear();

				// Arranges the grid and tab control for the mode before the rows are built.
				ManageTabs(activityType);

				foreach (JobTemplateDTO jobTemplateDto in UpcomingActivityJobTemplateListing)
				{
					// Scheduled keeps enabled templates that have a schedule, disabled keeps every
					// disabled template, and on-demand keeps enabled templates with no schedule.
					// Any other mode keeps every template.
					switch (activityType)
					{
						case ActivityTypes.MyJobs:
							if (jobTemplateDto.RecurrenceSchedule == null || !jobTemplateDto.IsEnabled)
								continue;
							break;
						case ActivityTypes.MyDisabledJobs:
							if (jobTemplateDto.IsEnabled)
								continue;
							break;
						case ActivityTypes.MyNextJobs:
							if (jobTemplateDto.RecurrenceSchedule != null || !jobTemplateDto.IsEnabled)
								continue;
							break;
					}

					var uiJobTemplate =
						new UpcomingTemplateListItem(jobTemplateDto, ConnectionService);
					switch (jobTemplateDto.Type)
					{
						// A backup's destination is the name of its first included repository.
						case JobTypes.Backup:
							uiJobTemplate.Source = ((BackupJobTemplateDTO) jobTemplateDto).InventoryNodeName;
							uiJobTemplate.Destination = ((BackupJobTemplateDTO) jobTemplateDto).IncludedRepositories[0].Name;
							break;
						case JobTypes.Restore:
							// Both restore kinds are checked in turn. With more than one
							// savepoint, the row gets one task row per savepoint and no Source or
							// Destination of its own. With exactly one, the texts come from that
							// savepoint. With none, both texts stay unset.
							if(jobTemplateDto is RestoreJobTemplateDTO)
							{
								if (((RestoreJobTemplateDTO)jobTemplateDto).SavePointSet.SavePoints.Count>1)
								{
									CreateRestoreTemplateTasks(uiJobTemplate,(RestoreJobTemplateDTO) jobTemplateDto);
								}
								else if (((RestoreJobTemplateDTO)jobTemplateDto).SavePointSet.SavePoints.Count != 0)
								{
									var restoreSavePointBaseDto = ((RestoreJobTemplateDTO)jobTemplateDto).SavePointSet.SavePoints[0];
									// Source is repository name and source machine, and
									// Destination is target host name and restored machine name,
									// for example "Host2: VM7".
									uiJobTemplate.Source =string.Format("{0}{1}{2}",
										restoreSavePointBaseDto.Repository.Name,
										SEPARATOR,
										((RestoreSavePointDTO)restoreSavePointBaseDto).SavePoint.MachineName);
									uiJobTemplate.Destination =
										string.Format("{0}{1}{2}",((RestoreSavePointDTO) restoreSavePointBaseDto).RestoreTargetHost.Name
										              ,
										              SEPARATOR,
										              ((RestoreSavePointDTO)restoreSavePointBaseDto).MachineName);
								}
							}
							if (jobTemplateDto is PhysicalRestoreJobTemplateDTO)
							{
								if (((PhysicalRestoreJobTemplateDTO)jobTemplateDto).SavePointSet.SavePoints.Count > 1)
								{
									CreateRestoreTemplateTasks(uiJobTemplate, (PhysicalRestoreJobTemplateDTO)jobTemplateDto);
								}
								else if (((PhysicalRestoreJobTemplateDTO)jobTemplateDto).SavePointSet.SavePoints.Count != 0)
								{
									var physicalRestoreSavePointDTO = ((PhysicalRestoreJobTemplateDTO)jobTemplateDto).SavePointSet.SavePoints[0];
									// A physical restore uses the same Source form, but its
									// Destination starts with the connection's IP address instead
									// of a host name.
									uiJobTemplate.Source = string.Format("{0}{1}{2}",
										physicalRestoreSavePointDTO.Repository.Name,
										SEPARATOR,
										((PhysicalRestoreSavePointDTO)physicalRestoreSavePointDTO).SavePoint.MachineName);
									uiJobTemplate.Destination =
										string.Format("{0}{1}{2}", ((PhysicalRestoreSavePointDTO)physicalRestoreSavePointDTO).Connection.IpAddress
										              ,
										              SEPARATOR,
										              ((PhysicalRestoreSavePointDTO)physicalRestoreSavePointDTO).MachineName);
								}
							}
							break;
						case JobTypes.Replication:
							uiJobTemplate.Source = ((ReplicationJobTemplateDTO) jobTemplateDto).InventoryNodeName;
							// The host name is resolved through the connection service or the
							// inventory, as GetReplicationTargetHostName describes.
							uiJobTemplate.Destination =
								GetReplicationTargetHostName(((ReplicationJobTemplateDTO) jobTemplateDto));
							break;
					}
					var jobIsRunning = JobIsRunning(uiJobTemplate);
					// Only the scheduled list shows a next-run time. NextRun is the text the grid
					// displays, and HiddenNextRun is the value used for sorting.
					if (activityType.Equals(ActivityTypes.MyJobs))
					{
						if (jobTemplateDto.RecurrenceSchedule == null)
						{
							uiJobTemplate.NextRun = jobIsRunning
							                        	?
							                        		ixleVanCommonStrings.RunningDots
							                        	: ixleVanCommonStrings.
							                        	  	Expired;
							uiJobTemplate.HiddenNextRun = DateTime.MinValue;
						}
						else
						{
							// A running job shows the running text, a NextRecurrence still ahead
							// shows its time, and a past one shows Expired. A past one sorts with
							// DateTime.MaxValue, so expired rows come after every dated row in
							// ascending order.
							uiJobTemplate.NextRun = jobIsRunning
							                        	? ixleVanCommonStrings.RunningDots
							                        	: jobTemplateDto.RecurrenceSchedule.NextRecurrence >=
							                        	  DateTime.Now
							                        		? jobTemplateDto.RecurrenceSchedule.NextRecurrence.ToString()
							                        		: ixleVanCommonStrings.Expired;
							uiJobTemplate.HiddenNextRun = jobTemplateDto.RecurrenceSchedule.NextRecurrence >= DateTime.Now
							                              	? jobTemplateDto.RecurrenceSchedule.NextRecurrence
							                              	: DateTime.MaxValue;
						}
					}
					else
					{
						// The on-demand and disabled lists get DateTime.MinValue both as text and
						// as sort key.
						uiJobTemplate.NextRun = DateTime.MinValue.ToString();
						uiJobTemplate.HiddenNextRun = DateTime.MinValue;
					}

					_jobTemplateData.Add(uiJobTemplate);
					// Every kept template with a schedule gets a calendar entry, whichever list is
					// shown.
					if (jobTemplateDto.RecurrenceSchedule != null)
					{
						var appt = new Appointment(jobTemplateDto.RecurrenceSchedule.StartTime,
													jobTemplateDto.RecurrenceSchedule.StartTime.AddMinutes(1))
										{
											Description = jobTemplateDto.Description,
											Subject = jobTemplateDto.Name,
											Tag = jobTemplateDto
										};

						// The schedule's enum values are cast straight into the calendar's
						// recurrence enums, so the two must share numeric values.
						appt.Recurrence = new AppointmentRecurrenceEx();
						appt.Recurrence.PatternFrequency = GetPatternFrequency(jobTemplateDto);
						appt.Recurrence.PatternInterval = jobTemplateDto.RecurrenceSchedule.Interval;
						appt.Recurrence.RangeLimit = (RecurrenceRangeLimit)jobTemplateDto.RecurrenceSchedule.RangeLimit;
						appt.Recurrence.RangeMaxOccurrences =
							jobTemplateDto.RecurrenceSchedule.RangeMaxOccurrences;
						appt.Recurrence.PatternDaysOfWeek = (RecurrencePatternDaysOfWeek)jobTemplateDto.RecurrenceSchedule.DaysOfWeek;
						appt.Recurrence.RangeStartDate = jobTemplateDto.RecurrenceSchedule.RangeStartDate;
						appt.Recurrence.RangeEndDate = jobTemplateDto.RecurrenceSchedule.RangeEndDate;
						appt.Recurrence.PatternType = (RecurrencePatternType)jobTemplateDto.RecurrenceSchedule.Type;

						// Monthly and yearly patterns also need the day of month and the
						// occurrence in the month, and yearly patterns the month as well.
						if (appt.Recurrence.PatternFrequency == RecurrencePatternFrequency.Monthly)
						{
							appt.Recurrence.PatternDayOfMonth = jobTemplateDto.RecurrenceSchedule.DayOfMonth;
							appt.Recurrence.PatternOccurrenceOfDayInMonth = (RecurrencePatternOccurrenceOfDayInMonth)jobTemplateDto.RecurrenceSchedule.OccurrenceOfDayInMonth;
						}

						if (appt.Recurrence.PatternFrequency == RecurrencePatternFrequency.Yearly)
						{
							appt.Recurrence.PatternDayOfMonth = jobTemplateDto.RecurrenceSchedule.DayOfMonth;
							appt.Recurrence.PatternMonthOfYear = jobTemplateDto.RecurrenceSchedule.MonthOfYear;
							appt.Recurrence.PatternOccurrenceOfDayInMonth = (RecurrencePatternOccurrenceOfDayInMonth)jobTemplateDto.RecurrenceSchedule.OccurrenceOfDayInMonth;
						}

						// Interval schedules are expanded into separate appointments, and the
						// pattern appointment built above is not added. All other frequencies add
						// that single recurring appointment.
						if (jobTemplateDto.RecurrenceSchedule.Frequency == ScheduleFrequencyTypes.Interval)
						{
							AddAppointmentsForInterval(jobTemplateDto);
						}
						else
						{
							_apptList.Add(appt);
						}
					}
				}
				_jobTemplateData.RaiseListChangedEvents = true;
				_jobTemplateData.ResetBindings();

				((IUpcomingActivity) _view).RefreshData(_jobTemplateData, _apptList);
			}
		}

		private void ManageTabs(ActivityTypes activityType)
		{
			// When the view is not an UpcomingActivityView, nothing is moved. For the disabled and
			// on-demand lists, the tab control leaves its parent and the grid is placed straight
			// into that parent. For the scheduled list, the grid returns to the tab page inside
			// the restored tab control.
			var upcomingActivityView = _view as UpcomingActivityView;
			// An empty slot 0 means the controls have not been found yet. They are then searched
			// for by name anywhere under the view, and the first match is taken.
			if(_tempControlContainer[0] == null)
			{
				_tempControlContainer[3] = upcomingActivityView != null
				                            	?
				                            		upcomingActivityView.Controls.Find("gridDisplayActivity", true)[
				                            			0]
				                            	: null;
				_tempControlContainer[0] = upcomingActivityView != null
				                            	? upcomingActivityView.Controls.Find("ultraTabControl1", true)[0]
				                            	:
				                            		null;
				_tempControlContainer[1] = _tempControlContainer[0].Parent;
				_tempControlContainer[2] = upcomingActivityView != null
				                            	? upcomingActivityView.Controls.Find("ultraTabPageControl1", true)[
				                            		0]
				                            	: null;
			}
			if (upcomingActivityView != null)
			{
				if (activityType == ActivityTypes.MyDisabledJobs || activityType == ActivityTypes.MyNextJobs)
				{
					// Removing the tab control also removes the grid inside its page, so the grid
					// is then added directly to the parent if it is not already there.
					_tempControlContainer[1].Controls.Remove(_tempControlContainer[0]);
					if (!_tempControlContainer[1].Contains(_tempControlContainer[3]))
					{
						_tempControlContainer[1].Controls.Add(_tempControlContainer[3]);
					}
					return;
				}
			}
			if (upcomingActivityView != null)
			{
				// Going back to the scheduled list, the grid leaves the parent before the tab
				// control returns and takes it back into its page.
				if (_tempControlContainer[1].Controls.Contains(_tempControlContainer[3]))
				{
					_tempControlContainer[1].Controls.Remove(_tempControlContainer[3]);
				}
				if (!_tempControlContainer[1].Controls.Contains(_tempControlContainer[0]))
				{
					_tempControlContainer[1].Controls.Add(_tempControlContainer[0]);

					if (!_tempControlContainer[2].Controls.Contains(_tempControlContainer[3]))
					{
						_tempControlContainer[2].Controls.Add(_tempControlContainer[3]);
					}
				}
			}
		}

		/// <summary>
		/// Maps the four calendar-like frequencies one to one. Interval and any other value fall
		/// back to Daily; interval appointments are expanded separately and never use this pattern.
		/// </summary>
		private RecurrencePatternFrequency GetPatternFrequency(JobTemplateDTO jobTemplateDTO)
		{
			var patternFrequency = RecurrencePatternFrequency.Daily;
			switch (jobTemplateDTO.RecurrenceSchedule.Frequency)
			{
				case ScheduleFrequencyTypes.Daily:
					patternFrequency = RecurrencePatternFrequency.Daily;
					break;
				case ScheduleFrequencyTypes.Weekly:
					patternFrequency = RecurrencePatternFrequency.Weekly;
					break;
				case ScheduleFrequencyTypes.Monthly:
					patternFrequency = RecurrencePatternFrequency.Monthly;
					break;
				case ScheduleFrequencyTypes.Yearly:
					patternFrequency = RecurrencePatternFrequency.Yearly;
					break;
				default:
					break;
			}

			return patternFrequency;
		}

		/// <summary>
		/// Prefers the host of the target connection. If there is no connection, it uses the name
		/// of the inventory node with the target ID, and if that is missing too, the NA text. A
		/// null template also gives NA.
		/// </summary>
		private string GetReplicationTargetHostName(ReplicationJobTemplateDTO jobTemplateDTO)
		{
			var replicationTargetHostName = ixleVanCommonStrings.NA;
			if (jobTemplateDTO != null)
			{
				var hostConnectionDTO =
					ConnectionService.GetHostConnection(jobTemplateDTO.TargetHostConnectionId);
				if (hostConnectionDTO == null)
				{
					var node =
						InventoryService.FindNodeInInventory(jobTemplateDTO.TargetHostMoRefId);
					if (node != null)
						replicationTargetHostName = node.Name;
				}
				else
				{
					replicationTargetHostName = hostConnectionDTO.Host;
				}
			}
			return replicationTargetHostName;
		}

		/// <summary>
		/// Builds one task row per savepoint, with the same Source and Destination texts as the
		/// single-savepoint case, each pointing back to templateDTO. It then attaches the rows to
		/// the template row. A null argument does nothing.
		/// </summary>
		public void CreateRestoreTemplateTasks(UpcomingTemplateListItem templateListItem, 
													RestoreJobTemplateBaseDTO templateDTO)
		{
		
			if (templateDTO != null && templateListItem != null)
			{
				var tasks = new BindingList<UpcomingTemplateTasksListItem>();
				if (templateDTO is RestoreJobTemplateDTO)
				{
					foreach (RestoreSavePointBaseDTO restoreSavePointBaseDto in ((RestoreJobTemplateDTO)templateDTO).SavePointSet.SavePoints)
					{
						var upcomingTemplateTasksListItem = new UpcomingTemplateTasksListItem()
															{
																Source = string.Format("{0}{1}{2}",
																			restoreSavePointBaseDto.Repository.Name,
																			SEPARATOR,
																			((RestoreSavePointDTO)restoreSavePointBaseDto).SavePoint.MachineName),
																Destination = string.Format("{0}{1}{2}",
																			((RestoreSavePointDTO)restoreSavePointBaseDto).RestoreTargetHost.Name,
																			SEPARATOR,
																			((RestoreSavePointDTO)restoreSavePointBaseDto).MachineName),
																Type = templateDTO.Type,
																JobTemplateDTO = templateDTO
															};
						tasks.Add(upcomingTemplateTasksListItem);
					}
				}
				if (templateDTO is PhysicalRestoreJobTemplateDTO)
				{
					foreach (RestoreSavePointBaseDTO restoreSavePointBaseDto in ((PhysicalRestoreJobTemplateDTO)templateDTO).SavePointSet.SavePoints)
					{
						var upcomingTemplateTasksListItem = new UpcomingTemplateTasksListItem
						{
							Source = string.Format("{0}{1}{2}",
														restoreSavePointBaseDto.Repository.Name,
														SEPARATOR,
														((PhysicalRestoreSavePointDTO)restoreSavePointBaseDto).SavePoint.MachineName),
							Destination = string.Format("{0}{1}{2}",
														((PhysicalRestoreSavePointDTO)restoreSavePointBaseDto).Connection.IpAddress,
														SEPARATOR,
														((PhysicalRestoreSavePointDTO)restoreSavePointBaseDto).MachineName),
							Type = templateDTO.Type,
							JobTemplateDTO = templateDTO
						};
						tasks.Add(upcomingTemplateTasksListItem);
					}
				}
				// The rows are attached under LoadLock so a rebuild on another thread cannot run
				// at the same moment.
				lock (LoadLock)
				{
					templateListItem.TemplateTasks = tasks;
				}
			}
		}

		/// <summary>
		/// Titles the work item's smart part after the list shown. Other activity types and a null
		/// WorkItem leave the title as it was.
		/// </summary>
		public void SetActivityFormHeader(ActivityTypes activityType)
		{
			if (WorkItem != null)
			{
				switch (activityType)
				{
					case ActivityTypes.MyJobs:
						((MyJobsWorkItemBase) WorkItem).SmartPartTitle = ixleVanCommonStrings.ScheduledJobs;
						break;
					case ActivityTypes.MyNextJobs:
						((MyJobsWorkItemBase) WorkItem).SmartPartTitle = ixleVanCommonStrings.OnDemandJobs;
						break;
					case ActivityTypes.MyDisabledJobs:
						((MyJobsWorkItemBase) WorkItem).SmartPartTitle = ixleVanCommonStrings.DisabledJobs;
						break;
				}
			}
		}

		/// <summary>
		/// Fills the add-job popup, enables all of its entries only when a virtual connection
		/// exists, and then hides the restore entry in every case. Without the popup tool, nothing
		/// changes.
		/// </summary>
		private void SetupAddJobButtons()
		{
			if (ModuleController != null)
			{
				PopupMenuTool addJobsMenu = null;
				UltraToolbarsManagerWorkspace toolBarManager = ModuleController.Controller.GetToolbarManager();
				if (toolBarManager != null && toolBarManager.Tools.Exists("myjobs.AddJobTemplate") &&
				    (toolBarManager.Tools["myjobs.AddJobTemplate"] is PopupMenuTool))
				{
					addJobsMenu = toolBarManager.Tools["myjobs.AddJobTemplate"] as PopupMenuTool;
				}
				if (addJobsMenu != null)
				{
					// Each entry is created through UIHelper only when IsToolConfigured finds no
					// tool with that key among the root tools.
					if (!IsToolConfigured("myjobs.jobBackupAdd", toolBarManager.Tools, addJobsMenu))
					{
						UIHelper.AddPopupButtonTool(toolBarManager.Tools,
						                            addJobsMenu.Tools, WorkItem, ixleVanCommonStrings.BackupJob,
						                            "myjobs.jobBackupAdd", Shortcut.None,
						                            Resources.BackupVirtualMachine16x16);
					}
					if (!IsToolConfigured("myjobs.jobRestoreAdd", toolBarManager.Tools, addJobsMenu))
					{
						UIHelper.AddPopupButtonTool(toolBarManager.Tools,
						                            addJobsMenu.Tools, WorkItem, ixleVanCommonStrings.RestoreJob,
						                            "myjobs.jobRestoreAdd", Shortcut.None,
						                            Resources.RestoreVirtualMachine16x16);
					}
					if (!IsToolConfigured("myjobs.jobReplicateAdd", toolBarManager.Tools, addJobsMenu))
					{
						UIHelper.AddPopupButtonTool(toolBarManager.Tools,
						                            addJobsMenu.Tools, WorkItem, ixleVanCommonStrings.ReplicateJob,
						                            "myjobs.jobReplicateAdd", Shortcut.None,
						                            Resources.ReplicateVirtualMachine16x16);
					}
					var connectionsExist = ConnectionsExist();
					foreach (ToolBase tool in addJobsMenu.Tools)
					{
						tool.SharedProps.Enabled = connectionsExist;
					}
					addJobsMenu.Tools["myjobs.jobRestoreAdd"].SharedProps.Visible = false;
				}
			}
		}

		/// <summary>
		/// A failure to list connections counts as no connections, which leaves the add-job entries
		/// disabled.
		/// </summary>
		private bool ConnectionsExist()
		{
			try
			{
				var virtualConnectionDtoList = ConnectionService.GetAllVirtualConnections();
				if (virtualConnectionDtoList != null && virtualConnectionDtoList.Length > 0)
				{
					return true;
				}
				return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Returns true when commandName is already in the popup, or when it exists among the root
		/// tools, in which case it is first added to the popup. It returns false only when the root
		/// tools lack it. For example, a root tool "myjobs.jobBackupAdd" missing from the popup is
		/// added and gives true.
		/// </summary>
		private bool IsToolConfigured(string commandName, RootToolsCollection toolBarTools, PopupMenuTool popup)
		{
			bool toolAlreadyExists = false;
			foreach (ToolBase toolBarTool in toolBarTools)
			{
				if (toolBarTool.Key == commandName)
				{
					foreach (ToolBase popupTool in popup.Tools)
					{
						if (popupTool.Key == commandName)
						{
							toolAlreadyExists = true;
							break;
						}
					}
					if (toolAlreadyExists)
						break;
					popup.Tools.Add(toolBarTool);
					toolAlreadyExists = true;
					break;
				}
			}
			return toolAlreadyExists;
		}

		internal void RefreshDetail(List<object> listItems, IJobSummaryView summaryView)
		{
			// Resume is hidden first for every selection.
			ModuleController.Controller.SetToolBarButton(ToolBarAction.Resume, string.Empty, false, false);
			// Exactly one non-null row with a summary view shows that template's detail and sets
			// the buttons from its state. More than one row disables the single-template actions
			// and collapses the detail. An empty list or a null view changes nothing more.
			if (listItems.Count == 1 && listItems[0] != null && summaryView != null)
			{
				if (listItems[0] is UpcomingTemplateListItem)
				{
					var uiJobTemplate = listItems[0] as UpcomingTemplateListItem;
					var jobIsRunning = JobIsRunning(uiJobTemplate);
					if (uiJobTemplate.JobTemplateDTO is ReplicationJobTemplateDTO)
					{
						SetReplicationSummaryDetail(uiJobTemplate.JobTemplateDTO as ReplicationJobTemplateDTO);
					}
					summaryView.ShowJobTemplateDetail(uiJobTemplate.JobTemplateDTO, false);
					summaryView.ExpandAll(true);
					_toolBarjobDTO = uiJobTemplate.JobTemplateDTO;
					// A template counts as valid when it is neither deleted nor disabled. Failover
					// and test failover additionally need a replication job that is not running.
					var jobTemplateDtoIsValid = !uiJobTemplate.JobTemplateDTO.IsDeleted &&
					                            uiJobTemplate.JobTemplateDTO.IsEnabled;
					var jobTemplateDtoIsValidReplicationJob = jobTemplateDtoIsValid &&
					                                          (uiJobTemplate.Type.Equals(JobTypes.Replication)) &&
					                                          !jobIsRunning;
					ModuleController.Controller.SetToolBarButton(ToolBarAction.Cancel,
					                                             ixleVanCommonStrings.Cancel,
					                                             jobIsRunning, true);
					ModuleController.Controller.SetToolBarButton(ToolBarAction.Run, ixleVanCommonStrings.Run,
					                                             jobTemplateDtoIsValid && !jobIsRunning, true);
					ModuleController.Controller.SetToolBarButton(ToolBarAction.Remove,
					                                             ixleVanCommonStrings.Remove,
					                                             !jobIsRunning, true);
					ModuleController.Controller.SetToolBarButton(ToolBarAction.Disable, ixleVanCommonStrings.Disable,
					                                             jobTemplateDtoIsValid && !jobIsRunning,
					                                             uiJobTemplate.JobTemplateDTO.IsEnabled);
					// The label reads Failback when the valid replication template is already
					// failed over, and Failover otherwise.
					ModuleController.Controller.SetToolBarButton(ToolBarAction.Failover, 
					                                             jobTemplateDtoIsValidReplicationJob  && ((ReplicationJobTemplateDTO)uiJobTemplate.JobTemplateDTO).IsFailedOver
																	? ixleVanCommonStrings.ReplicationButtonFailback
																	: ixleVanCommonStrings.ReplicationButtonFailover,
					                                             jobTemplateDtoIsValidReplicationJob, true);
					ModuleController.Controller.SetToolBarButton(ToolBarAction.TestFailover,
					                                             ixleVanCommonStrings.ReplicationButtonTestFailover,
					                                             jobTemplateDtoIsValidReplicationJob, true);
					ModuleController.Controller.SetToolBarButton(ToolBarAction.Edit, ixleVanCommonStrings.Edit,
					                                             !jobIsRunning, true);
				}
				else if (listItems[0] is UpcomingTemplateTasksListItem)
				{
					// A task row shows its parent template's detail and retargets the toolbar, but
					// leaves the button states as they were.
					var uiJobTemplate = listItems[0] as UpcomingTemplateTasksListItem;
					if (uiJobTemplate != null)
					{
						if (uiJobTemplate.JobTemplateDTO is ReplicationJobTemplateDTO)
						{
							SetReplicationSummaryDetail(uiJobTemplate.JobTemplateDTO as ReplicationJobTemplateDTO);
						}
						
						summaryView.ShowJobTemplateDetail(uiJobTemplate.JobTemplateDTO, false);
						summaryView.ExpandAll(true);
						_toolBarjobDTO = uiJobTemplate.JobTemplateDTO;
					}
				}
				// Keeps the selection used by job notifications in step with the toolbar template.
				_selectedTemplate = _toolBarjobDTO;
			}
			else
			{
				if (listItems.Count > 1)
				{
					ModuleController.Controller.SetToolBarButton(ToolBarAction.Edit, ixleVanCommonStrings.Edit, false, true);
					ModuleController.Controller.SetToolBarButton(ToolBarAction.Run, ixleVanCommonStrings.Run, false, true);
					ModuleController.Controller.SetToolBarButton(ToolBarAction.Failover, ixleVanCommonStrings.ReplicationButtonFailover, false, true);
					ModuleController.Controller.SetToolBarButton(ToolBarAction.TestFailover, ixleVanCommonStrings.ReplicationButtonTestFailover, false, true);
					if(_view.IsDetailShown)
					{
						_view.HideDetail(); 
					}
				}
			}
		}
		
		internal void FailoverJob(JobTemplateDTO tbjobDTO)
		{
			// The template must be a replication template, or the cast throws. The first dialog
			// confirms failover or failback, depending on IsFailedOver. Only on Yes does the
			// second dialog ask whether to sync first, and that answer is passed to the job
			// service.
			if (tbjobDTO == null) return;

			var replicationTarget = ((ReplicationJobTemplateDTO) tbjobDTO).IsFailedOver;
			if (MessageBox.Show(
				replicationTarget
					? ixleVanCommonStrings.ReplicationAskToConfirmFailback
					: ixleVanCommonStrings.ReplicationAskToConfirmFailover,
				replicationTarget
					? ixleVanCommonStrings.ReplicationConfirmFailback
					: ixleVanCommonStrings.ReplicationConfirmFailover,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) ==
			    DialogResult.Yes)
			{
				var syncBeforeFailover = MessageBox.Show(
					replicationTarget
						? ixleVanCommonStrings.ReplicationAskToSyncBeforeFailback
						: ixleVanCommonStrings.ReplicationAskToSyncBeforeFailover,
					ixleVanCommonStrings.ReplicationConfirmSync,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;

				JobService.RunJobTemplateFailoverNow(tbjobDTO.ID, syncBeforeFailover);
			}
		}

		internal void TestFailoverJob(JobTemplateDTO tbjobDTO)
		{
			if (tbjobDTO == null) return;

			// The event is raised with a null sender, and only when it has subscribers.
			if (OnTestFailoverDialog != null)
			{
				OnTestFailoverDialog(null, new DataEventArgs<JobTemplateDTO>(tbjobDTO));
			}
		}
		#endregion

		#region Command Handlers

		[CommandHandler("myjobs.RunJobTemplate")]
		public void RunJobButton_ToolClick(object sender, EventArgs e)
		{
			// While this view is the active smart part, the selection follows the template being
			// run.
			if(ModuleController.Controller.ActiveSmartPart.Equals(_view.Id))
			{
				_selectedTemplate = _toolBarjobDTO;
			}
			RunJobNow(_toolBarjobDTO.ID);
		}

		[CommandHandler("myjobs.EnableJobTemplate")]
		public void EnableJobButton_ToolClick(object sender, EventArgs e)
		{
			EnableJobs();
		}

		[CommandHandler("myjobs.DisableJobTemplate")]
		public void DisableJobButton_ToolClick(object sender, EventArgs e)
		{
			DisableJobs();
		}

		[CommandHandler("myjobs.FailoverJobTemplate")]
		public void FailoverJobButton_ToolClick(object sender, EventArgs e)
		{
			FailoverJob(_toolBarjobDTO);
		}

		[CommandHandler("myjobs.TestFailoverJobTemplate")]
		public void TestFailoverJobButton_ToolClick(object sender, EventArgs e)
		{
			TestFailoverJob(_toolBarjobDTO);
		}

		[CommandHandler("myjobs.jobBackupAdd")]
		public void AddBackupJobButton_ToolClick(object sender, EventArgs e)
		{
			AddBackupJob();
		}

		[CommandHandler("myjobs.jobReplicateAdd")]
		public void AddReplicationJobButton_ToolClick(object sender, EventArgs e)
		{
			AddReplicateJob();
		}

		[CommandHandler("myjobs.jobRestoreAdd")]
		public void AddRestoreJobButton_ToolClick(object sender, EventArgs e)
		{
			AddRestoreJob();
		}

		[CommandHandler("myjobs.RemoveJobTemplate")]
		public void RemoveButton_ToolClick(object sender, EventArgs e)
		{
			RemoveJobs();
		}

		[CommandHandler("myjobs.EditJobTemplate")]
		public void EditJobButton_ToolClick(object sender, EventArgs e)
		{
			EditJob(_toolBarjobDTO);
		}

		#endregion

		#region Toolbar Actions
		/// <summary>
		/// Each of these toolbar actions hands the whole multi-row selection, with the job and
		/// inventory services, to JobsToolbarFunctions.
		/// </summary>
		internal void RemoveJobs()
		{
			JobsToolbarFunctions.RemoveJobTemplate(JobService, InventoryService, SelectedJobTemplates);
		}

		internal void DisableJobs()
		{
			JobsToolbarFunctions.DisableJobs(JobService, InventoryService, SelectedJobTemplates);
		}

		internal void EnableJobs()
		{
			JobsToolbarFunctions.EnableJobs(JobService, InventoryService, SelectedJobTemplates);
		}

		/// <summary>
		/// Both restore kinds open as Restore, and a null or unknown template raises nothing. An
		/// ArgumentNullException is logged and shown to the user instead of propagating.
		/// </summary>
		internal void EditJob(JobTemplateDTO tbjobDTO)
		{
			try
			{
				if (tbjobDTO is PhysicalRestoreJobTemplateDTO)
				{
					EditSelectedJob(this, new JobIdentifierEventArgs(tbjobDTO.ID, JobTypes.Restore));
				}
				else if (tbjobDTO is RestoreJobTemplateDTO)
				{
					EditSelectedJob(this, new JobIdentifierEventArgs(tbjobDTO.ID, JobTypes.Restore));
				}
				else if (tbjobDTO is BackupJobTemplateDTO)
				{
					EditSelectedJob(this, new JobIdentifierEventArgs(tbjobDTO.ID, JobTypes.Backup));
				}
				else if (tbjobDTO is ReplicationJobTemplateDTO)
				{
					EditSelectedJob(this, new JobIdentifierEventArgs(tbjobDTO.ID, JobTypes.Replication));
				}
			}
			catch (ArgumentNullException ex)
			{
				Logger.Get().WriteError("UAP edit exception: {0}", ex.Message);
				Logger.Get().WriteError(ex);
				MessageBox.Show(string.Format(ixleVanCommonStrings.ErrorJobNotEdited, ex.Message));
			}
		}

		internal void AddBackupJob()
		{
			// Sets up the job wizard for a new backup starting at the inventory node screen, with
			// no preselected nodes, and shows it modally. InitializeCount runs even when the
			// wizard work item is missing.
			var jobWizardWorkItem = ModuleController.RootWorkItem.Items["JobWizardModule"] as WorkItem;
			if (jobWizardWorkItem != null)
			{
				var dialogForm = jobWizardWorkItem.Items[WorkspaceNames.JobWizardModuleWorkSpace] as Form;

				IJobWizardInitializationService jobWizardInitializationService =
					jobWizardWorkItem.Services.Get<IJobWizardInitializationService>();

				jobWizardInitializationService.ShowWelcomeScreen = false;
				jobWizardInitializationService.ShowInventoryNodeScreen = true;
				jobWizardInitializationService.IsEditWizard = false;
				jobWizardInitializationService.IsPhysicalMachine = false;
				jobWizardInitializationService.ActiveInventoryNodes = null;
				jobWizardInitializationService.ActivePhysicalMachineNodes = null;
				jobWizardInitializationService.JobType = JobTypes.Backup;

				if (dialogForm != null)
				{
					dialogForm.ShowDialog();
				}
			}
			JobService.InitializeCount();
		}

		internal void AddReplicateJob()
		{
			// Same setup as AddBackupJob, but for a replication job.
			var jobWizardWorkItem = ModuleController.RootWorkItem.Items["JobWizardModule"] as WorkItem;
			if (jobWizardWorkItem != null)
			{
				var dialogForm = jobWizardWorkItem.Items[WorkspaceNames.JobWizardModuleWorkSpace] as Form;

				IJobWizardInitializationService jobWizardInitializationService =
					jobWizardWorkItem.Services.Get<IJobWizardInitializationService>();

				jobWizardInitializationService.ShowWelcomeScreen = false;
				jobWizardInitializationService.ShowInventoryNodeScreen = true;
				jobWizardInitializationService.IsEditWizard = false;
				jobWizardInitializationService.IsPhysicalMachine = false;
				jobWizardInitializationService.ActiveInventoryNodes = null;
				jobWizardInitializationService.ActivePhysicalMachineNodes = null;
				jobWizardInitializationService.JobType = JobTypes.Replication;

				if (dialogForm != null)
				{
					dialogForm.ShowDialog();
				}
			}
			JobService.InitializeCount();
		}

		internal void AddRestoreJob()
		{
			// A new restore skips the inventory node screen and starts with no preselected
			// savepoints.
			var jobWizardWorkItem = ModuleController.RootWorkItem.Items["JobWizardModule"] as WorkItem;
			if (jobWizardWorkItem != null)
			{
				var dialogForm = jobWizardWorkItem.Items[WorkspaceNames.JobWizardModuleWorkSpace] as Form;

				IJobWizardInitializationService jobWizardInitializationService =
					jobWizardWorkItem.Services.Get<IJobWizardInitializationService>();

				jobWizardInitializationService.ShowWelcomeScreen = false;
				jobWizardInitializationService.ShowInventoryNodeScreen = false;
				jobWizardInitializationService.IsEditWizard = false;
				jobWizardInitializationService.JobType = JobTypes.Restore;
				jobWizardInitializationService.ActiveSavepoints = null;

				if (dialogForm != null)
				{
					dialogForm.ShowDialog();
				}
			}
			JobService.InitializeCount();
		}

		#endregion

		#region Implementation

		internal override void SetDataSource()
		{
			// Binds the grid to the live list, so later in-place row changes reach it without
			// rebinding.
			if (_jobTemplateData != null)
			{
			    View.UltraGrid.DataSource = _jobTemplateData;
			}
		}

		internal override void MyJobsJobTemplateChanged(object sender, JobTemplateEventArgs e)
		{
			// Acts only while this view is the active smart part. Add appends a row and targets
			// the new template, edit retargets the toolbar, and remove drops the row and clears
			// the target. Any other notification type throws.
			if(ModuleController.Controller.ActiveSmartPart.Equals(View.Id))
			{
				switch (e.NotificationType)
				{
					case NotificationTypes.Add:

						_jobTemplateData.Add(new UpcomingTemplateListItem(e.JobTemplate, ConnectionService));
						_toolBarjobDTO = e.JobTemplate;
						break;
					case NotificationTypes.Edit:

						_toolBarjobDTO = e.JobTemplate;
						break;
					case NotificationTypes.Remove:

						_jobTemplateData.Remove(e.JobTemplate);
						_toolBarjobDTO = null;
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
				// The whole list is then reloaded for the current mode. The scheduled list is
				// re-sorted by its hidden next-run column.
				ChangeMyJobView(this, new MyJobsChangeViewEventArgs(ActivityType));
				if (ActivityType == ActivityTypes.MyJobs)
				{
					((UpcomingActivityView)View).SetHiddenColumnSort();
				}
			}
		}

		internal override void MyJobsJobChanged(object sender, JobChangedEventArgs e)
		{
			if (ModuleController.Controller.ActiveSmartPart.Equals(View.Id))
			{
				// A running job carries the version it was started from, so it is mapped to the
				// template's current version before the row is looked up.
				var templateVersionId = JobService.GetCurrentTemplateVersionId(e.Job.TemplateVersionID);

				var foundItem = _jobTemplateData.FindById(templateVersionId) as UpcomingTemplateListItem;
				switch (e.NotificationType)
				{
					case NotificationTypes.Add:
					case NotificationTypes.Created: // the service's name for a job just started
						// When the job of the selected template starts, Edit, Run, Remove and
						// Disable are disabled.
						if(_selectedTemplate != null && _selectedTemplate.TemplateVersionId == templateVersionId)
						{
							ModuleController.Controller.SetToolBarButton(ToolBarAction.Edit, ixleVanCommonStrings.Edit, false, true);
							ModuleController.Controller.SetToolBarButton(ToolBarAction.Run, ixleVanCommonStrings.Run, false, true);
							ModuleController.Controller.SetToolBarButton(ToolBarAction.Remove, ixleVanCommonStrings.Remove, false, true);
							ModuleController.Controller.SetToolBarButton(ToolBarAction.Disable, ixleVanCommonStrings.Disable, false, _selectedTemplate.IsEnabled);
						}

						break;
					case NotificationTypes.Edit:
						if (foundItem != null)
						{
							// The row's NextRun text switches to the running text. The sort key
							// keeps the next recurrence while it is still ahead, and otherwise
							// falls to DateTime.MinValue.
							if (foundItem.JobTemplateDTO.RecurrenceSchedule != null)
							{
								
								foundItem.NextRun = ixleVanCommonStrings.RunningDots;
								foundItem.HiddenNextRun = (foundItem.JobTemplateDTO.RecurrenceSchedule.NextRecurrence >= DateTime.Now)
															? foundItem.JobTemplateDTO.RecurrenceSchedule.NextRecurrence
															: DateTime.MinValue;
							}
							else
							{
								foundItem.HiddenNextRun = DateTime.MinValue;
							}
						}

						((IUpcomingActivity)_view).ShowRunningJobbyId(templateVersionId);
						if (_selectedTemplate != null && _selectedTemplate.TemplateVersionId == templateVersionId)
						{
							ModuleController.Controller.SetToolBarButton(ToolBarAction.Edit, ixleVanCommonStrings.Edit, false, true);
							ModuleController.Controller.SetToolBarButton(ToolBarAction.Run, ixleVanCommonStrings.Run, false, true);
							ModuleController.Controller.SetToolBarButton(ToolBarAction.Remove, ixleVanCommonStrings.Remove, false, true);
							ModuleController.Controller.SetToolBarButton(ToolBarAction.Disable, ixleVanCommonStrings.Disable, false, _selectedTemplate.IsEnabled);
						}
						break;
					case NotificationTypes.Finished:
						if (foundItem != null)
						{
							if (foundItem.JobTemplateDTO.RecurrenceSchedule != null)
							{
								
									// The service works out the next occurrence, which is stored
									// back into the template before the text is set. A result
									// already in the past shows Expired, as does a template with
									// no schedule.
									foundItem.JobTemplateDTO.RecurrenceSchedule.NextRecurrence = JobService.FillNextOccurrence(foundItem.JobTemplateDTO.RecurrenceSchedule);
									foundItem.NextRun = (foundItem.JobTemplateDTO.RecurrenceSchedule.NextRecurrence >= DateTime.Now)
															? foundItem.JobTemplateDTO.RecurrenceSchedule.NextRecurrence.ToString()
															: ixleVanCommonStrings.Expired;
							}
							else
							{
								foundItem.NextRun = ixleVanCommonStrings.Expired;
							}
						}
						((IUpcomingActivity)_view).RemoveRunningJobIndicator(templateVersionId);
						// When the selected template's job finishes, Edit, Run and Remove are
						// enabled again, while Disable stays disabled.
						if (_selectedTemplate != null && _selectedTemplate.TemplateVersionId == templateVersionId)
						{
							ModuleController.Controller.SetToolBarButton(ToolBarAction.Edit, ixleVanCommonStrings.Edit, true, true);
							ModuleController.Controller.SetToolBarButton(ToolBarAction.Run, ixleVanCommonStrings.Run, true, true);
							ModuleController.Controller.SetToolBarButton(ToolBarAction.Remove, ixleVanCommonStrings.Remove, true, true);
							ModuleController.Controller.SetToolBarButton(ToolBarAction.Disable, ixleVanCommonStrings.Disable, false, _selectedTemplate.IsEnabled);
						}
						break;
					case NotificationTypes.ChangeState:
					case NotificationTypes.CompletedTaskIteration:
					case NotificationTypes.TaskProgress:
					case NotificationTypes.TaskCompleted:
					case NotificationTypes.Saved:
					case NotificationTypes.WriteError:
						// a running job's progress: the list of upcoming jobs shows none of it (the other views take it)
						break;
					// Unknown notification types throw rather than being silently ignored.
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}
		#endregion
	}
}
