/*
 * Describes one virtual disk: its key, controller key, unit number, label and the file backing it.
 */
using System;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class DiskDTO : VirtualizationDTO
    {
        public int Key { get; set; }

        public int ControllerKey { get; set; }

        public int UnitNumber { get; set; }

        public string Label { get; set; }

        public FileBackingInfoDTO FileBackingInfo { get; set; }
    }
}
