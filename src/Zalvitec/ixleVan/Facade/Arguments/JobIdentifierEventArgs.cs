/*
 * Pairs a job GUID with a job type; JobType is nullable, but the constructor always assigns it.
 */
using System;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class JobIdentifierEventArgs : IdentifierEventArgs
    {
        public JobIdentifierEventArgs(System.Guid id, JobTypes jobType)
        {
            ID = id;
            JobType = jobType;
        }

        public JobTypes? JobType { get; set; }
    }
}
