using System;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Domain
{
    /// <summary>
    /// The domain's change notifications: the business entities raise them, the services (job, report) listen.
    /// </summary>
    public static class DomainEvents
    {
        public static event EventHandler<JobChangedEventArgs> JobChanged;
        public static event EventHandler<JobTaskChangedEventArgs> JobTaskChanged;
        public static event EventHandler<JobTemplateEventArgs> JobTemplateChanged;

        public static void OnJobChanged(JobChangedEventArgs e)
        {
            EventHandler<JobChangedEventArgs> handler = JobChanged;
            if (handler != null)
                handler(null, e);
        }

        public static void OnJobTaskChanged(JobTaskChangedEventArgs e)
        {
            EventHandler<JobTaskChangedEventArgs> handler = JobTaskChanged;
            if (handler != null)
                handler(null, e);
        }

        public static void OnJobTemplateChanged(JobTemplateEventArgs e)
        {
            EventHandler<JobTemplateEventArgs> handler = JobTemplateChanged;
            if (handler != null)
                handler(null, e);
        }
    }
}
