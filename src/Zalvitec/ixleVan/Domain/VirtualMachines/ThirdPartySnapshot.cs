/*
 * Specializes ZalvitecSnapshot for snapshots of type ThirdPartyApplication, with an optional fixed
 * name and description used for every snapshot it creates. Both methods wrap the virtual machine
 * manager call in a task object that is disposed when the method returns. They return the progress
 * monitor to the caller without starting it, unlike the base class methods, which start the
 * monitor and check it themselves.
 */
using Zalvitec.ixleVan.Domain.Inventory;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.VirtualMachines;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.VirtualizationService;
using Zalvitec.ixleVan.Facade.Interfaces;

namespace Zalvitec.ixleVan.Domain.VirtualMachines
{
    internal class ThirdPartySnapshot : ZalvitecSnapshot
    {
        private readonly string _name;
        private readonly string _description;

        public ThirdPartySnapshot(Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO connectionInfo)
            : base(connectionInfo, SnapshotType.ThirdPartyApplication)
        {
        }

        /// <summary>
        /// With the single-argument constructor, _name and _description stay null, and
        /// CreateByVmRefID passes those nulls on.
        /// </summary>
        public ThirdPartySnapshot(Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO connectionInfo, string name, string description)
            : base(connectionInfo, SnapshotType.ThirdPartyApplication)
        {
            this._name = name;
            this._description = description;
        }

        /// <summary>
        /// An overload of the base CreateByVmRefID(string, bool). snapshotName and vmName go only
        /// to the RestoreSnapshotTask. The snapshot itself is named from _name and _description,
        /// and both boolean flags are passed as false.
        /// </summary>
        public IProgressMonitor CreateByVmRefID(string VirtualizationObjectRefID,
                                                        string snapshotName,
                                                        string vmName)
        {
            using (new RestoreSnapshotTask(this, snapshotName, vmName))
            {
                return VirtualizationAccess.VirtualMachineManager(ConnectionInfo).CreateSnapshotByVmRefID(VirtualizationObjectRefID, _name, _description, false, false);
            }
        }

        /// <summary>
        /// Returns the monitor from RemoveAllSnapshotsByVmRefID. The base method of the same name
        /// instead starts its monitor and throws on a reported error.
        /// </summary>
        public IProgressMonitor RemoveAllSnapshotsByVmRefIDWithEvents(string VirtualizationObjectRefID)
        {
            using (new RemoveAllSnapshotsTask(this, ApplicationName))
            {
                return VirtualizationAccess.VirtualMachineManager(ConnectionInfo).RemoveAllSnapshotsByVmRefID(VirtualizationObjectRefID);
            }

        }

    }
}
