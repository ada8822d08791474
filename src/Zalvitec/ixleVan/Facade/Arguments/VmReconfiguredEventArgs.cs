/*
 * Reports a VM reconfiguration. When the configuration spec is a Vim40 spec that specifies change
 * tracking, the constructor copies that setting into ChangeTrackingEnabled and marks it valid.
 */
using System;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.Vmware.Vim20;
using Zalvitec.Vmware.Vim40;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class  VmReconfiguredEventArgs : VmMonitorEventArgs
    {
        public VmReconfiguredEventArgs(WebServiceConnectionDTO connectionInfo, 
            object configSpec,
            string virtualizationObjRefID,
            string vmName,
            string user,
            string message)
            : base(connectionInfo, virtualizationObjRefID, vmName, user, message, NotificationTypes.Edit)
        {
            // A Vim20 spec returns early, so both change-tracking properties stay false.
            Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec vim20ConfigSpec = configSpec as Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec;
            if (vim20ConfigSpec != null)
            {
                return;
            }

            Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec vim40ConfigSpec = configSpec as Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec;
            // Checking changeTrackingEnabledSpecified keeps an unset value from reading as false;
            // a Vim40 spec without it, any other object, or null leaves ChangeTrackingEnabledValid
            // false.
            if (vim40ConfigSpec != null && vim40ConfigSpec.changeTrackingEnabledSpecified)
            {
                ChangeTrackingEnabled = vim40ConfigSpec.changeTrackingEnabled;
                ChangeTrackingEnabledValid = true;
            }
        }

        public bool ChangeTrackingEnabled { get; set; }

        /// <summary>
        /// Read ChangeTrackingEnabled only when this is true; otherwise its false is just the
        /// default.
        /// </summary>
        public bool ChangeTrackingEnabledValid { get; set; }

    }
}
