/*
 * Holds the options that one job wizard run starts from: which screens to show, whether it edits
 * an existing job, whether the target is a physical machine, the job type, the inventory view
 * mode, and the preselected inventory nodes, physical machine nodes, savepoints, host reference
 * and backup group. Apart from Dispose it is plain settable state.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Client.Common.Services
{
    public class JobWizardInitializationService : IJobWizardInitializationService, IDisposable
    {
        [System.ComponentModel.DefaultValue(true)]
        public bool ShowWelcomeScreen { get; set; }

        [System.ComponentModel.DefaultValue(false)]
        public bool ShowInventoryNodeScreen { get; set; }

        [System.ComponentModel.DefaultValue(true)]
        public bool ShowJobTypeSelectionScreen { get; set; }

        [System.ComponentModel.DefaultValue(false)]
        public bool IsEditWizard { get; set; }
        
        public bool IsPhysicalMachine { get; set; }

        [DefaultValue(InventoryViewModeType.HostsAndClusters)]
        public InventoryViewModeType InventoryDisplayMode { get; set; }

        public JobTypes JobType { get; set; }

        public List<InventoryNodeDTO> ActiveInventoryNodes { get; set; }
        public List<PhysicalMachineInventoryNodeDTO> ActivePhysicalMachineNodes { get; set; }
        public List<SavePointDTO> ActiveSavepoints { get; set; }
        public string DefaultSelectedHostRefID { get; set; }
        public BackupGroupDTO SelectedBackupGroup { get; set; }

        [System.ComponentModel.DefaultValue(false)]
        public bool PhysicalInventoryError {get; set;}

        /// <summary>
        /// Only the two node lists are released; the savepoint list, selected backup group, host
        /// reference and flags keep their values after Dispose.
        /// </summary>
        public void Dispose()
        {
            ActiveInventoryNodes = null;
            ActivePhysicalMachineNodes = null;            
        }
    }
}
