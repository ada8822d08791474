/*
 * Looks up virtual machines and hosts on a vSphere connection and returns them as node DTOs for
 * replication. Each lookup takes the same path: get the API version, create a query builder for
 * it, hand QueryShop.Construct a ManagedObjectReference of the generated type for that version,
 * run ExecuteQuery, and turn a null result or null first element into a not-found exception.
 * GetSourceHost reads the version from the server's about.version instead of GetApiVersion.
 * GetVirtualMachineToReplicateByUuid first resolves a UUID to a reference through
 * VimServiceFacade.FindByUuid. GetHostsToReplicateTo starts from a root folder chosen by the
 * connection type.
 */
using System;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Exceptions.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder.ReplicationProcess;
using Zalvitec.Vmware.Vim50;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    /// <summary>
    /// Keeps no state of its own beyond what the base constructor stores, so each call builds a
    /// fresh query builder and runs its own query.
    /// </summary>
    public class ReplicationProcessVao : VaoBase, IReplicationProcessVao
    {
        /// <summary>
        /// Passes the connection details to VaoBase, from which ConnectionDTO and GetApiVersion are
        /// inherited.
        /// </summary>
        public ReplicationProcessVao(WebServiceConnectionDTO info) : base(info)
        {
        }

        /// <summary>
        /// Returns only the power state of the machine with managed object id morValue; name is
        /// used only in the not-found exception message.
        /// </summary>
        public PowerStateTypes GetVirtualMachinePowerState(string morValue, string name)
        {
            var version = GetApiVersion();

            var queryBuilder = new VirtualMachinePowerStateQueryBuilder(ConnectionDTO, version);

            // The generated ManagedObjectReference types differ per API version, so the reference
            // must match the version given to the builder; any version other than Vim50 and Vim40
            // uses the Vim20 type.
            switch (version)
            {
                case VimVersion.Vim50:
	                QueryShop.Construct(queryBuilder, new ManagedObjectReference {type = "VirtualMachine", Value = morValue});
                    break;
                case VimVersion.Vim40:
	                QueryShop.Construct(queryBuilder, new Zalvitec.Vmware.Vim40.ManagedObjectReference {type = "VirtualMachine", Value = morValue});
                    break;
                default:
                    QueryShop.Construct(queryBuilder, new Zalvitec.Vmware.Vim20.ManagedObjectReference { type = "VirtualMachine", Value = morValue });
                    break;
            }

            var result = queryBuilder.ExecuteQuery();

            // A null result or a null first element means the machine was not found, reported with
            // the given name and the connection's host.
            if (result == null || result[0] == null)
                throw new VirtualMachineNotFoundException(name, ConnectionDTO.Host);

            // Direct cast: a first element that is not a VirtualMachineNodeDTO throws
            // InvalidCastException here, whereas the other lookups use 'as' and return null in
            // that case.
            var vm = (VirtualMachineNodeDTO)result[0];
            return vm.PowerState;
        }

        /// <summary>
        /// Resolves the UUID to a managed object reference over a short-lived VimConnector, then
        /// runs the same node query as GetVirtualMachineToReplicate on that reference's Value; the
        /// UUID labels the not-found exception.
        /// </summary>
        public VirtualMachineNodeDTO GetVirtualMachineToReplicateByUuid(string vmUuid)
        {
            var version = GetApiVersion();
            var queryBuilder = new VirtualMachineNodeToReplicateQueryBuilder(ConnectionDTO, version);

            Zalvitec.Vmware.Vim20.ManagedObjectReference byUuid;
            using(var conn = new VimConnector(ConnectionDTO))
            {
                byUuid = VimServiceFacade.FindByUuid(conn, vmUuid);
            }

            switch (version)
            {
                case VimVersion.Vim50:
                    // Only the Value of the Vim20 reference from FindByUuid is reused; it is
                    // rewrapped in the reference type of the detected version.
                    QueryShop.Construct(queryBuilder, new ManagedObjectReference{type = "VirtualMachine", Value = byUuid.Value});
                    break;
                case VimVersion.Vim40:
                    QueryShop.Construct(queryBuilder, new Zalvitec.Vmware.Vim40.ManagedObjectReference { type = "VirtualMachine", Value = byUuid.Value });
                    break;
                default:
                    QueryShop.Construct(queryBuilder, new Zalvitec.Vmware.Vim20.ManagedObjectReference { type = "VirtualMachine", Value = byUuid.Value });
                    break;
            }

            var result = queryBuilder.ExecuteQuery();
            if (result == null || result[0] == null)
                throw new VirtualMachineNotFoundException(vmUuid, ConnectionDTO.Host);

            return result[0] as VirtualMachineNodeDTO;
        }

        public VirtualMachineNodeDTO GetVirtualMachineToReplicate(string morValue, string name)
        {
            var version = GetApiVersion();
            var queryBuilder = new VirtualMachineNodeToReplicateQueryBuilder(ConnectionDTO, version);

            switch (version)
            {
                case VimVersion.Vim50:
                    QueryShop.Construct(queryBuilder, new ManagedObjectReference {type = "VirtualMachine", Value = morValue});
                    break;
                case VimVersion.Vim40:
                    QueryShop.Construct(queryBuilder, new Zalvitec.Vmware.Vim40.ManagedObjectReference { type = "VirtualMachine", Value = morValue });
                    break;
                default:
                    QueryShop.Construct(queryBuilder, new Zalvitec.Vmware.Vim20.ManagedObjectReference { type = "VirtualMachine", Value = morValue });
                    break;
            }

            var result = queryBuilder.ExecuteQuery();

            if (result == null || result[0] == null)
                throw new VirtualMachineNotFoundException(name, ConnectionDTO.Host);

            return result[0] as VirtualMachineNodeDTO;
        }

        /// <summary>
        /// Runs the same VirtualMachineNodeToReplicateQueryBuilder query as
        /// GetVirtualMachineToReplicate, so for the same morValue both return the same node.
        /// </summary>
        public VirtualMachineNodeDTO GetReplicaVirtualMachine(string morValue, string name)
        {
            var version = GetApiVersion();
            var queryBuilder = new VirtualMachineNodeToReplicateQueryBuilder(ConnectionDTO, version);

            switch (version)
            {
                case VimVersion.Vim50:
                    QueryShop.Construct(queryBuilder, new ManagedObjectReference{type= "VirtualMachine", Value = morValue });
                    break;
                case VimVersion.Vim40:
                    QueryShop.Construct(queryBuilder, new Zalvitec.Vmware.Vim40.ManagedObjectReference { type = "VirtualMachine", Value = morValue });
                    break;
                default:
                    QueryShop.Construct(queryBuilder, new Zalvitec.Vmware.Vim20.ManagedObjectReference { type = "VirtualMachine", Value = morValue });
                    break;
            }

            var result = queryBuilder.ExecuteQuery();

            if (result == null || result[0] == null)
                throw new VirtualMachineNotFoundException(name, ConnectionDTO.Host);

            return result[0] as VirtualMachineNodeDTO;
        }

        /// <summary>
        /// Finds a host by its HostSystem managed object id with HostToReplicateFromQueryBuilder;
        /// the version comes from the server directly rather than through GetApiVersion.
        /// </summary>
        public HostSystemNodeDTO GetSourceHost(string morValue)
        {
            VimVersion version;
            using (var vim = new VimConnector(ConnectionDTO))
            {
                // Maps the major number of about.version to a query version: "5.1.0" gives Major 5
                // and Vim50, "4.1" gives Vim40, "3.5" falls to Vim20. The connector is disposed
                // once the version is read.
                version = new Version(vim.Content.about.version).Major >= 5 ?
                    VimVersion.Vim50 :
                    new Version(vim.Content.about.version).Major >= 4 ? VimVersion.Vim40 : VimVersion.Vim20;
            }

            var queryBuilder = new HostToReplicateFromQueryBuilder(ConnectionDTO, version);
            switch (version)
            {
                case VimVersion.Vim50:
                    QueryShop.Construct(queryBuilder, new ManagedObjectReference { type = "HostSystem", Value = morValue });
                    break;
                case VimVersion.Vim40:
                    QueryShop.Construct(queryBuilder, new Zalvitec.Vmware.Vim40.ManagedObjectReference{type = "HostSystem", Value = morValue});
                    break;
                default:
                    QueryShop.Construct(queryBuilder, new Zalvitec.Vmware.Vim20.ManagedObjectReference { type = "HostSystem", Value = morValue });
                    break;
            }

            var result = queryBuilder.ExecuteQuery();

            // The exception carries morValue itself, since no display name is passed in.
            if (result == null || result[0] == null)
                throw new Zalvitec.ixleVan.Exceptions.Domain.HostNotFoundException(morValue);

            return result[0] as HostSystemNodeDTO;
        }

        /// <summary>
        /// Returns the whole result array of hosts found under the inventory root, not just its
        /// first element.
        /// </summary>
        public HostSystemNodeDTO[] GetHostsToReplicateTo()
        {
            var version = GetApiVersion();
            var queryBuilder = new HostToReplicateToQueryBuilder(ConnectionDTO, version);

            // A direct host connection starts from the folder "ha-folder-root"; a vCenter
            // connection below starts from "group-d1".
            if (ConnectionDTO is HostConnectionDTO)
            {
                switch (version)
                {
                    case VimVersion.Vim50:
                        QueryShop.Construct(queryBuilder, new ManagedObjectReference {type = "Folder", Value = "ha-folder-root"});
                        break;
                    case VimVersion.Vim40:
                        QueryShop.Construct(queryBuilder, new Zalvitec.Vmware.Vim40.ManagedObjectReference { type = "Folder", Value = "ha-folder-root" });
                        break;
                    default:
                        QueryShop.Construct(queryBuilder, new Zalvitec.Vmware.Vim20.ManagedObjectReference { type = "Folder", Value = "ha-folder-root" });
                        break;
                }
            }

            if (ConnectionDTO is VcConnectionDTO)
            {
                switch (version)
                {
                    case VimVersion.Vim50:
                        QueryShop.Construct(queryBuilder, new ManagedObjectReference { type = "Folder", Value = "group-d1" });
                        break;
                    case VimVersion.Vim40:
                        QueryShop.Construct(queryBuilder, new Zalvitec.Vmware.Vim40.ManagedObjectReference { type = "Folder", Value = "group-d1" });
                        break;
                    default:
                        QueryShop.Construct(queryBuilder, new Zalvitec.Vmware.Vim20.ManagedObjectReference { type = "Folder", Value = "group-d1" });
                        break;
                }
            }

            var result = queryBuilder.ExecuteQuery();

            // Only a null result counts as not found here, reported under the label "ALL HOSTS"
            // since no single host was asked for.
            if (result == null)
                throw new Zalvitec.ixleVan.Exceptions.Domain.HostNotFoundException("ALL HOSTS");

            // 'as' yields null rather than throwing if the result is an array of another element
            // type.
            return result as HostSystemNodeDTO[];
        }

    }
}
