/*
 * Picks the access-object factory for a connection description. Both vCenter and host connection
 * types get a VMwareVaoFactory built from the same connection, cast to the web-service type, and
 * any other type raises InvalidConnectionInfoTypeException. VaoFactory is the abstract base that
 * keeps that connection and exposes one access object per area (backup, replication, wizard,
 * inventory, events and so on), plus an event monitoring accessor chosen by version string.
 */
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Exceptions.Facade;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.VirtualizationService.Vmware;

namespace Zalvitec.ixleVan.VirtualizationService
{
    internal class VaoFactories
    {
        /// <summary>
        /// A null info matches neither type check, so it ends in the exception as well.
        /// </summary>
        internal static VaoFactory GetFactory(ConnectionDTO info)
        {
            if (info is VcConnectionDTO || info is HostConnectionDTO)
            {
                return new VMwareVaoFactory(info as WebServiceConnectionDTO);
            }
            throw new InvalidConnectionInfoTypeException();
        }
    }

    internal abstract class VaoFactory
    {
        /// <summary>
        /// The connection is set once in the constructor, and subclasses read it only through
        /// ConnectionInfo.
        /// </summary>
        private readonly WebServiceConnectionDTO _info;

        internal abstract IBackupProcessVao BackupProcessVao { get; }
        internal abstract IReplicationProcessVao ReplicationProcessVao { get; }
        internal abstract IBackupWizardVao BackupWizardVao { get; }
        internal abstract IVirtualMachineVao VirtualMachineVao { get; }
        internal abstract IHostVao HostVao { get; }
        internal abstract IDatastoreVao DatastoreVao { get; }
        internal abstract IInventoryVao InventoryVao { get; }
        internal abstract IDebuggerVao DebuggerVao { get; }
        internal abstract IEventMonitoringVao EventMonitoringVao { get; }

        /// <summary>
        /// The version string is passed through unchanged, and each concrete factory decides how to
        /// map it to an implementation.
        /// </summary>
        internal abstract IEventMonitoringVao GetVersionedEventMonitoringVao(string version);

        internal VaoFactory(WebServiceConnectionDTO info)
        {
            _info = info;
        }

        protected WebServiceConnectionDTO ConnectionInfo
        {
            get { return _info; }
        }
    }

}
