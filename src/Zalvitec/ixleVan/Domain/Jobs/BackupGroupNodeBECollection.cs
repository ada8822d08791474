/*
 * Typed collection of BackupGroupBE entities over BackupGroupDTO. It can start empty or from an
 * existing list, and both constructors pass true to the base collection.
 */
using System.Collections.Generic;
using Zalvitec.Common.Domain;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    public class BackupGroupNodeBECollection : BusinessEntityCollection<BackupGroupBE, BackupGroupDTO>
    {
        #region Ctor

        public BackupGroupNodeBECollection() : base(true) {}

        public BackupGroupNodeBECollection(IList<BackupGroupBE> list) : base(list, true) {}

        #endregion
    }
}
