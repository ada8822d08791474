/*
 * Builds the AutoMapper configuration that turns virtualization-layer DTOs (hosts, virtual
 * machines, disks, snapshots, datastores, networks) into core domain objects. It also converts
 * connection objects in both directions between their domain and DTO forms. The parameterless
 * CreateMaps must run before any Mapper.Map call, because it registers these maps and two other
 * map sets in the single static configuration. Several maps hand work to private resolvers,
 * converters and an AfterMap hook that themselves call the static Mapper, so nested collections
 * and snapshot trees are mapped only once that static configuration exists. MapConnection is the
 * one helper that picks a connection map by the object's runtime type.
 */
using System.Collections.Generic;
using AutoMapper;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Replication;
using Zalvitec.ixleVan.Facade.VirtualMachine;

namespace Zalvitec.Core.Domain.Vmware
{
	/// <summary>
	/// Holds no instance state. The only shared state is the one-time initialization flag and its
	/// lock, together with AutoMapper's static Mapper, which every nested mapping call below goes
	/// through.
	/// </summary>
	public static class DtoMapper
	{
        /// <summary>
        /// Serializes concurrent CreateMaps calls, so only one thread at a time can test and set
        /// _mapsCreated.
        /// </summary>
        private static readonly object _mapsLock = new object();
        /// <summary>
        /// Set only after the configuration has been initialized and has passed validation. While
        /// it is false, CreateMaps will run Mapper.Initialize again.
        /// </summary>
        private static bool _mapsCreated;

        /// <summary>
        /// Initializes AutoMapper's static configuration once with these maps (AutoMapper 8 takes one Mapper.Initialize).
        /// </summary>
        public static void CreateMaps()
        {
            // The check and the initialization happen under the same lock. Without it, two threads
            // could both see false and both call Mapper.Initialize.
            lock (_mapsLock)
            {
                // Repeated calls return here without touching the existing configuration.
                if (_mapsCreated)
                {
                    return;
                }
                // This file's maps and the replication maps from two other classes are all added
                // to the same cfg, so the resolvers here and those maps share one static
                // configuration.
                Mapper.Initialize(cfg => { CreateMaps(cfg); Zalvitec.ixleVan.Domain.Replication.ReplicationMapper.CreateMaps(cfg); Zalvitec.Core.Replication.Replicate.CreateMaps(cfg); });
                // Validation throws if any destination member in any registered map is neither
                // mapped nor ignored, which is why the maps below list explicit Ignore calls. When
                // it throws, _mapsCreated stays false.
                Mapper.AssertConfigurationIsValid();
                // Set last, so that a throwing Initialize or validation leaves the flag false.
                _mapsCreated = true;
            }
        }

