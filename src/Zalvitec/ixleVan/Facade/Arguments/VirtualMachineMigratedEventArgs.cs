/*
 * Reports the host a virtual machine was moved to, together with the connection details for that
 * host. Unlike the monitor event types, this class is not marked Serializable, and both of its
 * properties have public setters, so any code holding the object can replace either value.
 */
using System;

using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    public class VirtualMachineMigratedEventArgs : EventArgs
    {
        private HostSystemNodeDTO _newHost;
        private HostConnectionDTO _newHostConnectionDTO;

        public VirtualMachineMigratedEventArgs(HostSystemNodeDTO newHost, HostConnectionDTO newHostConnectionDTO)
        {
            _newHost = newHost;
            _newHostConnectionDTO = newHostConnectionDTO;
        }

        #region Properties
        public HostSystemNodeDTO NewHost
        {
            get { return _newHost; }
            set { _newHost = value; }
        }

        public HostConnectionDTO NewHostConnectionDTO
        {
            get { return _newHostConnectionDTO; }
            set { _newHostConnectionDTO = value; }
        }

        #endregion
    }

}
