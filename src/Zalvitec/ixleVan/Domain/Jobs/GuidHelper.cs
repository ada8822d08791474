using System;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    /// <summary>
    /// Guid arithmetic for the VZMutex locks: the lock on a replica is the virtual machine's uuid plus one.
    /// </summary>
    internal static class GuidHelper
    {
        // The bytes of a Guid (as ToByteArray gives them) from the least to the most significant, in SQL Server's
        // uniqueidentifier order.
        private static readonly int[] SqlOrderLeastSignificantFirst = { 3, 2, 1, 0, 5, 4, 7, 6, 9, 8, 15, 14, 13, 12, 11, 10 };

        /// <summary>
        /// The next Guid after the given one in SQL Server's uniqueidentifier order.
        /// </summary>
        public static Guid IncrementGuidViaSqlMap(Guid value)
        {
            byte[] bytes = value.ToByteArray();
            foreach (int index in SqlOrderLeastSignificantFirst)
            {
                if (++bytes[index] != 0)
                    break;
            }
            return new Guid(bytes);
        }
    }
}
