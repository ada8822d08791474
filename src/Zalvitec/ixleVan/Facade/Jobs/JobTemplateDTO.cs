using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Scheduling;


namespace Zalvitec.ixleVan.Facade.Jobs
{
    [Serializable]
    public abstract class JobTemplateDTO : DTOBase
    {
      
        protected JobTemplateDTO() : this(Guid.NewGuid()) { }
        protected JobTemplateDTO(Guid id) : base(id)
        {
            Priority = 0;                       
            RunImmediateIgnoreLocks = false;            
            RunImmediateIgnoreLocks = false;            
            Name = string.Empty;
            Description = string.Empty;
            NotificationList = new List<string>();
        }

        protected JobTemplateDTO(JobTemplateDTO that) : this()
        {
            if (that == null) { return; }

            TemplateVersionId = that.TemplateVersionId;
            IsCurrent = that.IsCurrent;
            IsDeleted = that.IsDeleted;
            CreatedDate = that.CreatedDate;
            Name = that.Name;
            StartDateTime = that.StartDateTime;
            LastStarted = that.LastStarted;
            LastCompleted = that.LastCompleted;
            Description = that.Description;
            IsEnabled = that.IsEnabled;            
            Priority = that.Priority;
            RunImmediateIgnoreLocks = that.RunImmediateIgnoreLocks;            
            NotificationList = new List<string>(that.NotificationList);
            if (that.RecurrenceSchedule != null)
            {
                RecurrenceSchedule = new RecurrenceDTO(that.RecurrenceSchedule);
            }            
            JobAction = that.JobAction;
        }
           

        protected JobTemplateDTO(List<string> notificationList)
            : this()
        {
            _notificationList = notificationList;
            Priority = 0;            
            RunImmediateIgnoreLocks = false;
        }

        public Guid TemplateVersionId { get; set; }

        public bool IsCurrent { get; set; }

        public bool IsDeleted { get; set; }

        public DateTime CreatedDate { get; set; }       

        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the start date time.
        /// </summary>
        /// <value>The start date time.</value>
        public DateTime StartDateTime { get; set; }

        /// <summary>
        /// Gets or sets the last started.
        /// </summary>
        /// <value>The last started.</value>
        public DateTime LastStarted { get; set; }

        /// <summary>
        /// Gets or sets the last completed.
        /// </summary>
        /// <value>The last completed.</value>
        public DateTime LastCompleted { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether the template is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        public bool IsEnabled { get; set; }

        private bool _newLoad = true;
        public bool NewLoad { 
            get { return _newLoad; }
            set { _newLoad = value; } }

        public int Priority { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [run immediate ignore locks].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [run immediate ignore locks]; otherwise, <c>false</c>.
        /// </value>
        public bool RunImmediateIgnoreLocks { get; set; }

      
        /// <summary>
        /// Gets the type.
        /// </summary>
        public abstract JobTypes Type { get; }

        private List<string> _notificationList = new List<string>();

        /// <summary>
        /// Gets or sets the notification list.
        /// </summary>
        /// <value>The notification list.</value>
        public List<string> NotificationList
        {
            get { return _notificationList; }
            set { _notificationList = value; }
        }

        public RecurrenceDTO RecurrenceSchedule { get; set; }       

        public JobActionTypes JobAction { get; set; }

        public List<TransportTypeDTO> TransportFailoverList { get; set; }        

        public override string ToString()
        {
            return string.Format("Name: {0} Type: {1} IsEnabled: {2} IsCurrent: {3} IsDeleted: {4} LastStarted: {5} LastCompleted: {6} Description: {7} Priority: {8} RunImmediateIgnoreLocks: {9} RecurrenceSchedule: [{10}] TransportFailoverList: [{11}]", 
                Name, Type, IsEnabled, IsCurrent, IsDeleted, LastStarted, LastCompleted, Description, Priority, RunImmediateIgnoreLocks, (RecurrenceSchedule == null ? string.Empty : RecurrenceSchedule.ToString()),
                TransportFailoverList == null ? string.Empty : string.Join(", ", TransportFailoverList.Select(each => each.ToString()).ToArray()));
        }
    }
}
