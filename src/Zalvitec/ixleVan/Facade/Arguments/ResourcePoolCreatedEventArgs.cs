/*
 * Event data for a newly created resource pool. The constructor forwards its five arguments to
 * VmMonitorEventArgs unchanged and tags the event NotificationTypes.Add.
 */
using System;

using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class ResourcePoolCreatedEventArgs : VmMonitorEventArgs
    {
        #region Constructors
        public ResourcePoolCreatedEventArgs(WebServiceConnectionDTO connectionInfo, string virtualizationObjRefID, string resourcePoolName, string user, string message)
            : base(connectionInfo, virtualizationObjRefID, resourcePoolName, user, message, NotificationTypes.Add) { }

        #endregion
    }
}