        /// <summary>
        /// Adds these maps to a configuration, so that they join the others in one Mapper.Initialize.
        /// </summary>
        public static void CreateMaps(IMapperConfigurationExpression cfg)
        {
            // Copies each disk mount field by name. IsTarget is ignored, so it keeps whatever
            // value a new DiskMount starts with.
            cfg.CreateMap<ixleVan.VirtualizationService.Vmware.Configurator.DiskMount, DiskMount>()
                .ForMember(tgt => tgt.BusNumber, opt => opt.MapFrom(src => src.BusNumber))
                .ForMember(tgt => tgt.UnitNumber, opt => opt.MapFrom(src => src.UnitNumber))
                .ForMember(tgt => tgt.DeviceKey, opt => opt.MapFrom(src => src.DeviceKey))
                .ForMember(tgt => tgt.MountedPath, opt => opt.MapFrom(src => src.MountedPath))
                .ForMember(tgt => tgt.ControllerKey, opt => opt.MapFrom(src => src.ControllerKey))
                .ForMember(tgt => tgt.IsMounted, opt => opt.MapFrom(src => src.IsMounted))
                .ForMember(tgt => tgt.IsAttached, opt => opt.MapFrom(src => src.IsAttached))
                .ForMember(tgt => tgt.OriginalDeviceKey, opt => opt.MapFrom(src => src.OriginalDeviceKey))
                .ForMember(tgt => tgt.IsTarget, opt => opt.Ignore());
            // An ISshConnection becomes a HelperHostSshConnection with a defaulted user and
            // password, through the converter further down.
            cfg.CreateMap<ISshConnection, IHostSshCredentials>().ConvertUsing<ISshConnectionToIHostSshCredentialsConverter>();
            // AdapterFactory is ignored and keeps its initial value. DiskLayoutFiles is mapped
            // explicitly from the same-named source member.
            cfg.CreateMap<ixleVan.Facade.VirtualMachine.VirtualMachineDisk, VirtualMachineDisk>()
                .ForMember(tgt => tgt.AdapterFactory, opt => opt.Ignore())
                .ForMember(tgt => tgt.DiskLayoutFiles, opt => opt.MapFrom(src => src.DiskLayoutFiles));

            // This conversion returns a full HostConnectionDTO, so the result carries both SSH and
            // web-service credentials, not only SSH ones.
            cfg.CreateMap<HostConnection, IHostSshCredentials>().ConvertUsing<IHostSshCredentialsConverter>();
            // VcConnection maps in both directions go through hand-written converters that copy
            // host, user, password and port.
            cfg.CreateMap<VcConnectionDTO, VcConnection>().ConvertUsing<VcConnectionConverter>();
            cfg.CreateMap<VcConnection, VcConnectionDTO>().ConvertUsing<VcConnectionDtoConverter>(); 
            
            // Host connections likewise round-trip through converters, and the SSH root password
            // is carried both ways.
            cfg.CreateMap<HostConnectionDTO, HostConnection>().ConvertUsing<HostConnectionConverter>();
            cfg.CreateMap<HostConnection, HostConnectionDTO>().ConvertUsing<HostConnectionDtoConverter>();
            
            // OriginalDiskSize is ignored, so a mapped DiskMapping keeps its initial value for it.
            // All other members are matched by name.
            cfg.CreateMap<ReplicationDiskMapping, DiskMapping>()
                .ForMember(tgt => tgt.OriginalDiskSize, opt => opt.Ignore());
            
            // Relies entirely on AutoMapper's name matching, so validation at startup fails if
            // NetworkMapping has a member with no same-named source member.
            cfg.CreateMap<ReplicationNetworkMapping, NetworkMapping>();
            
            // Renames the DTO's VirtualizationObjectRefID naming to the domain's MoRefId naming,
            // both for the datastore's own id and for the lists of related VM and host ids.
            // Description is ignored.
            cfg.CreateMap<DatastoreDTO, Datastore>()
                .ForMember(tgt => tgt.Description, opt => opt.Ignore())
                .ForMember(tgt => tgt.VirtualMachineMoRefIds, opt => opt.MapFrom(src => src.VirtualMachineVirtualizationObjectRefIDs))
                .ForMember(tgt => tgt.HostSystemMoRefIds, opt => opt.MapFrom(src => src.HostSystemVirtualizationObjectRefIDs))
                .ForMember(tgt => tgt.MoRefId, opt => opt.MapFrom(src => src.VirtualizationObjectRefID));
            
            // DVS fields come only from the DistributedVirtualPortgroupNetworkDTO subtype. For a
            // plain NetworkDTO, the three DvsSwitch strings become string.Empty and both flags
            // become false. For the subtype, IsDvs is true even when the subtype's own
            // IsDvsPortGroup is false, and IsDvsPortGroup copies that flag. VirtualMachineMoRefIds
            // is ignored, unlike in the datastore map.
            cfg.CreateMap<NetworkDTO, Network>()
                .ForMember(tgt => tgt.DvsSwitchName, opt => opt.MapFrom(src => src is DistributedVirtualPortgroupNetworkDTO ? ((DistributedVirtualPortgroupNetworkDTO) src).DvsSwitchName : string.Empty))
                .ForMember(tgt => tgt.DvsSwitchKey, opt => opt.MapFrom(src => src is DistributedVirtualPortgroupNetworkDTO ? ((DistributedVirtualPortgroupNetworkDTO) src).Key : string.Empty))
                .ForMember(tgt => tgt.DvsSwitchUuid, opt => opt.MapFrom(src => src is DistributedVirtualPortgroupNetworkDTO ? ((DistributedVirtualPortgroupNetworkDTO) src).DvsUuid : string.Empty))
                .ForMember(tgt => tgt.IsDvsPortGroup, opt => opt.MapFrom(src => src is DistributedVirtualPortgroupNetworkDTO && ((DistributedVirtualPortgroupNetworkDTO) src).IsDvsPortGroup))
                .ForMember(tgt => tgt.IsDvs, opt => opt.MapFrom(src => src is DistributedVirtualPortgroupNetworkDTO))
                .ForMember(tgt => tgt.MoRefId, opt => opt.MapFrom(src => src.VirtualizationObjectRefID))
                .ForMember(tgt => tgt.HostSystemMoRefIds, opt => opt.MapFrom(src => src.HostSystemVirtualizationObjectRefIDs))
                .ForMember(tgt => tgt.VirtualMachineMoRefIds, opt => opt.Ignore())
                .ForMember(tgt => tgt.Name, opt => opt.MapFrom(src => src.Name));

	        // Snapshot maps build a tree. OwningVm and Parent are ignored, so snapshots produced
	        // here do not point back to their parent or owning VM.
	        cfg.CreateMap<SnapshotDTO, Snapshot>()
	            .ForMember(tgt => tgt.CreateTime, opt => opt.MapFrom(src => src.CreateTime))
                .ForMember(tgt => tgt.Description, opt => opt.MapFrom(src => src.Description))
                .ForMember(tgt => tgt.MoRefId, opt => opt.MapFrom(src => src.VirtualizationObjectRefID))
                .ForMember(tgt => tgt.Name, opt => opt.MapFrom(src => src.Name))
                .ForMember(tgt => tgt.OwningVm, opt => opt.Ignore())
                .ForMember(tgt => tgt.Parent, opt => opt.Ignore())
                .ForMember(tgt => tgt.Quiesced, opt => opt.MapFrom(src => src.Quiesced))
	            .ForMember(tgt => tgt.State, opt => opt.MapFrom(src => src.State))
                .AfterMap((source, tgt) =>
                              {
                                  // A null source, or a leaf snapshot with no Children list, ends
                                  // the recursion.
                                  if (source == null || source.Children == null)
                                  {
                                      return;
                                  }

                                  // Each child is mapped through the static Mapper, which runs
                                  // this same AfterMap for that child, so the whole tree is walked
                                  // depth first. For a root with two children that each have one
                                  // child, five runs of this hook add four Snapshot objects below
                                  // the root.
                                  foreach (var child in source.Children)
                                  {
                                      // tgt.Children must already be a non-null collection when
                                      // this runs. Children are appended, so anything already in
                                      // the collection stays.
                                      tgt.Children.Add(Mapper.Map<SnapshotDTO, Snapshot>(child));
                                  }
                              });
	        // Connection, parent host, task and Path members are ignored, so a mapped
	        // VirtualMachine is not attached to a connection or host. The rest are copied, with
	        // the DTO's upper-case or RefID names renamed. RootSnapshot goes through the snapshot
	        // map above and so brings the whole snapshot tree. Disks, Adapters and Datastores use
	        // the disk, adapter and datastore maps in this configuration.
	        cfg.CreateMap<VirtualMachineNodeDTO, VirtualMachine>()
                .ForMember(tgt => tgt.ProgressableTask, opt => opt.Ignore())
                .ForMember(tgt => tgt.HostConnection, opt => opt.Ignore())
                .ForMember(tgt => tgt.VcConnection, opt => opt.Ignore())
                .ForMember(tgt => tgt.ParentHost, opt => opt.Ignore())
                .ForMember(tgt => tgt.RootSnapshot, opt => opt.MapFrom(src => src.RootSnapshot))
                .ForMember(tgt => tgt.Path, opt => opt.Ignore())
                .ForMember(tgt => tgt.MoRefId, opt => opt.MapFrom(src => src.VirtualizationObjectRefID))
                .ForMember(tgt => tgt.ParentMoRefId, opt => opt.MapFrom(src => src.ParentVirtualizationObjectRefID))
                .ForMember(tgt => tgt.Name, opt => opt.MapFrom(src => src.Name))
                .ForMember(tgt => tgt.Uuid, opt => opt.MapFrom(src => src.UUID))
	            .ForMember(tgt => tgt.Version, opt => opt.MapFrom(src => src.Version))
                .ForMember(tgt => tgt.ChangeId, opt => opt.MapFrom(src => src.ChangeId))
	            .ForMember(tgt => tgt.IsTemplate, opt => opt.MapFrom(src => src.IsTemplate))
	            .ForMember(tgt => tgt.Annotation, opt => opt.MapFrom(src => src.Annotation))
	            .ForMember(tgt => tgt.IsVssEnabled, opt => opt.MapFrom(src => src.IsVssEnabled))
	            .ForMember(tgt => tgt.LogDirectory, opt => opt.MapFrom(src => src.LogDirectory))
	            .ForMember(tgt => tgt.SnapshotDirectory, opt => opt.MapFrom(src => src.SnapshotDirectory))
	            .ForMember(tgt => tgt.SuspendDirectory, opt => opt.MapFrom(src => src.SuspendDirectory))
	            .ForMember(tgt => tgt.VmPathName, opt => opt.MapFrom(src => src.VMPathName))
                .ForMember(tgt => tgt.DiskUuidEnabled, opt => opt.MapFrom(src => src.DiskUuidEnabled))
	            .ForMember(tgt => tgt.GuestFullName, opt => opt.MapFrom(src => src.GuestFullName))
	            .ForMember(tgt => tgt.GuestId, opt => opt.MapFrom(src => src.GuestID))
	            .ForMember(tgt => tgt.GuestIpAddress, opt => opt.MapFrom(src => src.GuestIpAddress))
                .ForMember(tgt => tgt.CbtState, opt => opt.MapFrom(src => src.CBTState))
                .ForMember(tgt => tgt.PowerState, opt => opt.MapFrom(src => src.PowerState))
                .ForMember(tgt => tgt.ConnectionState, opt => opt.MapFrom(src => src.ConnectionState))
                .ForMember(tgt => tgt.VmConfiguration, opt => opt.MapFrom(src => src.VMConfiguration))
                .ForMember(tgt => tgt.Disks, opt => opt.MapFrom(src => src.Disks))
                .ForMember(tgt => tgt.Adapters, opt => opt.MapFrom(src => src.Adapters))
                .ForMember(tgt => tgt.Datastores, opt => opt.MapFrom(src => src.Datastores))
                .ForMember(tgt => tgt.IsCbtSupported, opt => opt.MapFrom(src => src.IsCBTSupported));
            // The adapter's DeviceKey comes from the lower-case key member of the facade adapter.
            cfg.CreateMap<ixleVan.Facade.VirtualMachine.VirtualMachineAdapter, VirtualMachineAdapter>()
                .ForMember(tgt => tgt.DeviceKey, opt => opt.MapFrom(src => src.key))
                .ForMember(tgt => tgt.Name, opt => opt.MapFrom(src => src.Name));

            // Unlike in the VM map, collections here are filled by the private resolvers, which
            // call the static Mapper for each element. The VM folder and resource pool ids are
            // read from nested objects and become null when those objects are missing. Version is
            // stored as VersionAsString.
            cfg.CreateMap<HostSystemNodeDTO, HostSystem>()
                .ForMember(tgt => tgt.ProgressableTask, opt => opt.Ignore())
                .ForMember(tgt => tgt.HostConnection, opt => opt.Ignore())
                .ForMember(tgt => tgt.VcConnection, opt => opt.Ignore())
                .ForMember(tgt => tgt.VersionAsString, opt => opt.MapFrom(src => src.Version))
                .ForMember(tgt => tgt.Name, opt => opt.MapFrom(src => src.Name))
                .ForMember(tgt => tgt.MoRefId, opt => opt.MapFrom(src => src.VirtualizationObjectRefID))
                .ForMember(tgt => tgt.VmFolderMoRefId, opt => opt.MapFrom<VmFolderResolver>())
                .ForMember(tgt => tgt.ResourcePoolMoRefId, opt => opt.MapFrom<ResourcePoolResolver>())
                .ForMember(tgt => tgt.InMaintenanceMode, opt => opt.MapFrom(src => src.InMaintenanceMode))
                .ForMember(tgt => tgt.ManagementServerIp, opt => opt.MapFrom(src => src.ManagementServerIp))
                .ForMember(tgt => tgt.VirtualMachines, opt => opt.MapFrom<VirtualMachineResolver>())
                .ForMember(tgt => tgt.Datastores, opt => opt.MapFrom<DatastoreResolver>())
                .ForMember(tgt => tgt.Networks, opt => opt.MapFrom<NetworkResolver>())
                .ForMember(tgt => tgt.ProductLineId, opt => opt.MapFrom(src => src.ProductLineId));
        }

