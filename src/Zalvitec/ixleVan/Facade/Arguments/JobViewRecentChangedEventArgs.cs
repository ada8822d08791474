/*
 * Carries the job DTO for a recent-activity change; the inherited ID stays Guid.Empty because the
 * constructor never sets it.
 */
using System;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class JobViewRecentChangedEventArgs : IdentifierEventArgs
    {
        private readonly JobDTO _jobDTO;

        public JobViewRecentChangedEventArgs(JobDTO jobDTO)
        {
            _jobDTO = jobDTO;
        }

        public JobDTO JobViewRecentActivity
        {
            get { return _jobDTO; }
        }
    }
}
