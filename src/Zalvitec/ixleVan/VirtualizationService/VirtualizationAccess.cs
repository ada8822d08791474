/*
 * Static entry point that callers use to reach VMware access objects without touching the
 * factories. Each method builds a new factory from the given connection and returns one of its
 * properties, so nothing is cached between calls. The connection-type check in GetFactory runs on
 * every call, and an unsupported connection type throws before any access object is created.
 */
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Interfaces;

namespace Zalvitec.ixleVan.VirtualizationService
{
    public static class VirtualizationAccess
    {
        public static IBackupProcessVao BackupProcessManager(ConnectionDTO info)
        {
            return VaoFactories.GetFactory(info).BackupProcessVao;
        }
        public static IReplicationProcessVao ReplicationProcessManager(ConnectionDTO info)
        {
            return VaoFactories.GetFactory(info).ReplicationProcessVao;
        }
        public static IBackupWizardVao BackupWizardManager(ConnectionDTO info)
        {
            return VaoFactories.GetFactory(info).BackupWizardVao;
        }
        public static IVirtualMachineVao VirtualMachineManager(ConnectionDTO info)
        {
            return VaoFactories.GetFactory(info).VirtualMachineVao;
        }
        public static IHostVao HostManager(ConnectionDTO info)
        {
            return VaoFactories.GetFactory(info).HostVao;
        }
        public static IDatastoreVao DatastoreManager(ConnectionDTO info)
        {
            return VaoFactories.GetFactory(info).DatastoreVao;
        }
        public static IInventoryVao InventoryVao(ConnectionDTO info)
        {
            return VaoFactories.GetFactory(info).InventoryVao;
        }
        /// <summary>
        /// Returns the factory's DebuggerVao, and the method name is used as it stands by callers.
        /// </summary>
        public static IDebuggerVao DebbugerVao(ConnectionDTO info)
        {
            return VaoFactories.GetFactory(info).DebuggerVao;
        }
        public static IEventMonitoringVao EventMonitoringVao(ConnectionDTO info)
        {
            return VaoFactories.GetFactory(info).EventMonitoringVao;
        }
        /// <summary>
        /// Differs from EventMonitoringVao only in passing the caller's version string to the
        /// factory, which chooses the implementation from it.
        /// </summary>
        public static IEventMonitoringVao GetVersionedEventMonitoringVao(ConnectionDTO info, string version)
        {
            return VaoFactories.GetFactory(info).GetVersionedEventMonitoringVao(version);
        }
    }
}
