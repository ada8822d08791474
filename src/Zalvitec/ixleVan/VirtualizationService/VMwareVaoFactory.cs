/*
 * Hands out VMware-specific data access objects for one web service connection. Each getter builds
 * a new object from the same ConnectionInfo, so there is no caching and each access returns a
 * separate instance. Event monitoring is served by VimMonitor, in either a default or a
 * version-specific form.
 */
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.VirtualizationService.Vmware;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;
using Zalvitec.ixleVan.VirtualizationService;
using Zalvitec.Common.DTO.Authorization;

namespace Zalvitec.ixleVan.VirtualizationService
{
    /// <summary>
    /// This class if not public because no one outside of the Facade assembly should be creating VaoFactories
    /// </summary>
	class VMwareVaoFactory : VaoFactory
	{
		/// <summary>
		/// Passes the connection details to the base class, and every getter below forwards
		/// ConnectionInfo from there.
		/// </summary>
		internal VMwareVaoFactory(WebServiceConnectionDTO info) : base(info)
		{ 
		}

        /// <summary>
        /// Each read of this property builds a new instance, so callers that need one shared object
        /// must keep the result themselves.
        /// </summary>
        internal override IBackupProcessVao BackupProcessVao
        {
            get
            {
                return new BackupProcessVao(ConnectionInfo);
            }
        }

        internal override IReplicationProcessVao ReplicationProcessVao
        {
            get
            {
                return new ReplicationProcessVao(ConnectionInfo);
            }
        }

		internal override IBackupWizardVao BackupWizardVao
		{
			get
			{
                return new BackupWizardVao(ConnectionInfo);
			}

		}

		internal override IVirtualMachineVao VirtualMachineVao
		{
			get
			{
			    return new VirtualMachineVao(ConnectionInfo);
			}

		}

		internal override IHostVao HostVao
		{
			get
			{
                return new HostVao(ConnectionInfo);
			}

		}

		internal override IDatastoreVao DatastoreVao
		{
			get
			{
                return new DatastoreVao(ConnectionInfo);
			}
		}

		internal override IInventoryVao InventoryVao
		{
			get
			{
                return new InventoryVao(ConnectionInfo);
			}
		}

		internal override IDebuggerVao DebuggerVao
		{
			get
			{
                return new DebuggerVao(ConnectionInfo);
			}
		}

        internal override IEventMonitoringVao EventMonitoringVao 
        {
            get 
            {
                // This default form takes no version; use GetVersionedEventMonitoringVao when the
                // API version must be given.
                return new VimMonitor(ConnectionInfo);
            }
        }

        internal override IEventMonitoringVao GetVersionedEventMonitoringVao(string version)
        {
            // The caller's version string is passed to VimMonitor without any checks here.
            return new VimMonitor(ConnectionInfo, version);
        }
    }
}
