/*
 * Wraps one task of a running job as a grid row. The row is built from its JobTaskDTO, and the
 * columns are bound through ColumnHeader properties. Step-level figures always come from the last
 * child task, which is treated as the current step, and they fall back to 0 when there are no
 * child tasks. Three fields keep state between reads: _duration holds the last total duration
 * worked out, _stepDuration counts the current step's time, and _throughputValue is written only
 * by ThroughputValue. Throughput therefore shows NA until ThroughputValue has been read, and it
 * shows the value from that read rather than a fresh one. _stepDuration is seeded by StepDuration,
 * advanced one second per TickEvent call, and zeroed by ProcessDescription when the step name
 * changes.
 */
using System;
using System.ComponentModel;
using Infragistics.Win;
using Microsoft.Practices.CompositeUI;
using Zalvitec.Common.DTO;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.MyJobsModule.Components;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization;
using Zalvitec.Common.ExtensionMethods;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Controls;
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.ixleVan.Client.MyJobsModule.Presenters;

namespace Zalvitec.ixleVan.Client.MyJobsModule.UIItems
{
	public class CurrentTasksListItem : BindingListItemBase
	{
		/// <summary>
		/// Raised from NotifyPropertiesChanged only when the update came from a JobTaskDTO and a
		/// handler is attached.
		/// </summary>
		internal event EventHandler<ListItemPropertyChangeEventArg> ListItemPropertyChanged;

		/// <summary>
		/// Last total duration worked out. In states other than Running or Completed, or when the
		/// dates fail their checks, Duration shows this kept value.
		/// </summary>
		private TimeSpan _duration;
		/// <summary>
		/// Zero means the step timer is not yet seeded: StepDuration then seeds it from the current
		/// step's Started time.
		/// </summary>
		private TimeSpan _stepDuration;
		/// <summary>
		/// Holds MB/s, rounded up. It is set only by ThroughputValue and read by Throughput without
		/// being worked out again.
		/// </summary>
		private decimal _throughputValue;
		/// <summary>
		/// Last step name seen by ProcessDescription, which compares against it to detect a new
		/// step.
		/// </summary>
		private string _currentStep = string.Empty;

		/// <summary>
		/// Invoked by ProcessDescription once per change of step name.
		/// </summary>
		internal EventHandler _onRefreshLog;

		public CurrentTasksListItem(JobDTO jobDto, JobTaskDTO taskDto, IConnectionProvider connectionService, IInventoryProvider inventoryService)
			: base(taskDto, jobDto, connectionService, inventoryService) { }

		#region | Small Properties |
		internal bool Filtered
		{
			get;
			set;
		}

		/// <summary>
		/// Must be set before BindingList is read, because that getter dereferences it.
		/// </summary>
		internal CurrentJobListItem ParentListItem
		{
			get;
			set;
		}

		internal bool IsTaskCompleted
		{
			get { return JobTaskDTO.Status.State == TaskStateTypes.Completed; }
		}

		[ColumnHeader("Name", 0, 150)]
		public string Name { get { return TaskName; } }

		[ColumnHeader("Type", 1, 50)]
		public string LocalizedType { get { return GetTypeDescription(); } }

		[ColumnHeader("Status", 2, 50)]
		public string DisplayStatus
		{
			get
			{
				if (JobTaskDTO.Status.State == TaskStateTypes.Completed)
					return Status;
				return JobTaskDTO.Status.State.GetFriendlyName();
			}
		}

		[ColumnHeader("Throughput", 3, 70, HAlign.Right, ColumnEditorType.None)]
		public string Throughput
		{
			get {
				// Uses the cached value. For example, a cached 12 gives "12 MB/s", and 0 gives the
				// NA text.
				if (!_throughputValue.Equals(0)) {
					return string.Format("{0} MB/s", _throughputValue);
				}
				return ixleVanCommonStrings.NA;
			}
		}

		[ColumnHeader("Progress", 4, 70, HAlign.Right, ColumnEditorType.None)]
		public double Progress
		{
			get {
                // A completed task always shows 100. An unfinished task with no child tasks shows
                // 0. Otherwise the task-level PercentCompleted is shown.
                if (JobTaskDTO.Status.State != TaskStateTypes.Completed)
                    return JobTaskDTO.Status.ChildTasks.Count != 0 ? Convert.ToDouble(JobTaskDTO.Status.PercentCompleted) : 0;
                return 100;
			}
		}

