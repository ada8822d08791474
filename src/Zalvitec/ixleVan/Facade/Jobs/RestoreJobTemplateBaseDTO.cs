/*
 * Abstract base for restore job templates, whose Type always reports Restore. The copy constructor
 * copies subtype and flags. It rebuilds the recurrence schedule only when the source has one.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Scheduling;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    [Serializable]
    public abstract class RestoreJobTemplateBaseDTO : JobTemplateDTO
    {
        public RestoreJobTemplateBaseDTO(Guid id)
            : base(id)
        {
            TemplateSubType = RestoreTemplateSubTypes.NativeRestore;
        }

        public RestoreJobTemplateBaseDTO(RestoreJobTemplateBaseDTO that)
            : this()
        {
            // A null source returns right after the parameterless constructor, leaving
            // TemplateSubType at its enum default.
            if (that == null)
            {
                return;
            }

            TemplateSubType = RestoreTemplateSubTypes.NativeRestore;
            TemplateSubType = that.TemplateSubType;
            Flags = that.Flags;
            // A new RecurrenceDTO is built from the source's schedule so the two templates do not
            // share it; a null schedule stays unset.
            if (that.RecurrenceSchedule != null)
                RecurrenceSchedule = new RecurrenceDTO(that.RecurrenceSchedule);
        }

        protected RestoreJobTemplateBaseDTO(List<string> notificationList):
            this()
        {
            TemplateSubType = RestoreTemplateSubTypes.NativeRestore;
        	// The list reference is stored as given, not copied.
        	_notificationList = notificationList;
        }


        public RestoreJobTemplateBaseDTO()
        {
        }

        List<string> _notificationList = new List<string>();

        public override JobTypes Type
        {
            get
            {
                return JobTypes.Restore;
            }
        }

		public RestoreTemplateSubTypes TemplateSubType { get; set; }
        public RestoreFlagTypes Flags { get; set; }
    }
}
