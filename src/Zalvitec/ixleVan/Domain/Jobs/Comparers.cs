using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    /// <summary>
    /// The same virtual machine: the same object of the same connection.
    /// </summary>
    internal class VirtualMachineNodeDTOComparer : IEqualityComparer<VirtualMachineNodeDTO>
    {
        public bool Equals(VirtualMachineNodeDTO x, VirtualMachineNodeDTO y)
        {
            if (ReferenceEquals(x, y))
                return true;
            if (x == null || y == null)
                return false;
            return x.VirtualizationObjectRefID == y.VirtualizationObjectRefID && x.ConnectionName == y.ConnectionName;
        }

        public int GetHashCode(VirtualMachineNodeDTO obj)
        {
            return obj == null || obj.VirtualizationObjectRefID == null ? 0 : obj.VirtualizationObjectRefID.GetHashCode();
        }
    }

    /// <summary>
    /// Backup groups by name.
    /// </summary>
    internal class BackupGroupDTOComparer : IComparer<BackupGroupDTO>
    {
        public int Compare(BackupGroupDTO x, BackupGroupDTO y)
        {
            return string.Compare(x == null ? null : x.BackupGroupName, y == null ? null : y.BackupGroupName, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
