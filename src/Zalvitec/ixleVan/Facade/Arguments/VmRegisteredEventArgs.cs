/*
 * Event data for a registered virtual machine. The arguments pass unchanged to VmMonitorEventArgs,
 * and registration is reported as NotificationTypes.Edit, not Add.
 */
using System;

using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class VmRegisteredEventArgs : VmMonitorEventArgs
    {
        #region Constructors
        public VmRegisteredEventArgs(WebServiceConnectionDTO connectionInfo, string virtualizationObjRefID, string vmName, string user, string message)
            : base(connectionInfo, virtualizationObjRefID, vmName, user, message, NotificationTypes.Edit) { }

        #endregion
    }
}
