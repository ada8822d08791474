/*
 * Carries the job DTO for a current-activity change; no ID is passed to the base, so the inherited
 * ID stays Guid.Empty unless it is set later.
 */
using System;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class JobViewCurrentChangedEventArgs : IdentifierEventArgs
    {
        private readonly JobDTO _jobDTO;

        public JobViewCurrentChangedEventArgs(JobDTO jobDTO)
        {
            _jobDTO = jobDTO;
        }

        public JobDTO JobViewCurrentActivity
        {
            get { return _jobDTO; }
        }
    }
}
