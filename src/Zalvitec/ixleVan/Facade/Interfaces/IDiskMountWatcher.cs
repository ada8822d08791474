/*
 * StartMonitoring optionally seeds an initial DiskMountDTO list, KeepAlive and DiskOrphaned events
 * carry DiskMountEventArgs, two int intervals are settable, and mounts are looked up by target
 * device or by device command parameter string.
 */
using System;
using System.Collections.Generic;
using Zalvitec.BET.TargetDevice;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface IDiskMountWatcher
    {
        event EventHandler<DiskMountEventArgs> KeepAlive;
        event EventHandler<DiskMountEventArgs> DiskOrphaned;

        int KeepAliveInterval { get; set; }
        int AuditTimerInterval { get; set; }

        void StartMonitoring(List<DiskMountDTO> initialMountsToMonitor);
       void StartMonitoring();
        void StopMonitoring();
       DiskMountDTO GetDiskMount(IVddkTargetDevice targetDevice);
       void RemoveDiskMountDTO(string deviceCommandParameter);
       bool IsWatchingDiskMount(string deviceCommandParameter, bool performExplicitMatch);
    }
}
