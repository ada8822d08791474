/*
 * Describes one backup task inside a backup job. It is both a generic job task over
 * BackupJobTaskDTO and a queue task. It carries the previous and last save points, the retention
 * count, the manifest, the backup type and flags, the disks to include, and the template id and
 * version it came from.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Queues;

namespace Zalvitec.ixleVan.Facade.Interfaces.Jobs
{
    public interface IBackupJobTaskBE : IJobTaskBE<BackupJobTaskDTO>, IQueueTask
    {
        ISavePointBECollection PreviousSavePoints { get; set; }
        int RetentionPolicySavePoints { get; set; }
        ISavePointBE LastSavePoint { get; set; }

        Guid TemplateVersionID { get; set; }

        IManifestFileBE TaskManifest { get; set; }

        SpaceSavingTechnologyTypes BackupType { get; set; }

        /// <summary>
        /// Read-only, while BackupType is settable, although both are SpaceSavingTechnologyTypes
        /// values.
        /// </summary>
        SpaceSavingTechnologyTypes TaskSpaceSavingTech { get; }
        BackupFlagTypes BackupFlagType { get; set; }
        ABMStates ABMState { get; }
        List<int> IncludedDisks { get; set; }
        IVirtualMachineNodeBE SourceVm { get; }

        Guid TemplateID { get; set; }
        Guid? SavePointId { get; set; }
        /// <summary>
        /// Same type as IBackupPolicy.GetForceBackupCases returns for a task.
        /// </summary>
        ForceBackupCases ForceFullBackupCases { get; }

        void SetFailoverToLan();
        DTO.RepositoryDTO RepositoryDTO { get; }
        List<JobTaskDTO> GetTasksByJobId(Guid jobID);
        /// <summary>
        /// Same device type that IJobTaskBE's disk watch and cleanup methods take.
        /// </summary>
        Zalvitec.BET.TargetDevice.IVddkTargetDevice LastUnmountedTargetDevice { get; set; }
        
        Boolean IsDiskBeingWatched();
        Boolean CompletedRunning { get; }
        /// <summary>
        /// The snapshot name arrives typed as Object.
        /// </summary>
        void DoCataloging(Object objSnapshotName);
        bool ShouldCatalog();


        System.Collections.Specialized.StringDictionary QuiescedDisks { get; set; }
    }
}
