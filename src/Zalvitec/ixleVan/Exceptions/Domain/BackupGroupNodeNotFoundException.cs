/*
 * Signals that a backup group node lookup found nothing, putting the searched identifier into a
 * fixed English message.
 */
using System;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    [Serializable]
    public class BackupGroupNodeNotFoundException : BackupGroupException
    {
        public BackupGroupNodeNotFoundException(string identifier) : base(string.Format("No backup group node could be found by identifier '{0}!", identifier)) { }
    }
}
