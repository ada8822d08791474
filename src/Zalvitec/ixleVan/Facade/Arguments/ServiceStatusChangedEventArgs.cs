/*
 * Carries the manager status from a service status change; the constructor sets the value once,
 * and ManagerStatusType exposes it read-only.
 */
using System;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class ServiceStatusChangedEventArgs : EventArgs
    {
        public ServiceStatusChangedEventArgs(ManagerStatusTypes managerstatustype)
        {
            _managerStatusType = managerstatustype;
        }

        private ManagerStatusTypes _managerStatusType;

        public ManagerStatusTypes ManagerStatusType
        {
            get { return _managerStatusType; }
        }
    }
}