		[ColumnHeader("Duration", 5, 50, HAlign.Right)]
		public string Duration
		{
			get 
			{
				//DO NOT ADJUST USAGE OF THE _duration VARIABLE OR IT'S RELATINOSHIP TO _stepDuration!
				//THE UI BINDING WILL COUNT UP!!
				if(JobTaskDTO.Status.State == TaskStateTypes.Running)
				{
					// A running task is measured against the clock on each read, so repeated
					// change notifications make the column count up. An unset start (MinValue) is
					// logged, and the previous _duration is kept.
					if(JobTaskDTO.StartedOn > DateTime.MinValue)
                        _duration = DateTime.Now - JobTaskDTO.StartedOn;
					else
						Logger.Get().WriteError("CurrentTaskListItem.get_Duration() : JobTaskDTO.StartedOn should be > than DateTime.MinValue");
				}
				else if(JobTaskDTO.Status.State == TaskStateTypes.Completed)
				{
					// A completed task gets a fixed span. A finish earlier than the start is
					// logged, and the previous value is kept.
					if(JobTaskDTO.FinishedOn >= JobTaskDTO.StartedOn)
						_duration = JobTaskDTO.FinishedOn - JobTaskDTO.StartedOn;
					else
						Logger.Get().WriteError("CurrentTaskListItem.get_Duration() : JobTaskDTO.FinishedOn should be >= JobTaskDTO.StartedOn");
				}
				
				string duration = FormatDuration(_duration);

				return duration;
			}
		}

		[ColumnHeader("StartTime", 6, 150)]
		public string StartTime
		{
			get {
				DateTime startedOn = JobTaskDTO.StartedOn;
				// MinValue marks a task that has never started.
				if (startedOn.Equals(DateTime.MinValue))
					return ixleVanCommonStrings.NotStarted;
				return string.Format("{0} {1}", JobTaskDTO.StartedOn.ToShortDateString(), JobTaskDTO.StartedOn.ToLongTimeString());
			}
		}

		[ColumnHeader("Source", 7, 100)]
		public string Source
		{
			get { return GetJobTaskSource(); }
		}

		[ColumnHeader("Destination", 8, 100)]
		public string Destination
		{
			get { return GetJobTaskDestination(); }
		}

		internal decimal ThroughputValue
		{
			get 
			{
				decimal throughputValue = 0;
				
				// Only running tasks with at least one step report a rate. Backup and replication
				// use the read rate, restore uses the write rate, and any other type gives 0.
				bool started = JobTaskDTO.Status.State == TaskStateTypes.Running;

				if (started && JobTaskDTO.Status.ChildTasks.Count > 0)
				{
					if (JobTaskDTO is BackupJobTaskDTO || JobTaskDTO is ReplicationJobTaskDTO)
						throughputValue = JobTaskDTO.Status.ChildTasks[JobTaskDTO.Status.ChildTasks.Count - 1].BytesReadPerSecond;
					else if (JobTaskDTO is RestoreJobTaskDTO)
						throughputValue = JobTaskDTO.Status.ChildTasks[JobTaskDTO.Status.ChildTasks.Count - 1].BytesWrittenPerSecond;
				}

				// Divides by 1,024,000 and rounds up. For example, 5,000,000 bytes/s gives 4.88,
				// which becomes 5. A rate of 0 stores 0, so Throughput shows NA.
				_throughputValue = Math.Ceiling(throughputValue / 1024000);

				return _throughputValue;
			}
		}

		public string State
		{
			get { return JobTaskDTO.Status.State.GetFriendlyName(); }
		}

		public string Status
		{
			get { return JobTaskDTO.Status.Status.GetFriendlyName(); }
		}

		internal bool ShowThroughput
		{
			// False when there are no child tasks, since all four counters then return 0.
			get { return BytesRead > 0 || BytesWritten > 0 || ReadBytesPerSecond > 0 || WriteBytesPerSecond > 0; }
		}

		internal string TaskStatus
		{
			get { return JobTaskDTO.Status.ToString(); }
		}

		internal double StepProgress
		{
			// Uses the current step's own percentage, as opposed to Progress, which uses the whole
			// task's.
			get { return JobTaskDTO.Status.ChildTasks.Count != 0 ? Convert.ToDouble(JobTaskDTO.Status.ChildTasks[JobTaskDTO.Status.ChildTasks.Count - 1].PercentCompleted) : 0; }
		}

