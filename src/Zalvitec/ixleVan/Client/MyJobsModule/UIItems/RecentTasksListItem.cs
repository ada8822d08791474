/*
 * Presents one task of a past job from its JobTaskDTO as a grid row, with columns for machine
 * name, task type, endpoints, status, start and end times, duration and error message. Its
 * TaskFailedOver flag is read by RecentJobListItem.ChildTaskFailedOver.
 */
using System;

using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Localization;
using Zalvitec.Common.ExtensionMethods;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.MyJobsModule.UIItems
{
	public class RecentTasksListItem : BindingListItemBase
	{
		#region | Small Properties |
		[ColumnHeader("Name", 0, 100)]
		public string VMName
		{
			get { return JobTaskDTO.MachineName; }
		}

		[ColumnHeader("Type", 1, 50)]
		public string LocalizedType
		{
			get { return JobTaskDTO.TaskType.GetFriendlyName(); }
		}

		public TaskTypes Type
		{
			get { return JobTaskDTO.TaskType; }
		}

		[ColumnHeader("Source", 2, 150)]
		public string Source
		{
			get { return GetJobTaskSource(); }
		}

		[ColumnHeader("Destination", 3, 150)]
		public string Destination
		{
			get { return GetJobTaskDestination(); }
		}

		[ColumnHeader("Status", 4, 50)]
		public string Status
		{
			get { return JobTaskDTO.Status.Status.GetFriendlyName(); }
		}

		/// <summary>
		/// The raw DateTime, with no column header. StartTime is the formatted display version.
		/// </summary>
		public DateTime HiddenStartTime
		{
			get { return JobTaskDTO.StartedOn; }
		}

		[ColumnHeader("StartTime", 5, 150)]
		public string StartTime
		{
			get
			{
				// MinValue means the task has not started. Otherwise the date uses default
				// ToString formatting rather than EndTime's "G" format.
				if (JobTaskDTO.StartedOn == DateTime.MinValue)
					return ixleVanCommonStrings.NotStarted;
				return JobTaskDTO.StartedOn.ToString();
			}
		}

		[ColumnHeader("EndTime", 6, 150)]
		public string EndTime
		{
			get
			{
				if (!JobTaskDTO.FinishedOn.Equals(DateTime.MinValue))
					return string.Format("{0:G}", JobTaskDTO.FinishedOn);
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
				// A task that has not started gets a zero span. Otherwise the span runs from
				// StartedOn to FinishedOn and is cut to whole seconds, so for example 90.6 seconds
				// shows as 00:01:30.
				if (JobTaskDTO.StartedOn != DateTime.MinValue)
				{
					span = JobTaskDTO.FinishedOn.Subtract(Convert.ToDateTime(JobTaskDTO.StartedOn));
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
				// A null task, a null status or a null error each give an empty string.
				if (JobTaskDTO != null && JobTaskDTO.Status != null)
					message = JobTaskDTO.Status.Error ?? string.Empty;
				return message;
			}
		}

		[ColumnHeader("TemplateID", 9, 150)]
		public Guid JobTemplateID
		{
			get { return JobTemplateId; }
		}

		internal bool TaskFailedOver
		{
			// Read by RecentJobListItem.ChildTaskFailedOver.
			get { return JobTaskDTO.FiberToLanFailover; }
		}
		#endregion

		#region | Construction |
		public RecentTasksListItem(JobDTO jobDTO, JobTaskDTO taskDTO, IConnectionProvider connectionService)
			: base(taskDTO, jobDTO, connectionService) { }
		#endregion
	}
}
