/*
 * Holds one task row beneath a search result, copied in the constructor from either a recent task
 * row or an upcoming template task row. Fields the source lacks get the localized not-set text, a
 * zero duration or Guid.Empty. Start time is the only column computed on read: it comes from the
 * attached JobTaskDTO when there is one, otherwise from the stored text.
 */
using System;

using Zalvitec.Windows.Forms.Controls;
using Zalvitec.ixleVan.Localization;
using Zalvitec.Common.ExtensionMethods;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Client.MyJobsModule.Components;

namespace Zalvitec.ixleVan.Client.MyJobsModule.UIItems
{
    public class SearchTasksListingItem : BindingListItemBase
    {
        private readonly String _name;
        private readonly string _type;
        private readonly string _source;
        private readonly string _destination;
        private readonly string _status;
        private readonly string _startTime;
        private readonly string _step;
        private readonly string _enabled;
        private readonly string _nextRun;
        private readonly TimeSpan _duration;
        /// <summary>
        /// Backing value for TaskID; Guid.Empty for template tasks and when no source is given.
        /// </summary>
        internal Guid _taskID;

        /// <summary>
        /// As in SearchJobListItem, the upcoming branch runs second and overwrites every field the
        /// recent branch set, and with both arguments null every field keeps its default. Rows for
        /// a recent task keep the job and task DTOs, while template task rows keep only the
        /// template DTO.
        /// </summary>
        public SearchTasksListingItem(RecentTasksListItem recentTasksListingItem, UpcomingTemplateTasksListItem upcomngTemplateTasksListingItem)
        {
            if (recentTasksListingItem != null)
            {
                this._name = recentTasksListingItem.VMName;
                this._type = recentTasksListingItem.Type.GetFriendlyName();
                this._source = recentTasksListingItem.Source;
                this._destination = recentTasksListingItem.Destination;
                this._status = recentTasksListingItem.Status;
                // Kept as text; StartTime falls back to it only when no task DTO is attached.
                this._startTime = recentTasksListingItem.StartTime;
                this._step = recentTasksListingItem.Message;
                this._duration = recentTasksListingItem.Duration;
                this._enabled = ixleVanCommonStrings.NotSet;
                this._nextRun = ixleVanCommonStrings.NotSet;
                this._taskID = recentTasksListingItem.JobTaskId;
                this.JobDTO = recentTasksListingItem.JobDTO;
                this.JobTaskDTO = recentTasksListingItem.JobTaskDTO;
                this.JobTemplateDTO = null;
                
            }

            if (upcomngTemplateTasksListingItem != null)
            {
                this._name = upcomngTemplateTasksListingItem.Name;
                this._type = upcomngTemplateTasksListingItem.Type.GetFriendlyName();
                this._source = upcomngTemplateTasksListingItem.Source;
                this._destination = upcomngTemplateTasksListingItem.Destination;
                this._status = ixleVanCommonStrings.NotSet;
                this._startTime = ixleVanCommonStrings.NotSet;
                this._step = ixleVanCommonStrings.NotSet;
                this._duration = new TimeSpan(0, 0, 0, 0, 0);
                this._enabled = ixleVanCommonStrings.NotSet;
                this._nextRun = ixleVanCommonStrings.NotSet;
                this._taskID = Guid.Empty;
                this.JobTaskDTO = null;
                this.JobDTO = null;
                this.JobTemplateDTO = upcomngTemplateTasksListingItem.JobTemplateDTO;
            }
        }

        [ColumnHeader("Name", 0, 100)]
        public string Name
        {
            get { return this._name; }
        }

        [ColumnHeader("Type", 1, 50)]
        public string Type
        {
            get { return this._type; }
        }

        [ColumnHeader("Source", 2, 150)]
        public string Source
        {
            get { return this._source; }
        }

        [ColumnHeader("Destination", 3, 150)]
        public string Destination
        {
            get { return this._destination; }
        }

        [ColumnHeader("Status", 4, 50)]
        public string Status
        {
            get { return this._status; }
        }

        public DateTime HiddenStartTime
        {
            // Date form of the start time, MinValue when no task DTO is attached.
            get { return JobTaskDTO == null ? DateTime.MinValue : JobTaskDTO.StartedOn; }
        }
        [ColumnHeader("StartTime", 5, 150)]
        public string StartTime
        {
            // With no task DTO, returns the stored text, which is the not-set text for template
            // tasks. With one, a MinValue start shows the localized not-started text; otherwise it
            // shows StartedOn formatted by DateTime.ToString under the current culture.
            get
            {
                if (JobTaskDTO == null)
                {
                    return this._startTime;
                }
                return JobTaskDTO.StartedOn == DateTime.MinValue ? ixleVanCommonStrings.NotStarted : JobTaskDTO.StartedOn.ToString();
            }
        }

        public string Message
        {
            get { return this._step; }
        }

        [ColumnHeader("Enabled", 6, 50)]
        public string Enabled
        {
            get { return this._enabled; }
        }

        [ColumnHeader("NextRun", 7, 100)]
        public string NextRun
        {
            get { return this._nextRun; }
        }

        public TimeSpan Duration
        {
            get { return this._duration; }
        }

        internal Guid TaskID
        {
            get { return this._taskID; }
        }
    }



}