        /// <summary>
        /// Chooses the map by runtime type. A VcConnection becomes a VcConnectionDTO. Anything else
        /// is cast with as to HostConnection, which gives null for a type that is neither.
        /// </summary>
        public static WebServiceConnectionDTO MapConnection(ApiConnection connection)
        {
            if (connection is VcConnection)
            {
                return Mapper.Map<VcConnection, VcConnectionDTO>(connection as VcConnection);
            }
            else
            {
                return Mapper.Map<HostConnection, HostConnectionDTO>(connection as HostConnection);
            }
        }

        #region Resolvers

        /// <summary>
        /// Reads the resource pool's object reference id, or returns null when the host node has no
        /// resource pool.
        /// </summary>
        private class ResourcePoolResolver : IValueResolver<HostSystemNodeDTO, HostSystem, string>
        {
            public string Resolve(HostSystemNodeDTO source, HostSystem destination, string destMember, ResolutionContext context)
            {
                return source.ResourcePool == null
                           ? null
                           : source.ResourcePool.VirtualizationObjectRefID;
            }
        }

        /// <summary>
        /// Same null handling as ResourcePoolResolver, applied to the VM folder.
        /// </summary>
        private class VmFolderResolver : IValueResolver<HostSystemNodeDTO, HostSystem, string>
        {
            public string Resolve(HostSystemNodeDTO source, HostSystem destination, string destMember, ResolutionContext context)
            {
                return source.VMFolder == null
                           ? null
                           : source.VMFolder.VirtualizationObjectRefID;
            }
        }

