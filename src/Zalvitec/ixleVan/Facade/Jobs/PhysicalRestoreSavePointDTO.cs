/*
 * Adds a physical save point, a disk connection and a map from file-map entries to physical disks
 * to the machine id, name and repository of its base.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    [Serializable]
    public class PhysicalRestoreSavePointDTO : RestoreSavePointBaseDTO
    {
        public PhysicalSavePointDTO SavePoint { get; set; }
        public RestoreDiskConnectionDTO Connection { get; set; }
        public Dictionary<FileMapEntry, PhysicalDiskDTO> RestoreDiskMap{ get; set; }

        public override string ToString()
        {
            // Leaves out Repository and RestoreDiskMap.
            return string.Format("SavePoint: {0} Connection: {1} MachineUUID: {2} MachineName {3}", SavePoint, Connection, MachineUUID, MachineName);
        }
    }
}
