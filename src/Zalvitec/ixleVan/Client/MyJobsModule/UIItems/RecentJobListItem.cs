/*
 * Presents one past job from its JobDTO as a grid row, with columns for name, type, endpoints,
 * status, times, duration and error message. The JobTasks list of RecentTasksListItem rows is
 * assigned from outside. ChildTaskFailedOver checks that list for failover. EndTime is both a
 * display string and the input to Duration, so its NotStarted text doubles as the "no finish time"
 * marker.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.MyJobsModule.Components;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization;
using Zalvitec.Common.ExtensionMethods;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.MyJobsModule.UIItems
{
	public class RecentJobListItem : BindingListItemBase
	{
		/// <summary>
		/// Stays null until JobTasks is set. ChildTaskFailedOver treats null as no failover.
		/// </summary>
		private JobTaskBindingList<RecentTasksListItem> _jobTasks;

		#region | Construction |
		public RecentJobListItem(JobDTO dto, IConnectionProvider connectionService)
			: base(dto, connectionService) { }
		#endregion

		#region | Small Properties |
		[ColumnHeader("Name", 0, 100)]
		public string Name { get { return JobTemplateDTO.Name; } }

		[ColumnHeader("Type", 1, 50)]
		public string LocalizedType { get { return JobType.GetFriendlyName(); } }

		public JobTypes Type
		{
			get { return JobType; }
		}

		[ColumnHeader("Source", 2, 150)]
		public string Source
		{
			get { return JobSource; }
			set { JobSource = value; }
		}

		[ColumnHeader("Destination", 3, 150)]
		public string Destination
		{
			get { return JobDestination; }
		}

		[ColumnHeader("Status", 4, 50)]
		public string Status
		{
			get {
				// Matches the status's ToString text so that "Success" shows the localized
				// Completed word. Every other status uses its friendly name.
				if (JobDTO.Status.ToString() == "Success")
					return ixleVanCommonStrings.Completed;
				return JobDTO.Status.GetFriendlyName();
			}
		}

		[ColumnHeader("StartTime", 5, 150)]
		public DateTime StartTime
		{
			get { return JobDTO.StartedOn; }
		}

		[ColumnHeader("EndTime", 6, 150)]
		public string EndTime
		{
			get
			{
				// A FinishedOn of MinValue shows the NotStarted text. Any other value is shown in
				// the general "G" date/time format.
				if (!JobDTO.FinishedOn.Equals(DateTime.MinValue))
					return string.Format("{0:G}", JobDTO.FinishedOn);
				return ixleVanCommonStrings.NotStarted;
			}
		}

		[ColumnHeader("Duration", 7, 50)]
		public TimeSpan Duration
		{
			get
			{
				//Need to ignore fractional milliseconds
				TimeSpan span = new TimeSpan(0, 0, 0, 0);
				// Only completed jobs with a finish time get a span, and the formatted EndTime is
				// parsed back to a DateTime. The result is cut to whole seconds, so for example
				// 1:02:03.750 becomes 1:02:03.
				if (State == JobStateTypes.Completed && EndTime != ixleVanCommonStrings.NotStarted)
				{
					span = Convert.ToDateTime(EndTime).Subtract(Convert.ToDateTime(JobDTO.StartedOn));
				}
				return new TimeSpan(span.Days, span.Hours, span.Minutes, span.Seconds);
			}
		}

		[ColumnHeader("Message", 8, 250)]
		public string Message
		{
			get
			{
				string message = string.Empty;
				if (JobDTO != null)
					message = JobDTO.Error ?? string.Empty;
				return message;
			}
		}

		[ColumnHeader("TemplateID", 9, 150)]
		public Guid JobTemplateID
		{
			get { return JobTemplateId; }
		}

		private JobStateTypes State
		{
			get { return JobDTO.State; }
		}

		internal bool ChildTaskFailedOver
		{
			get
			{
				// Returns true at the first task that reports failover. A null or empty list gives
				// false.
				if (_jobTasks != null && _jobTasks.Count > 0)
				{
					foreach (RecentTasksListItem task in _jobTasks)
					{
						if (task.TaskFailedOver)
						{
							return true;
						}
					}
					return false;
				}
				return false;
			}
		}

		public JobTaskBindingList<RecentTasksListItem> JobTasks
		{
			get { return _jobTasks; }
			set { _jobTasks = value; }
		}
		#endregion
	}
}
