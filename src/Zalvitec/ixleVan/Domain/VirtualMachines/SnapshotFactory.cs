using System;

using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.VirtualMachines;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;


namespace Zalvitec.ixleVan.Domain.VirtualMachines
{
    public static class SnapshotFactory
    {
        /// <summary>
        /// Creates a specific SnapshotBE object, without a parent.
        /// </summary>
        /// <param name="snapshotDTO"></param>
        /// <returns></returns>
        public static SnapshotBE CreateNewSnapshot(SnapshotDTO snapshotDTO)
        {
            return CreateNewSnapshot(null, snapshotDTO);
        }

        /// <summary>
        /// Creates a specific SnapshotBE object, with a parent.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="snapshotDTO"></param>
        /// <returns></returns>
        public static SnapshotBE CreateNewSnapshot(SnapshotBE parent, SnapshotDTO snapshotDTO)
        {
            if (snapshotDTO == null)
            {
                throw new ArgumentNullException("snapshotDTO");
            }
            return CreateBE(parent, snapshotDTO);
        }

        private static SnapshotBE CreateBE(SnapshotBE parent, SnapshotDTO snapshotDTO)
        {
            return new SnapshotBE(parent, snapshotDTO);
        }
    }
}