        /// <summary>
        /// Always returns a new list, which is empty when source.VirtualMachines is null. The
        /// destMember list passed in is not reused.
        /// </summary>
        private class VirtualMachineResolver : IValueResolver<HostSystemNodeDTO, HostSystem, List<VirtualMachine>>
        {
            public List<VirtualMachine> Resolve(HostSystemNodeDTO source, HostSystem destination, List<VirtualMachine> destMember, ResolutionContext context)
            {
                List<VirtualMachine> vms = new List<VirtualMachine>();
                if (source.VirtualMachines != null)
                {
                    foreach (VirtualMachineNodeDTO vm in source.VirtualMachines)
                    {
                        // Each VM goes through the static Mapper with the VirtualMachineNodeDTO
                        // map, so its snapshot tree, disks and adapters are mapped too.
                        vms.Add(Mapper.Map<VirtualMachineNodeDTO, VirtualMachine>(vm));
                    }
                }
                return vms;
            }
        }

        /// <summary>
        /// Builds a new list from source.Datastores. Unlike VirtualMachineResolver, it has no null
        /// check, so a null Datastores collection makes the foreach throw.
        /// </summary>
        private class DatastoreResolver : IValueResolver<HostSystemNodeDTO, HostSystem, List<Datastore>>
        {
            public List<Datastore> Resolve(HostSystemNodeDTO source, HostSystem destination, List<Datastore> destMember, ResolutionContext context)
            {
                List<Datastore> datastores = new List<Datastore>();
                foreach (DatastoreDTO ds in source.Datastores)
                {
                    datastores.Add(Mapper.Map<DatastoreDTO, Datastore>(ds));
                }
                return datastores;
            }
        }

