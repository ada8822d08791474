/*
 * Carries the job template DTO for a change to upcoming jobs; the constructor leaves the inherited
 * ID as Guid.Empty.
 */
using System;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class JobViewUpcomingChangedEventArgs : IdentifierEventArgs
    {
        private readonly JobTemplateDTO _jobTemplateDTO;

        public JobViewUpcomingChangedEventArgs(JobTemplateDTO jobTemplateDTO)
        {
            _jobTemplateDTO = jobTemplateDTO;
        }

        public JobTemplateDTO JobTemplateDTO
        {
            get { return _jobTemplateDTO; }
        }
    }
}
