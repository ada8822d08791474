/*
 * Converts a restore request for one save point between the API RestoreSavePoint descriptor and
 * the facade RestoreSavePointDTO. ToDTO rebuilds the target host connection with separate SSH and
 * web-service credentials, then passes the network, datastore, repository, host and save point
 * members to DescriptorMapper and VMAdapterMapper, one element per list or dictionary entry.
 * FromDTO walks the same path in reverse. When thin is set it hands off to GetThinRestoreSavepoint
 * instead, which fills only identifiers and names read straight from the DTO, without calling any
 * other mapper.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using RestoreSavePointDescriptor = ixleVan.API.Types.Job.RestoreSavePoint;
using SavePointDTO = Zalvitec.ixleVan.Facade.DTO.SavePointDTO;

namespace ixleVan.API.Services.Mapping.NonDTO
{
    /// <summary>
    /// A static helper outside the DescriptorDTOMapper hierarchy. RestoreJobTemplateDTOMapper calls
    /// it directly, once per save point in a template.
    /// </summary>
    public class RestoreSavePointDTOMapper
    {
        /// <summary>
        ///     Convert the RestoreSavePoint descriptor to RestoreSavePointDTO.
        /// </summary>
        public static RestoreSavePointDTO ToDTO(RestoreSavePointDescriptor descriptor)
        {
            var dto = new RestoreSavePointDTO();

            if (dto == null || descriptor == null)
                throw new ArgumentException("Can only convert from RestoreSavePoint to RestoreSavePointDTO.");

            // Without a target connection, dto.Connection stays unset. Everything after this block
            // runs either way.
            if (descriptor.TargetHostConnection != null)
            {
                var hc = descriptor.TargetHostConnection;
                var webServiceUser = hc.User;
                int webServicePort = hc.SdkPort;
                int sshPort = hc.SshPort;

                // Both credential objects get the same user and password, and both are tagged with
                // the WebService session type. The SSH side also receives the root password and
                // the SSH port, and the web-service side receives the SDK port.
                dto.Connection = new HostConnectionDTO(descriptor.TargetHostConnection.Host,
                                                       new SshCredentialsDTO(webServiceUser,
                                                                             descriptor.TargetHostConnectionPassword,
                                                                             descriptor.TargetHostConnectionRootPassword,
                                                                             (int) SessionTypes.WebService, sshPort),
                                                       new WebServiceCredentialsDTO(webServiceUser,
                                                                                    descriptor.
                                                                                        TargetHostConnectionPassword,
                                                                                    (int) SessionTypes.WebService,
                                                                                    webServicePort));

                // The connection Id string must be in a format new Guid accepts. Otherwise a
                // FormatException is thrown, or an ArgumentNullException when the Id is null.
                dto.Connection.ID = new Guid(descriptor.TargetHostConnection.Id);
            }

            dto.NetworkMapping = new List<RestoreAdapter>();

            // Each network mapping entry yields exactly one RestoreAdapter, in the same order. A
            // missing adapter or network side becomes null on the DTO side rather than the entry
            // being skipped. descriptor.NetworkMapping itself must not be null.
            foreach (var networkAdapter in descriptor.NetworkMapping)
            {
                VirtualMachineAdapter vmAdapter = null;
                NetworkDTO network = null;

                if (networkAdapter.VmAdapter != null)
                {
                    vmAdapter = VMAdapterMapper.FromVapiObject(networkAdapter.VmAdapter);
                }

                if (networkAdapter.Network != null)
                {
                    network = DescriptorMapper.ToDTO<NetworkDTO>(networkAdapter.Network);
                }

                dto.NetworkMapping.Add(new RestoreAdapter(vmAdapter) {AdapterNetwork = network});
            }

            dto.PrimaryDatastore = DescriptorMapper.ToDTO<DatastoreDTO>(descriptor.TargetDatastore);
            dto.Repository = DescriptorMapper.ToDTO<RepositoryDTO>(descriptor.Repository);
            // The mapped repository is dereferenced here, and the mapped save point is
            // dereferenced further down. A null result from DescriptorMapper for either one would
            // throw at that point.
            dto.Repository.MarkUnchanged();

            dto.RestoreDisks = new List<RestoreDisk>();
            // Every dictionary key becomes a RestoreDisk whose datastore is the mapped value for
            // that key. For example, a mapping with two keys produces two RestoreDisks, in the
            // dictionary's enumeration order.
            foreach (var d in descriptor.DiskMapping)
            {
                DatastoreDTO disk = DescriptorMapper.ToDTO<DatastoreDTO>(descriptor.DiskMapping[d.Key]);
                dto.RestoreDisks.Add(new RestoreDisk(d.Key) {DiskDatastore = disk});
            }

            dto.RestoreTargetHost = DescriptorMapper.ToDTO<HostSystemNodeDTO>(descriptor.TargetHost);
            if (dto != null)
            {
                dto.SavePoint = DescriptorMapper.ToDTO<VirtualSavePointDTO>(descriptor.SavePoint);
            }

            dto.SavePoint.MarkUnchanged();
            dto.MachineName = descriptor.TargetVirtualMachineName;
            // The machine UUID and VM path come from the save point descriptor, not from the
            // target settings. VmUuid must parse as a Guid.
            dto.MachineUUID = new Guid(descriptor.SavePoint.VmUuid);
            dto.VMPathName = descriptor.SavePoint.VMPath;
            return dto;
        }

        /// <summary>
        /// When thin is set, none of the full mapping below runs.
        /// </summary>
        public static RestoreSavePointDescriptor FromDTO(RestoreSavePointDTO DTO, bool thin)
        {
            var descriptor = new RestoreSavePointDescriptor();
            if (DTO == null || descriptor == null)
                throw new ArgumentException("Can only convert RestoreSavePointDTO from  to RestoreSavePoint.");

            if (thin)
            {
                return GetThinRestoreSavepoint(DTO);
            }

            if (DTO.Connection != null)
            {
                descriptor.TargetHostConnection = new ixleVan.API.Types.Common.Connection();
                descriptor.TargetHostConnection.Host = DTO.Connection.Host;
                // The SDK port is read from WebServiceCredentials for every connection type, so
                // those credentials must be present. The SSH port, user and root password are read
                // only when the connection is a HostConnectionDTO.
                descriptor.TargetHostConnection.SdkPort = DTO.Connection.WebServiceCredentials.Port;
                if (DTO.Connection is HostConnectionDTO)
                {
                    descriptor.TargetHostConnection.SshPort =
                        ((HostConnectionDTO) DTO.Connection).SshCredentials.Port;
                    descriptor.TargetHostConnection.User =
                        ((HostConnectionDTO) DTO.Connection).SshCredentials.User;
                    descriptor.TargetHostConnectionRootPassword =
                        ((HostConnectionDTO) DTO.Connection).SshCredentials.RootPassword;
                }

                // The password comes from the web-service credentials, which ToDTO fills with the
                // same password as the SSH side.
                descriptor.TargetHostConnectionPassword = DTO.Connection.WebServiceCredentials.Password;
                descriptor.TargetHostConnection.Id = DTO.Connection.ID.ToString();
            }

            descriptor.NetworkMapping = new List<ixleVan.API.Types.Job.NetworkAdapter>();

            // This mirrors the loop in ToDTO: one NetworkAdapter is created per RestoreAdapter,
            // null sides stay null, and thin is passed on to the network mapping.
            foreach (var nextRestoreDTO in DTO.NetworkMapping)
            {
                ixleVan.API.Types.Common.Network nextNetworkDTO = null;
                ixleVan.API.Types.Common.VMAdapter nextVMAdaptor = null;

                if (nextRestoreDTO.AdapterNetwork != null)
                    nextNetworkDTO = DescriptorMapper.FromDTO<ixleVan.API.Types.Common.Network>(nextRestoreDTO.AdapterNetwork,thin);

                if (nextRestoreDTO.VMAdapter != null)
                    nextVMAdaptor = VMAdapterMapper.ToVapiObject(nextRestoreDTO.VMAdapter);


                descriptor.NetworkMapping.Add(new ixleVan.API.Types.Job.NetworkAdapter
                {
                    Network = nextNetworkDTO,
                    VmAdapter = nextVMAdaptor
                });
            }

            descriptor.TargetDatastore = DescriptorMapper.FromDTO<ixleVan.API.Types.Common.Datastore>(DTO.PrimaryDatastore,thin);
            descriptor.Repository = DescriptorMapper.FromDTO<ixleVan.API.Types.Storage.Repository>(DTO.Repository,thin);

            descriptor.DiskMapping = new Dictionary<string, ixleVan.API.Types.Common.Datastore>();
            // DiskEntry becomes the dictionary key. Dictionary.Add throws ArgumentException if two
            // RestoreDisks share the same DiskEntry.
            foreach (var nextDiskDTO in DTO.RestoreDisks)
            {
                var disk = DescriptorMapper.FromDTO<ixleVan.API.Types.Common.Datastore>(nextDiskDTO.DiskDatastore, thin);
                descriptor.DiskMapping.Add(nextDiskDTO.DiskEntry, disk);
            }

            descriptor.TargetHost = DescriptorMapper.FromDTO<ixleVan.API.Types.Inventory.HostEntity>(DTO.RestoreTargetHost,thin);
            descriptor.SavePoint = DescriptorMapper.FromDTO<ixleVan.API.Types.Storage.SavePoint>(DTO.SavePoint,thin);
            // MachineUUID and VMPathName, which ToDTO sets, are not read back into the descriptor.
            descriptor.TargetVirtualMachineName = DTO.MachineName;
            return descriptor;
        }

        /// <summary>
        /// Builds a descriptor holding only identities and display names: the connection host, user
        /// and ID; the primary datastore ID and name; the target host ID, name and reference; the
        /// save point ID, inventory source and repository ID; and the machine name. Network
        /// mapping, disk mapping, the repository descriptor and the passwords stay unset.
        /// </summary>
        private static RestoreSavePointDescriptor GetThinRestoreSavepoint(RestoreSavePointDTO DTO)
        {
            var descriptor = new RestoreSavePointDescriptor();

            if (DTO.Connection != null)
            {
                descriptor.TargetHostConnection = new ixleVan.API.Types.Common.Connection();
                descriptor.TargetHostConnection.Host = DTO.Connection.Host;

                // The connection is cast directly to HostConnectionDTO, so a connection of any
                // other type throws InvalidCastException here.
                descriptor.TargetHostConnection.User =     ((HostConnectionDTO) DTO.Connection).SshCredentials.User;
                    descriptor.TargetHostConnection.Id = DTO.Connection.ID.ToString();
            }
            // PrimaryDatastore, RestoreTargetHost, SavePoint and Repository are all dereferenced
            // without null checks, so each of them must be present for a thin conversion.
            descriptor.TargetDatastore = new ixleVan.API.Types.Common.Datastore()
                               {
                                   Id = DTO.PrimaryDatastore.ID.ToString(),
                                   Name = DTO.PrimaryDatastore.Name
                               };

            descriptor.TargetHost = new ixleVan.API.Types.Inventory.HostEntity()
                               {
                                   EntityId = DTO.RestoreTargetHost.ID.ToString(),
                                   Name = DTO.RestoreTargetHost.Name,
                                   VirtualizationObjectRefID =  DTO.RestoreTargetHost.VirtualizationObjectRefID,
                                   
                               };

            descriptor.SavePoint = new ixleVan.API.Types.Storage.SavePoint()
                              {
                                  Id = DTO.SavePoint.ID.ToString(),
                                  InventorySourceID = DTO.SavePoint.InventorySourceConnectionID,
                                  InventorySourceName = DTO.SavePoint.InventorySourceName,
                                  RepositoryID = DTO.Repository.ID
                              };

            descriptor.TargetVirtualMachineName = DTO.MachineName;

            return descriptor;
        }
    }
}