        /// <summary>
        /// Same shape as DatastoreResolver, for networks, and it also has no null check. Each
        /// element goes through the NetworkDTO map, so DVS port groups keep their switch details.
        /// </summary>
        private class NetworkResolver : IValueResolver<HostSystemNodeDTO, HostSystem, List<Network>>
        {
            public List<Network> Resolve(HostSystemNodeDTO source, HostSystem destination, List<Network> destMember, ResolutionContext context)
            {
                List<Network> networks = new List<Network>();
                foreach (NetworkDTO net in source.Networks)
                {
                    networks.Add(Mapper.Map<NetworkDTO, Network>(net));
                }
                return networks;
            }
        }

        #endregion

        #region Converters

        /// <summary>
        /// Builds the DTO through its constructors rather than by member mapping, so only host, API
        /// user, password and port reach it. The literal 0 is passed as the third
        /// WebServiceCredentialsDTO argument.
        /// </summary>
        private class VcConnectionDtoConverter : ITypeConverter<VcConnection, VcConnectionDTO>
        {
            public VcConnectionDTO Convert(VcConnection source, VcConnectionDTO destination, ResolutionContext context)
            {
                VcConnection connection = source;

                // A null source gives a null DTO instead of an exception.
                if (connection == null)
                {
                    return null;
                }
                
                return new VcConnectionDTO(connection.Host, new WebServiceCredentialsDTO(connection.ApiUser,connection.ApiPassword,0,connection.ApiPort));
            }
        }

