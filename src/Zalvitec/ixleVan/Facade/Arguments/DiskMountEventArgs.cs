/*
 * Describes the result of a disk mount or unmount, optionally with a list of mounts.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    public class DiskMountEventArgs : EventArgs
    {
        public DiskMountDTO MountedDisk { get; set; }

        public bool DiskWasUnmounted { get; set; }

        /// <summary>
        /// True whenever Mounts is non-null and holds at least one entry, so a single mount counts.
        /// </summary>
        public bool HasMultipleMounts { get { return Mounts != null && Mounts.Count > 0; } }

        public List<DiskMountDTO> Mounts { get; set; }
    }
}
