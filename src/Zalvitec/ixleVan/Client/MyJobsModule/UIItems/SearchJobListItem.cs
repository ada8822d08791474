/*
 * Builds one read-only search result row from either a recent job row or an upcoming template row.
 * The constructor copies the source's values into fields and turns each of its tasks into a
 * SearchTasksListingItem child row. Values the chosen source lacks are filled with localized
 * placeholders, DateTime.MinValue, a zero duration or Guid.Empty, so both kinds of row have a
 * value in every column.
 */
using System;

using Zalvitec.Windows.Forms.Controls;
using Zalvitec.ixleVan.Localization;
using Zalvitec.Common.ExtensionMethods;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Client.MyJobsModule.Components;

namespace Zalvitec.ixleVan.Client.MyJobsModule.UIItems
{
    public class SearchJobListItem : BindingListItemBase
    {
        private readonly String _name;
        private readonly JobTypes _jobType;
        private readonly string _source;
        private readonly string _destination;
        private readonly string _status;
        private readonly DateTime _startTime;
        private readonly string _step;
        private readonly string _enabled;
        private readonly string _nextRun;
        /// <summary>
        /// Date form of the next run, kept alongside the display text in _nextRun; MinValue for
        /// rows built from a recent job.
        /// </summary>
        private readonly DateTime _hiddenNextRun;
        private readonly TimeSpan _duration;
        private readonly Guid _templateID;
        private readonly Guid _jobID;

        /// <summary>
        /// Child task rows; this stays null only when both constructor arguments are null.
        /// </summary>
        private JobTaskBindingList<SearchTasksListingItem> _jobTasks;

        [ColumnHeader("Name", 0, 100)]
        public string Name
        {
            get { return this._name; }
        }

        /// <summary>
        /// Returns the same friendly name as LocalizedType, but carries no column header.
        /// </summary>
        public string Type
        {
            get { return this._jobType.GetFriendlyName(); }
        }

        [ColumnHeader("Type", 1, 50)]
        public string LocalizedType
        {
            get { return this._jobType.GetFriendlyName(); }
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

        [ColumnHeader("Start Time", 5, 150)]
        public DateTime StartTime
        {
            get { return this._startTime; }
        }

        public string Message
        {
            get { return this._step; }
        }

        public JobTaskBindingList<SearchTasksListingItem> JobTasks
        {
            get { return this._jobTasks; }
            set { this._jobTasks = value; }
        }

        [ColumnHeader("Enabled", 6, 50)]
        public string Enabled
        {
            get { return this._enabled; }
        }

        [ColumnHeader("Next Run", 7, 100)]
        public string NextRun
        {
            get { return this._nextRun; }
        }

        /// <summary>
        /// Carries the same header text and position as NextRun, but exposes the DateTime value
        /// instead of the text.
        /// </summary>
        [ColumnHeader("Next Run", 7, 100)]
        public DateTime HiddenNextRun
        {
            get { return this._hiddenNextRun; }
        }

        public TimeSpan Duration
        {
            get { return this._duration; }
        }

        internal Guid TemplateID
        {
            get { return this._templateID; }
        }

        /// <summary>
        /// Guid.Empty for rows built from an upcoming template.
        /// </summary>
        internal Guid JobID
        {
            get { return this._jobID; }
        }

        /// <summary>
        /// Either argument may be null. The recent branch runs first and the upcoming branch
        /// second, and both assign every field and replace JobTasks, so when both are given the row
        /// shows only the upcoming template. When both are null, every field keeps its default and
        /// JobTasks stays null.
        /// </summary>
        public SearchJobListItem(RecentJobListItem recentActivityListingItem, UpcomingTemplateListItem upcomingActivityListingItem, IConnectionProvider connectionService)
            : base(connectionService)
        {
            if (recentActivityListingItem != null)
            {
                this._name = recentActivityListingItem.Name;
                this._jobType = recentActivityListingItem.Type;
                this._source = recentActivityListingItem.Source;
                this._destination = recentActivityListingItem.Destination;
                this._duration = recentActivityListingItem.Duration;
                this._status = recentActivityListingItem.Status;
                // Converted with Convert.ToDateTime so the Start Time column holds a DateTime.
                this._startTime = Convert.ToDateTime(recentActivityListingItem.StartTime);
                this._step = recentActivityListingItem.Message;
                this._enabled = ixleVanCommonStrings.No;
                this._nextRun = ixleVanCommonStrings.NotSet;
                this._hiddenNextRun = DateTime.MinValue;
                this._templateID = recentActivityListingItem.JobTemplateDTO.TemplateVersionId;
                this._jobID = recentActivityListingItem.JobId;
                this.JobTasks = new JobTaskBindingList<SearchTasksListingItem>();
                this.JobDTO = recentActivityListingItem.JobDTO;
                this.JobTemplateDTO = recentActivityListingItem.JobTemplateDTO;

                // A null or empty task list leaves JobTasks as the new empty list. Each recent
                // task becomes a child row built from its recent form only.
                if (recentActivityListingItem.JobTasks != null)
                {
                    if (recentActivityListingItem.JobTasks.Count > 0)
                    {
                        foreach (RecentTasksListItem jobTasksListingItem in recentActivityListingItem.JobTasks)
                        {
                            this._jobTasks.Add(new SearchTasksListingItem(jobTasksListingItem, null));
                        }
                    }
                }
            }

            if (upcomingActivityListingItem != null)
            {
                this._name = upcomingActivityListingItem.Name;
                this._jobType = upcomingActivityListingItem.Type;
                this._source = upcomingActivityListingItem.Source;
                this._destination = upcomingActivityListingItem.Destination;
                // A template has not run, so duration is zero and start time is MinValue, while
                // status and message show the localized not-set text.
                this._duration = new TimeSpan(0, 0, 0, 0, 0);
                this._status = ixleVanCommonStrings.NotSet;
                this._startTime = DateTime.MinValue;
                this._step = ixleVanCommonStrings.NotSet;
                this._enabled = upcomingActivityListingItem.Enabled;
                this._nextRun = upcomingActivityListingItem.NextRun;
                this._hiddenNextRun = upcomingActivityListingItem.HiddenNextRun;
                this._templateID = upcomingActivityListingItem.TemplateId;
                this._jobID = Guid.Empty;
                this.JobTasks = new JobTaskBindingList<SearchTasksListingItem>();
                this.JobDTO = null;
                this.JobTemplateDTO = upcomingActivityListingItem.JobTemplateDTO;

                // Only a null task list is checked here; an empty one simply adds no rows.
                if (upcomingActivityListingItem.TemplateTasks != null)
                {
                    foreach (UpcomingTemplateTasksListItem templateTasksListingItem in upcomingActivityListingItem.TemplateTasks)
                    {
                        this._jobTasks.Add(new SearchTasksListingItem(null, templateTasksListingItem));
                    }
                }
            }

        }
    }
}
