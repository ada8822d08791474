using System.Collections.Generic;
using System.Net;
using Zalvitec.Common;
using Zalvitec.Common.Domain;
using Zalvitec.Common.Types;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.TaskFramework;

namespace Zalvitec.ixleVan.Facade.Interfaces.Inventory
{
    public interface IHostSystemNodeBE : IInventoryNodeBE, IBusinessEntity<InventoryNodeDTO>, IInventoryClientConnection
    {
        List<DatastoreDTO> Datastores { get; }

        List<IVirtualMachineNodeBE> VirtualMachines { get; }

        List<NetworkDTO> Networks { get; }


        bool InMaintenanceMode { get; set; }


        /// <summary>
        /// Gets or sets the connection state.
        /// </summary>
        /// <value>The connection state.</value>
        HostConnectionStateTypes ConnectionState { get; set; }


        /// <summary>
        /// Gets a list of IP addresses for service console nics attached to this host.
        /// </summary>
        List<IPAddress> ServiceConsoleNicIPs { get; }

        //Gets the product line identifier
        string ProductLineId { get; }

        /// <summary>
        /// Gets the version.  ex: 4.1.0
        /// </summary>
        /// <value>The version.</value>
        string Version { get; }

        /// <summary>
        /// Gets the uuid.  ex:  a7383bac-a2f5-40d1-a2eb-037ebf35e5bc
        /// </summary>
        /// <value>The uuid.</value>
        System.Guid Uuid { get; }

        string ConnectionName { get; }

        HostTypes GetHostType();

        BitTypes GetCommandBitVersion();


        void RetrieveFullPropertiesWithoutVMs(IProgressable task);

    }
}
