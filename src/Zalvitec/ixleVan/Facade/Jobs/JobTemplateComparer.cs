/*
 * Treats two job templates as equal when their IDs match, which makes it usable with hashed
 * collections and LINQ set operations. Both arguments must be non-null.
 */
using System.Collections.Generic;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    public class JobTemplateComparer : IEqualityComparer<JobTemplateDTO>
    {
        #region IEqualityComparer<JobTemplateDTO> Members

        public bool Equals(JobTemplateDTO x, JobTemplateDTO y)
        {
            return x.ID == y.ID;
        }

        public int GetHashCode(JobTemplateDTO obj)
        {
            return obj.ID.GetHashCode();
        }

        #endregion
    }
}
