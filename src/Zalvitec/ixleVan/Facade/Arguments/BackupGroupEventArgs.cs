/*
 * Carries a backup group together with either the active member index and its inventory nodes, or
 * a list of job templates; the properties the chosen constructor does not set keep their defaults.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class BackupGroupEventArgs : EventArgs
    {
        public BackupGroupEventArgs(BackupGroupDTO group, int memberIndex, List<IInventoryNode> inventoryNodes)
        {
            BackupGroup = group;
            ActiveMemberIndex = memberIndex;
            InventoryNodes = inventoryNodes;
        }

        /// <summary>
        /// With this constructor ActiveMemberIndex stays 0 and InventoryNodes stays null.
        /// </summary>
        public BackupGroupEventArgs(BackupGroupDTO dto, List<JobTemplateDTO> jobDTO)
        {
            BackupGroup = dto;
            JobTemplate = jobDTO;
        }

        public BackupGroupDTO BackupGroup { get; private set; }

        public int ActiveMemberIndex { get; private set; }

        public List<JobTemplateDTO> JobTemplate { get; private set; }

        public List<IInventoryNode> InventoryNodes { get; private set; }
    }
}
