/*
 * Serializable inventory source kinds, most tagged with resource keys for a display name and a
 * description. Only 0 to 5 are distinct values. Every later member is an alias that shares its
 * value with an earlier one, so comparing by value treats an alias and its target as the same
 * kind.
 */
using System;
using Zalvitec.ixleVan.Localization;
namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public enum InventorySourceTypes
    {        
        [ReadableDescription("InventorySourceTypesVirtualCenterFriendlyName", "InventorySourceTypesVirtualCenterDescription")]
        VirtualCenter,
        
        [ReadableDescription("InventorySourceTypesESXHostFriendlyName", "InventorySourceTypesESXHostDescription")]
        EsxHost,
        
        [ReadableDescription("InventorySourceTypesBackupGroupFriendlyName", "InventorySourceTypesBackupGroupDescription")]
        BackupGroup,

        [ReadableDescription("InventorySourceTypesPhysicalMachineFriendlyName", "InventorySourceTypesPhysicalMachineDescription")]
        PhysicalMachine,

        [ReadableDescription("InventorySourceTypesUnknownFriendlyName", "InventorySourceTypesUnknownDescription")]
        Unknown,

        /// <summary>
        /// HyperV takes value 5 implicitly and, unlike the five members above it, carries no
        /// description attribute.
        /// </summary>
        HyperV,
        // names that other versions of the callers use for the same values
        [ReadableDescription("InventorySourceTypesPhysicalMachineFriendlyName", "InventorySourceTypesPhysicalMachineDescription")]
        Physical = PhysicalMachine,
        [ReadableDescription("InventorySourceTypesESXHostFriendlyName", "InventorySourceTypesESXHostDescription")]
        Host = EsxHost,
        /// <summary>
        /// VirtualCenter, VM, VMWARE and VirtualSERVER all equal 0. Enum.ToString on 0 may return
        /// any of these names, so compare by value rather than by name.
        /// </summary>
        [ReadableDescription("InventorySourceTypesVirtualCenterFriendlyName", "InventorySourceTypesVirtualCenterDescription")]
        VM = VirtualCenter,
        [ReadableDescription("InventorySourceTypesVirtualCenterFriendlyName", "InventorySourceTypesVirtualCenterDescription")]
        VMWARE = VirtualCenter,
        [ReadableDescription("InventorySourceTypesVirtualCenterFriendlyName", "InventorySourceTypesVirtualCenterDescription")]
        VirtualSERVER = VirtualCenter
    }
}
