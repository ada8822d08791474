/*
 * Bit flags that choose which machine facts to collect. Each member owns one bit, from MachineId
 * (1) up to IsLocalMachineVmWareVm (0x1000), so callers combine them with | and test them with &.
 */
using System;

namespace Zalvitec.ixleVan.Facade.BugReport
{
    [Flags]
    public enum MachineGatheredInfo
    {
        None = 0,
        MachineId = 1,
        TempDirectory = 2,
        DeviceDrivers = 4,
        OsInformation = 8,
        OsCulture = 0x10,
        UiCulture = 0x20,
        NetUseInfo = 0x40,
        MachineName = 0x80,
        Services = 0x100,
        CpuInfo = 0x200,
        SystemInfo = 0x400,
        Processes = 0x800,
        IsLocalMachineVmWareVm = 0x1000,
        All = int.MaxValue,
    }
}
