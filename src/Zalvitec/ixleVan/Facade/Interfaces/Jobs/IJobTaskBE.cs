/*
 * Generic contract for one unit of job work, typed by a DTO that must derive from JobTaskDTO. It
 * combines a queue task, progress reporting and disposal with transport choice: a current type, a
 * transport list and several yes/no policy checks. It also covers status and timing, persistence,
 * wiring handlers to other progressable tasks, and tracking VDDK disks mounted on a target device.
 * Backup and physical restore tasks build on it with their own DTO types.
 */
using System;
using System.Collections.Generic;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Common.DTO;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Loggers;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.Shell.Interfaces;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Queues;
using Zalvitec.ixleVan.Facade.Interfaces.VirtualMachines;
using Zalvitec.ixleVan.Facade.Jobs;


namespace Zalvitec.ixleVan.Facade.Interfaces.Jobs
{
    /// <summary>
    /// The constraint lets GetDTOCopy return T, so each task hands back its own DTO subtype.
    /// </summary>
    public interface IJobTaskBE<T> : IQueueTask, IProgressable, IDisposable where T : JobTaskDTO
    {
        #region Properties
        JobTaskTransportTypes CurrentTransportType { get; set; }
        List<JobTaskTransportTypes> TransportList { get; set; }
        ExecutionContext TaskContext { get; set; }
        Boolean UseVddk { get; }
        IUserLogger UserLog { get; }
        Guid ParentJobID { get; set; }
        JobTaskStatusDTO Status { get; set; }
        String Name { get; }
        String ValidatedName { get; set; }
        DateTime StartedOn { get; set;  }
        DateTime FinishedOn { get; set;  }
        #endregion

        #region IBusinessEntity Overhead
        Type DTOType{ get; }
        DTOState ChangeState{ get; }

        bool IsEmpty { get; }
        Boolean IsActive { get; }
        Boolean IsDirty { get; }
        Boolean IsPersisted { get; }
        object SyncRoot { get; }
        bool IsLocalMachinePhysical { get; }

        #endregion

        /// <summary>
        /// Returns the same list type as TransportList, so its result can fill that property.
        /// </summary>
        List<JobTaskTransportTypes> InitializeTransportList();
        Boolean IsTaskRunLocal();
        Boolean UseLanTransport();
        int GetMinimumSpaceHost();
        void OnTaskCreationError(Exception ex);

        void Relay(IProgressable target);

        T GetDTOCopy();
        event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        void Save();
        void MarkToBeDeleted();

        /// <summary>
        /// Pairs with UnHookTaskHandlers, which takes the same IProgressable.
        /// </summary>
        void HookupTaskHandlers(IProgressable task);

        void UnHookTaskHandlers(IProgressable task);

        void FireStatusChangeEvent();

        void FireTaskFinishedEvent();

        void StartWatchingMountedDisk(IVddkTargetDevice targetDevice);
        /// <summary>
        /// Called with the same device as StartWatchingMountedDisk. The flag says whether the disk
        /// was unmounted.
        /// </summary>
        void StopWatchingMountedDisk(IVddkTargetDevice targetDevice, bool diskWasUnmounted);

        bool DiskMountCleanup(ICommandAdapter adapterFactory, IVddkTargetDevice targetDevice);

        Boolean UseAutoTransportSelection();

        Boolean RunLocal();
        Boolean UseSslLanConnection();
        Boolean UseAdvancedTransport();

        VirtualApplianceDTO SourceVirtualAppliance { get; set; }
        /// <summary>
        /// checkForDisk decides whether the appliance check also covers its disk.
        /// </summary>
        bool ValidateVa(VirtualApplianceDTO vaDTO, bool checkForDisk);
    }
}
