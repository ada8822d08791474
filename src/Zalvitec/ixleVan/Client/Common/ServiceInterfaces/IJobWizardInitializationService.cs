/*
 * Settings a job wizard starts with: which opening screens to show, whether it edits an existing
 * job, the job type and inventory view mode, and the inventory nodes, physical machines, save
 * points, backup group and default host reference preselected for it.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Client.Common.ServiceInterfaces
{
    public interface IJobWizardInitializationService
    {
        bool ShowWelcomeScreen { get; set; }
        bool ShowInventoryNodeScreen { get; set; }
        bool ShowJobTypeSelectionScreen { get; set; }
        bool IsEditWizard { get; set; }
        bool IsPhysicalMachine { get; set; }
        InventoryViewModeType InventoryDisplayMode { get; set; }
        JobTypes JobType { get; set; }
        List<InventoryNodeDTO> ActiveInventoryNodes { get; set;}
        List<PhysicalMachineInventoryNodeDTO> ActivePhysicalMachineNodes { get; set; }
        List<SavePointDTO> ActiveSavepoints { get; set; }
        string DefaultSelectedHostRefID { get; set; }
        BackupGroupDTO SelectedBackupGroup { get; set; }
        bool PhysicalInventoryError { get; set; }
    }
}