        /// <summary>
        /// Reverse of VcConnectionDtoConverter. It reads the nested WebServiceCredentials, which
        /// must be non-null for a non-null DTO, or the property access throws.
        /// </summary>
        private class VcConnectionConverter : ITypeConverter<VcConnectionDTO, VcConnection>
        {
            public VcConnection Convert(VcConnectionDTO source, VcConnection destination, ResolutionContext context)
            {
                VcConnectionDTO connection = source;

                if (connection == null)
                {
                    return null;
                }

                return new VcConnection
                           {
                               Host = connection.Host,
                               ApiUser = connection.WebServiceCredentials.User,
                               ApiPassword = connection.WebServiceCredentials.Password,
                               ApiPort = connection.WebServiceCredentials.Port
                           };
            }
        }

        /// <summary>
        /// Packs the flat SSH and API fields of a HostConnection into the two nested credential
        /// DTOs, passing 0 in the same position as the VC converter does.
        /// </summary>
        private class HostConnectionDtoConverter : ITypeConverter<HostConnection, HostConnectionDTO>
        {
            public HostConnectionDTO Convert(HostConnection source, HostConnectionDTO destination, ResolutionContext context)
            {
                HostConnection connection = source;

                if (connection == null)
                {
                    return null;
                }
                return new HostConnectionDTO(connection.Host, 
                                              new SshCredentialsDTO(connection.SshUser, connection.SshPassword, connection.SshRootPassword ,0,connection.SshPort), 
                                              new WebServiceCredentialsDTO(connection.ApiUser, connection.ApiPassword, 0, connection.ApiPort));
            }
        }