		internal decimal BytesRead
		{
			get { return JobTaskDTO.Status.ChildTasks.Count != 0 ? JobTaskDTO.Status.ChildTasks[JobTaskDTO.Status.ChildTasks.Count - 1].BytesRead : 0; }
		}

		internal decimal BytesWritten
		{
			get { return JobTaskDTO.Status.ChildTasks.Count != 0 ? JobTaskDTO.Status.ChildTasks[JobTaskDTO.Status.ChildTasks.Count - 1].BytesWritten : 0; }
		}

		internal decimal ReadBytesPerSecond
		{
			get { return JobTaskDTO.Status.ChildTasks.Count != 0 ? JobTaskDTO.Status.ChildTasks[JobTaskDTO.Status.ChildTasks.Count - 1].BytesReadPerSecond : 0; }
		}

		internal decimal WriteBytesPerSecond
		{
			get { return JobTaskDTO.Status.ChildTasks.Count != 0 ? JobTaskDTO.Status.ChildTasks[JobTaskDTO.Status.ChildTasks.Count - 1].BytesWrittenPerSecond : 0; }
		}

		internal decimal SampleRate
		{
			get { return JobTaskDTO.Status.ChildTasks.Count != 0 ? JobTaskDTO.Status.ChildTasks[JobTaskDTO.Status.ChildTasks.Count - 1].SampleRate : 0; }
		}

		internal JobTaskBindingList<CurrentTasksListItem> BindingList
		{
			get { return ParentListItem.TaskBindingList; }
		}

		internal string StepDuration
		{
			get
			{
				//Ignoring the timezone. Each controll(client and server) should in each own timezone
				if (_stepDuration.Duration().Equals(new TimeSpan(0)))
					_stepDuration = DateTime.Now.Subtract(JobTaskDTO.Status.ChildTasks.Count > 0 ? JobTaskDTO.Status.ChildTasks[JobTaskDTO.Status.ChildTasks.Count - 1].Started : DateTime.Now);

				string duration = FormatDuration(_stepDuration);

				return duration;
			}
		}

		internal string ProcessDescription
		{
			get
			{
                // A failed task returns the last step's error, or the task's error when there are
                // no steps. It skips step-change detection, so _currentStep and _stepDuration stay
                // unchanged.
                if (JobTaskDTO.Status.Status == TaskStatusTypes.Failed)
					return JobTaskDTO.Status.ChildTasks.Count != 0 ? JobTaskDTO.Status.ChildTasks[JobTaskDTO.Status.ChildTasks.Count - 1].Error : JobTaskDTO.Status.Error;

				string processDescription = JobTaskDTO.Status.ChildTasks.Count > 0 ? JobTaskDTO.Status.ChildTasks[JobTaskDTO.Status.ChildTasks.Count - 1].Name : string.Empty;
				
				//Reset if the current step has changed
				if (!processDescription.Equals(_currentStep))
				{
					// Adding the negation leaves exactly zero, so the next StepDuration read
					// reseeds from the new step's Started time.
					_stepDuration = _stepDuration.Add(_stepDuration.Negate());
					_currentStep = processDescription;

					//This has been added to request that the log refresh when a new step is detected instead of polling on a timer. 
					if (_onRefreshLog != null) _onRefreshLog(this, new EventArgs());
				}

				return processDescription;
			}
		}

		public void TickEvent(object sender, EventArgs e)
		{
			// Only running tasks advance. Each call adds exactly one second, so the step timer
			// stays accurate only if the caller fires once per second.
			if (JobTaskDTO != null && JobTaskDTO.Status.State == TaskStateTypes.Running)
			{
				_stepDuration = _stepDuration.Add(new TimeSpan(0, 0, 0, 1));//add 1 second

				//Propertiy as been updated, notify watchers
				NotifyPropertyChanged("Duration");
			}
		}

		/// <summary>
		/// Status change is always raised. The null and type check gates only the extra
		/// ListItemPropertyChanged event.
		/// </summary>
		protected override void NotifyPropertiesChanged(DTOBase dto)
		{
			NotifyPropertyChanged("Status");

			//This IF only is for backwards compatibility with the new server, but the older client.
			if (dto != null && dto is JobTaskDTO)
				if (ListItemPropertyChanged != null) ListItemPropertyChanged(this, new ListItemPropertyChangeEventArg(this));
		}

		#endregion
	}
}
