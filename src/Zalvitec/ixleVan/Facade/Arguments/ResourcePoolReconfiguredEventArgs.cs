/*
 * Event data for a reconfigured resource pool. The constructor forwards all five arguments to
 * VmMonitorEventArgs unchanged and reports the change under the general NotificationTypes.Edit.
 */
using System;

using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class ResourcePoolReconfiguredEventArgs : VmMonitorEventArgs
    {
        #region Constructors
        public ResourcePoolReconfiguredEventArgs(WebServiceConnectionDTO connectionInfo, string virtualizationObjRefID, string resourcePoolName, string user, string message)
            : base(connectionInfo, virtualizationObjRefID, resourcePoolName, user, message, NotificationTypes.Edit) { }

        #endregion
    }
}