        /// <summary>
        /// Flattens both nested credential objects back onto HostConnection. Both SshCredentials
        /// and WebServiceCredentials must be non-null for a non-null DTO.
        /// </summary>
        private class HostConnectionConverter : ITypeConverter<HostConnectionDTO, HostConnection>
        {
            public HostConnection Convert(HostConnectionDTO source, HostConnection destination, ResolutionContext context)
            {
                HostConnectionDTO connection = source;

                if (connection == null)
                {
                    return null;
                }

                return new HostConnection
                           {
                               Host = connection.Host,
                               SshUser = connection.SshCredentials.User,
                               SshPassword = connection.SshCredentials.Password,
                               SshRootPassword = connection.SshCredentials.RootPassword,
                               SshPort = connection.SshCredentials.Port,
                               ApiUser = connection.WebServiceCredentials.User,
                               ApiPassword = connection.WebServiceCredentials.Password,
                               ApiPort = connection.WebServiceCredentials.Port
                           };
            }
        }

        /// <summary>
        /// Produces the same HostConnectionDTO as HostConnectionDtoConverter, but typed as
        /// IHostSshCredentials, so callers asking for SSH credentials also receive the API
        /// credentials.
        /// </summary>
        private class IHostSshCredentialsConverter : ITypeConverter<HostConnection, IHostSshCredentials>
        {
            public IHostSshCredentials Convert(HostConnection source, IHostSshCredentials destination, ResolutionContext context)
            {
                HostConnection connection = source;
                return connection == null ? 
                    null :
                    new HostConnectionDTO(connection.Host,
                                          new SshCredentialsDTO(connection.SshUser,
                                                                connection.SshPassword,
                                                                connection.SshRootPassword,
                                                                0,
                                                                connection.SshPort),
                                          new WebServiceCredentialsDTO(connection.ApiUser,
                                                                       connection.ApiPassword,
                                                                       0,
                                                                       connection.ApiPort));
            }
        }

        /// <summary>
        /// Turns a bare SSH connection into credentials with defaults: an empty user becomes root,
        /// and an empty password falls back to the root password. For example, with SshUser empty,
        /// SshPassword null and SshRootPassword set, the result has user root and a password equal
        /// to the root password.
        /// </summary>
        private class ISshConnectionToIHostSshCredentialsConverter : ITypeConverter<ISshConnection, IHostSshCredentials>
        {
            public IHostSshCredentials Convert(ISshConnection source, IHostSshCredentials destination, ResolutionContext context)
            {
                ISshConnection connection = source;
                if (connection == null)
                {
                    return null;
                }

                string sshUser = string.IsNullOrEmpty(connection.SshUser) ? "root" : connection.SshUser;
                SshCredentialsDTO sshCredentialsDTO = new SshCredentialsDTO(sshUser, connection.SshPassword, connection.SshRootPassword, 0, connection.SshPort);

                // Checked on the DTO after construction, so the fallback applies to whatever
                // password the constructor stored.
                if (string.IsNullOrEmpty(sshCredentialsDTO.Password))
                {
                    sshCredentialsDTO.Password = sshCredentialsDTO.RootPassword;
                }

                // Host comes from IpAddress, and no web-service credentials are attached to the
                // result.
                return new HelperHostSshConnection
                           {
                               Host = connection.IpAddress,
                               SshCredentials = sshCredentialsDTO
                           };
            }
        }

        /// <summary>
        /// Minimal IHostSshCredentials carrying only a host and SSH credentials. Marked
        /// serializable, so serializers that require the attribute accept it.
        /// </summary>
        [System.Serializable]
        private class HelperHostSshConnection : IHostSshCredentials
        {
            public string Host
            {
                get;
                set;
            }

            public SshCredentialsDTO SshCredentials { get; set; }
        }

        #endregion
	}
}
