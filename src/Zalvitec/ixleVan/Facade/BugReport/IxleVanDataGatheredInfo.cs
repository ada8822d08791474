/*
 * Bit flags that choose which data groups to gather. Members combine with |, and All sets every
 * bit from 0 to 30.
 */
namespace Zalvitec.ixleVan.Facade.BugReport
{
    using System;

    [Flags]
    public enum IxleVanDataGatheredInfo
    {
        None = 0,
        VirtualCenter = 1,
        Host = 2,
        BackupGroup = 4,
        Repository = 8,
        JobTemplate = 0x10,
        InventoryTree = 0x20,
        All = 0x7fffffff
    }
}
