/*
 * Event data for a change to a job template: the kind of change and the JobTemplateDTO concerned,
 * set once by the constructor and exposed read-only. Unlike the job change arguments, it carries
 * no wait handle.
 */
using System;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    [Serializable]
    public class JobTemplateEventArgs : IdentifierEventArgs
    {
        private readonly NotificationTypes _changeType;
        private readonly JobTemplateDTO _template;

        public JobTemplateEventArgs(NotificationTypes changeType, JobTemplateDTO template)
        {
            _changeType = changeType;
            _template = template;
        }

        public JobTemplateDTO JobTemplate
        {
            get { return _template; }
        }

        public NotificationTypes NotificationType
        {
            get { return _changeType; }
        }
    }
}
