/*
 * Describes a virtual machine target once it has been created, through a Uuid string, a
 * DatastoreUnixPath string, a host type and a host connection. The constructor only assigns the
 * four auto-properties, all of which stay publicly settable. The class is not marked Serializable.
 */
using System;

using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Common.Types;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    public class VmTargetCreatedEventArgs : EventArgs
    {
        #region Constructors

        public VmTargetCreatedEventArgs(
            string uuid,
            string datastoreUnixPath,
            HostTypes hosttype,
            HostConnectionDTO hostConnection)
        {
            this.Uuid = uuid;
            this.DatastoreUnixPath = datastoreUnixPath;
            this.HostType = hosttype;
            this.HostConnection = hostConnection;
        }

        #endregion


        #region Properties

        public string Uuid { get; set; }

        public string DatastoreUnixPath { get; set; }

        public HostTypes HostType { get; set; }

        public HostConnectionDTO HostConnection { get; set; }

        #endregion
    }
}
