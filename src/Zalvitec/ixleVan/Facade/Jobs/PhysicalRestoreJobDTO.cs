/*
 * Concrete restore job for physical machines with no members of its own; its job type is Restore,
 * taken from the restore base class.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    [Serializable]
    public class PhysicalRestoreJobDTO : RestoreJobBaseDTO
    {
        public PhysicalRestoreJobDTO() : base()
        {
        }

        public PhysicalRestoreJobDTO(Guid id) : base(id)
        {
        }
    }
}
