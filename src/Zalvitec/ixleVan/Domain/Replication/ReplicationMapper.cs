/*
 * Builds an AutoMapper map that turns a replication job task (ReplicationJobTaskBE) into the
 * ReplicationConfiguration passed to the replication core. Fields that match one to one are copied
 * directly, and the rest go to private value resolvers nested in this class. The resolvers gather
 * host, vCenter and virtual appliance credentials from the task's own nodes or from the shared
 * ConnectionCache by id, turn transport rows into an ordered enum list, and parse the CBT and CID
 * XML. Most resolvers return null when the data they need is missing. The XML and failover
 * resolvers log a warning and return null when an exception is thrown, so one bad field does not
 * stop the whole mapping.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using AutoMapper;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Core.Replication;
using Zalvitec.Core.Replication.Interfaces;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Domain.Connection;
using Zalvitec.ixleVan.Domain.Jobs;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Replication;

namespace Zalvitec.ixleVan.Domain.Replication
{
   /// <summary>
   /// Holds only static map setup and private resolvers, so it keeps no state of its own.
   /// ConnectionCache and Logger are reached through their static Get accessors.
   /// </summary>
   public static class ReplicationMapper
   {
      /// <summary>
      /// Only forwards to the VMware DtoMapper's CreateMaps. It does not register the
      /// ReplicationJobTaskBE to ReplicationConfiguration map, which the overload taking a
      /// configuration expression adds.
      /// </summary>
      public static void CreateMaps()
      {
         Zalvitec.Core.Domain.Vmware.DtoMapper.CreateMaps();
      }

      /// <summary>
      /// Adds the task-to-configuration map to the given configuration expression, so the map is
      /// known only to mappers built from that configuration. Each ForMember either names the
      /// source property to read or names a resolver type that AutoMapper builds and calls with the
      /// whole task.
      /// </summary>
      public static void CreateMaps(IMapperConfigurationExpression cfg)
      {
         cfg.CreateMap<ReplicationJobTaskBE, ReplicationConfiguration>()
            .ForMember(tgt => tgt.TaskId, opt =>
                                          {
                                             opt.MapFrom(src => src.ID);
                                          })
            .ForMember(tgt => tgt.TaskName, opt =>
                                            {
                                               opt.MapFrom(src => src.Name);
                                            })
            .ForMember(tgt => tgt.SourceVirtualMachineUuid, opt =>
                                                            {
                                                               opt.MapFrom(src => src.SourceVirtualMachineUuid);
                                                            })
            .ForMember(tgt => tgt.TargetVirtualMachineUuid, opt =>
                                                            {
                                                               opt.MapFrom(src => src.TargetVirtualMachineUuid);
                                                            })
            .ForMember(tgt => tgt.PrimaryTargetDatastoreUuid, opt =>
                                                              {
                                                                 opt.MapFrom(src => src.PrimaryTargetDatastoreUuid);
                                                              })
            .ForMember(tgt => tgt.IsPreseed, opt =>
                                             {
                                                opt.MapFrom(src => src.IsPreseed);
                                             })
            .ForMember(tgt => tgt.ReplicaDisplayName, opt =>
                                                      {
                                                         // The display name is read from ReplicaTemplateName,
                                                         // which has a different name from the target member,
                                                         // so it is set here explicitly.
                                                         opt.MapFrom(src => src.ReplicaTemplateName);
                                                      })
            .ForMember(tgt => tgt.SourceHostCredentials, opt =>
                                                         {
                                                            // The four host and vCenter credential members each
                                                            // get their own resolver. The source pair is read
                                                            // from the task's SourceVm, and the target pair is
                                                            // looked up by id in ConnectionCache.
                                                            opt.MapFrom<SourceHostConnectionResolver>();
                                                         })
            .ForMember(tgt => tgt.SourceVcCredentials, opt =>
                                                       {
                                                          opt.MapFrom<SourceVcConnectionResolver>();
                                                       })
            .ForMember(tgt => tgt.TargetHostCredentials, opt =>
                                                         {
                                                            opt.MapFrom<TargetHostConnectionResolver>();
                                                         })
            .ForMember(tgt => tgt.TargetVcCredentials, opt =>
                                                       {
                                                          opt.MapFrom<TargetVcConnectionResolver>();
                                                       })
            .ForMember(tgt => tgt.DiskMappings, opt =>
                                                {
                                                   opt.MapFrom<DiskResolver>();
                                                })
            .ForMember(tgt => tgt.NetworkMappings, opt =>
                                                   {
                                                      opt.MapFrom<NetworkResolver>();
                                                   })
           .ForMember(tgt => tgt.Flags, opt =>
           {
              opt.MapFrom(src => src.Flags);
           })
            .ForMember(tgt => tgt.TechnologyToUse, opt =>
                                             {
                                                opt.MapFrom(src => src.TechnologyType);
                                             })
            .ForMember(tgt => tgt.Cids, opt =>
                                        {
                                           opt.MapFrom<CidResolver>();
                                        })
            .ForMember(tgt => tgt.Cbt, opt =>
                                       {
                                          opt.MapFrom<CbtResolver>();
                                       })
            .ForMember(tgt => tgt.ReverseReplication, opt =>
                                                      {
                                                         // ReverseReplication takes the value of
                                                         // IsFailedOver, so a task that has been failed over
                                                         // maps to a configuration marked as reverse
                                                         // replication.
                                                         opt.MapFrom(src => src.IsFailedOver);
                                                      })
            .ForMember(tgt => tgt.Failover, opt =>
                                            {
                                               opt.MapFrom(src => src.Failover);
                                            })
            .ForMember(tgt => tgt.TestFailover, opt =>
                                                {
                                                   opt.MapFrom(src => src.TestFailover);
                                                })
            .ForMember(tgt => tgt.TestFailoverNetwork, opt =>
                                                       {
                                                          opt.MapFrom(src => src.TestFailoverNetwork);
                                                       })
            .ForMember(tgt => tgt.SourceVirtualApplianceUuid, opt =>
                                                              {
                                                                 opt.MapFrom<SourceVAUuidResolver>();
                                                              })
            .ForMember(tgt => tgt.SourceVirtualApplianceCredentials, opt =>
                                                                     {
                                                                        opt.MapFrom<SourceVAConnectionResolver>();
                                                                     })
            .ForMember(tgt => tgt.TargetVirtualApplianceUuid, opt =>
                                                              {
                                                                 // The resolver is referenced here under its own
                                                                 // spelling, TargerVAUuidResolver, and must match the
                                                                 // class declared below.
                                                                 opt.MapFrom<TargerVAUuidResolver>();
                                                              })
            .ForMember(tgt => tgt.TargetVirtualApplianceCredentials, opt =>
                                                                     {
                                                                        opt.MapFrom<TargetVAConnectionResolver>();
                                                                     })
            .ForMember(tgt => tgt.TransportFailOverPriority, opt =>
                                                             {
                                                                opt.MapFrom<TransportFailoverPriorityResolver>();
                                                             })
            .ForMember(tgt => tgt.SourceHostMoRefId, opt =>
                                                     {
                                                        opt.MapFrom<SourceParentHostMorefResolver>();
                                                     })
            .ForMember(tgt => tgt.TargetHostMoRefId, opt =>
                                                     {
                                                               // Copied straight from the task. The source side is
                                                               // instead resolved from the source VM's parent host
                                                               // node by SourceParentHostMorefResolver.
                                                               opt.MapFrom(src => src.TargetHostMoRefId);
                                                     })
              .ForMember(tgt => tgt.SourceVaHostMoRefId, opt =>
                                                          {
                                                             opt.MapFrom<SourceVaHostMorefResolver>();
                                                          })
            .ForMember(tgt => tgt.TargetVaHostMoRefId, opt =>
                                                       {
                                                          opt.MapFrom<TargetVaHostMorefResolver>();
                                                       })
            .ForMember(tgt => tgt.SourceVaHostCredentials, opt =>
            {
               opt.MapFrom<SourceVaHostConnectionResolver>();
            })
            .ForMember(tgt => tgt.TargetVaHostCredentials, opt =>
            {
               opt.MapFrom<TargetVaHostConnectionResolver>();
            })
            .ForMember(tgt => tgt.FailoverConfiguration, opt =>
                                                         {
                                                            opt.MapFrom<FailoverConfigurationResolver>();
                                                         })
            .ForMember(tgt => tgt.RequiredVzvaVersion, opt =>
                                                       {
                                                          opt.MapFrom(src => src.RequiredVzvaVersion);
                                                       });
      }

      /// <summary>
      /// Wraps the host connection of the source VA node in a ReplicationHostCredential. Returns
      /// null when either the node or its host connection is null.
      /// </summary>
      private class SourceVaHostConnectionResolver : ValueResolver<ReplicationJobTaskBE, IHostCredentials>
      {
         protected override IHostCredentials ResolveCore(ReplicationJobTaskBE source)
         {
            if (source.SourceVaNode == null ||
                 source.SourceVaNode.HostConnection == null)
            {
               return null;
            }
            return new ReplicationHostCredential(source.SourceVaNode.HostConnection);
         }
      }

      /// <summary>
      /// Same as the source VA host resolver, but reads TargetVaNode.
      /// </summary>
      private class TargetVaHostConnectionResolver : ValueResolver<ReplicationJobTaskBE, IHostCredentials>
      {
         protected override IHostCredentials ResolveCore(ReplicationJobTaskBE source)
         {
            if (source.TargetVaNode == null ||
                 source.TargetVaNode.HostConnection == null)
            {
               return null;
            }
            return new ReplicationHostCredential(source.TargetVaNode.HostConnection);
         }
      }

      /// <summary>
      /// Uses only the first entry of the source appliance's VAConnections, so if there are several
      /// connections the others are ignored. Returns null when the appliance is null, the list is
      /// null, or the list is empty.
      /// </summary>
      private class SourceVaHostMorefResolver : ValueResolver<ReplicationJobTaskBE, string>
      {
         protected override string ResolveCore(ReplicationJobTaskBE source)
         {
            if (source.SourceVirtualAppliance == null ||
                source.SourceVirtualAppliance.VAConnections == null ||
                source.SourceVirtualAppliance.VAConnections.Count < 1)
            {
               return null;
            }
            return source.SourceVirtualAppliance.VAConnections[0].HostMorefId;
         }
      }

      /// <summary>
      /// Same first-entry rule as SourceVaHostMorefResolver, applied to the target appliance.
      /// </summary>
      private class TargetVaHostMorefResolver : ValueResolver<ReplicationJobTaskBE, string>
      {
         protected override string ResolveCore(ReplicationJobTaskBE source)
         {
            if (source.TargetVirtualAppliance == null ||
                  source.TargetVirtualAppliance.VAConnections == null ||
                  source.TargetVirtualAppliance.VAConnections.Count < 1)
            {
               return null;
            }
            return source.TargetVirtualAppliance.VAConnections[0].HostMorefId;
         }
      }

      /// <summary>
      /// Returns the VirtualizationObjectRefID of the host node that is the source VM's parent.
      /// Returns null when the VM or that parent node is absent.
      /// </summary>
      private class SourceParentHostMorefResolver : ValueResolver<ReplicationJobTaskBE, string>
      {
         protected override string ResolveCore(ReplicationJobTaskBE source)
         {
            if (source.SourceVm == null ||
                source.SourceVm.ParentHostSystemNodeBE == null)
            {
               return null;
            }
            return source.SourceVm.ParentHostSystemNodeBE.VirtualizationObjectRefID;
         }
      }

      /// <summary>
      /// Returns the source appliance's VirtualApplianceUUID, or null when the task has no source
      /// appliance.
      /// </summary>
      private class SourceVAUuidResolver : ValueResolver<ReplicationJobTaskBE, string>
      {
         protected override string ResolveCore(ReplicationJobTaskBE source)
         {
            if (source.SourceVirtualAppliance == null)
            {
               return null;
            }
            return source.SourceVirtualAppliance.VirtualApplianceUUID;
         }
      }

      /// <summary>
      /// Same as SourceVAUuidResolver, but for the target appliance.
      /// </summary>
      private class TargerVAUuidResolver : ValueResolver<ReplicationJobTaskBE, string>
      {
         protected override string ResolveCore(ReplicationJobTaskBE source)
         {
            if (source.TargetVirtualAppliance == null)
            {
               return null;
            }
            return source.TargetVirtualAppliance.VirtualApplianceUUID;
         }
      }

      /// <summary>
      /// Produces the transport types in priority order. Returns null, not an empty list, when the
      /// task's list is null or has no entries.
      /// </summary>
      private class TransportFailoverPriorityResolver : ValueResolver<ReplicationJobTaskBE, List<TransportTypes>>
      {
         protected override List<TransportTypes> ResolveCore(ReplicationJobTaskBE source)
         {
            if (source.TransportFailoverList == null || source.TransportFailoverList.Count == 0)
            {
               return null;
            }

            // Sorts the task's own TransportFailoverList in place before reading it. The order
            // that the element type's default comparison gives becomes the order of the result, so
            // mapping also reorders the source task's list.
            source.TransportFailoverList.Sort();
            var transportTypes = new List<TransportTypes>();
            foreach (var transport in source.TransportFailoverList)
            {
               // Ids 0, 1 and 2 map to VirtualApplianceHotAdd, VirtualApplianceNetwork and
               // ServiceConsole. Any other id is skipped without notice, so for example ids {2, 5}
               // yield just [ServiceConsole], and only unknown ids yield an empty list.
               switch (transport.TransportTypeId)
               {
                  case 0:
                     transportTypes.Add(TransportTypes.VirtualApplianceHotAdd);
                     break;
                  case 1:
                     transportTypes.Add(TransportTypes.VirtualApplianceNetwork);
                     break;
                  case 2:
                     transportTypes.Add(TransportTypes.ServiceConsole);
                     break;
               }
            }
            return transportTypes;
         }
      }

      /// <summary>
      /// Builds SSH-style appliance credentials from the source appliance's fields. Returns null
      /// when the task has no source appliance.
      /// </summary>
      private class SourceVAConnectionResolver : ValueResolver<ReplicationJobTaskBE, IVirtualApplianceCredentials>
      {
         protected override IVirtualApplianceCredentials ResolveCore(ReplicationJobTaskBE source)
         {
            if(source.SourceVirtualAppliance == null)
            {
               return null;
            }

            // A null or empty ShellUser becomes "root", while any non-empty value such as "admin"
            // is kept as it is.
            string shellUser = string.IsNullOrEmpty(source.SourceVirtualAppliance.ShellUser) ? "root" : source.SourceVirtualAppliance.ShellUser;

            // ShellPort is always set to 22 and is not read from the appliance. The passwords and
            // IPAddressOverride are copied from the appliance without change.
            var virtualApplicanceCredentials = new ReplicationVaCredential
            {
                ShellUserName = shellUser,
                ShellPassword = source.SourceVirtualAppliance.ShellPassword,
                RootPassword = source.SourceVirtualAppliance.RootPassword,
                ShellPort = 22,
                IPAddressOverride = source.SourceVirtualAppliance.IPAddressOverride
            };

            return virtualApplicanceCredentials;
         }
      }

      /// <summary>
      /// Mirror of SourceVAConnectionResolver for TargetVirtualAppliance. It follows the same
      /// "root" default and the same fixed port 22.
      /// </summary>
      private class TargetVAConnectionResolver : ValueResolver<ReplicationJobTaskBE, IVirtualApplianceCredentials>
      {
         protected override IVirtualApplianceCredentials ResolveCore(ReplicationJobTaskBE target)
         {
            if (target.TargetVirtualAppliance == null)
            {
               return null;
            }

             string shellUser = string.IsNullOrEmpty(target.TargetVirtualAppliance.ShellUser) ? "root" : target.TargetVirtualAppliance.ShellUser;

            var virtualApplicanceCredentials = new ReplicationVaCredential
            {
                ShellUserName = shellUser,
                ShellPassword = target.TargetVirtualAppliance.ShellPassword,
                RootPassword = target.TargetVirtualAppliance.RootPassword,
                ShellPort = 22,
                IPAddressOverride = target.TargetVirtualAppliance.IPAddressOverride
            };

            return virtualApplicanceCredentials;
         }
      }

      /// <summary>
      /// Source host credentials come from the connection attached to SourceVm. The result is null
      /// when the VM or its HostConnection is missing.
      /// </summary>
      private class SourceHostConnectionResolver : ValueResolver<ReplicationJobTaskBE, IHostCredentials>
      {
         protected override IHostCredentials ResolveCore(ReplicationJobTaskBE source)
         {
            if (source.SourceVm == null ||
                 source.SourceVm.HostConnection == null)
            {
               return null;
            }
            var credential = new ReplicationHostCredential(source.SourceVm.HostConnection);
            return credential;
         }
      }

      /// <summary>
      /// Source vCenter credentials come from SourceVm.VcConnection. The result is null when the VM
      /// or that connection is missing.
      /// </summary>
      private class SourceVcConnectionResolver : ValueResolver<ReplicationJobTaskBE, IApiCredentials>
      {
         protected override IApiCredentials ResolveCore(ReplicationJobTaskBE source)
         {
            if (source.SourceVm == null ||
                 source.SourceVm.VcConnection == null)
            {
               return null;
            }
            var credential = new ReplicationApiCredential(source.SourceVm.VcConnection);
            return credential;
         }
      }

      /// <summary>
      /// Fetches the target host connection from the shared ConnectionCache by
      /// TargetHostConnectionId, and returns null when the cache has no entry for that id.
      /// </summary>
      private class TargetHostConnectionResolver : ValueResolver<ReplicationJobTaskBE, IHostCredentials>
      {
         protected override IHostCredentials ResolveCore(ReplicationJobTaskBE target)
         {
            WebServiceConnectionDTO connection = ConnectionCache.Get().GetConnectionById(target.TargetHostConnectionId);

            if (connection == null)
            {
               return null;
            }

            // The as cast gives null when the cached connection is not a HostConnectionDTO, and
            // that null is handed to the ReplicationHostCredential constructor as is.
            return new ReplicationHostCredential(connection as HostConnectionDTO);
         }
      }

      private class TargetVcConnectionResolver : ValueResolver<ReplicationJobTaskBE, IApiCredentials>
     {
        protected override IApiCredentials ResolveCore(ReplicationJobTaskBE source)
         {
           // A Guid.Empty id means no target vCenter is set, so null is returned without calling
           // the cache.
           if (source.TargetVcConnectionId == Guid.Empty)
           {
              return null;
           }
            var connection = ConnectionCache.Get().GetConnectionById(source.TargetVcConnectionId);
            if (connection == null)
            {
               return null;
            }
            // As with the target host, the as cast passes null to ReplicationApiCredential when
            // the cached entry is not a VcConnectionDTO.
            return new ReplicationApiCredential(connection as VcConnectionDTO);
         }
      }

      /// <summary>
      /// Wraps each ReplicationDiskMapping in a ReplicationDiskMap and keeps their order. An empty
      /// DiskMapping gives an empty list, never null.
      /// </summary>
      private class DiskResolver : ValueResolver<ReplicationJobTaskBE, List<IDiskMapping>>
      {
         protected override List<IDiskMapping> ResolveCore(ReplicationJobTaskBE source)
         {
            List<IDiskMapping> mappings = new List<IDiskMapping>();
            // The typed foreach variable casts each element to ReplicationDiskMapping. An element
            // of another type would throw InvalidCastException.
            foreach (ReplicationDiskMapping mapping in source.DiskMapping)
            {
               mappings.Add(new ReplicationDiskMap(mapping));
            }
            return mappings;
         }
      }

      /// <summary>
      /// Works the same way as DiskResolver for network mappings: one ReplicationNetworkMap per
      /// ReplicationNetworkMapping, in the same order, and an empty list for empty input.
      /// </summary>
      private class NetworkResolver : ValueResolver<ReplicationJobTaskBE, List<INetworkMapping>>
      {
         protected override List<INetworkMapping> ResolveCore(ReplicationJobTaskBE source)
         {
            List<INetworkMapping> mappings = new List<INetworkMapping>();
            foreach (ReplicationNetworkMapping mapping in source.NetworkMapping)
            {
               mappings.Add(new ReplicationNetworkMap(mapping));
            }

            return mappings;
         }
      }

      /// <summary>
      /// Rebuilds the change block tracking mapping from the XML string stored on the task. Returns
      /// null when CbtXml is null or empty.
      /// </summary>
      private class CbtResolver : ValueResolver<ReplicationJobTaskBE, ICbtMapping>
      {
         protected override ICbtMapping ResolveCore(ReplicationJobTaskBE source)
         {
            if(string.IsNullOrEmpty(source.CbtXml))
            {
               return null;
            }
            // Any exception from reading the XML, such as malformed markup, is logged as a warning
            // and leads to a null Cbt instead of failing the mapping.
            try
            {
               using (var reader = new StringReader(source.CbtXml))
               {
                  using (var xmlReader = XmlReader.Create(reader))
                  {
                     // ChangeBlockTrackingMapping fills itself through its ReadXml method.
                     // Returning from inside the using blocks still disposes both readers.
                     var cbtMapping = new ChangeBlockTrackingMapping();
                     cbtMapping.ReadXml(xmlReader);
                     return cbtMapping;
                  }
               }
            }
            catch(Exception exception)
            {
               Logger.Get().WriteWarning(exception);
            }
            return null;
         }
      }

      /// <summary>
      /// Same pattern as CbtResolver, applied to CidXml: empty input gives null, and XML is parsed
      /// into a ContentIdMapping.
      /// </summary>
      private class CidResolver : ValueResolver<ReplicationJobTaskBE, ICidsMapping>
      {
         protected override ICidsMapping ResolveCore(ReplicationJobTaskBE source)
         {
            if (string.IsNullOrEmpty(source.CidXml))
            {
               return null;
            }
            try
            {
               using (var reader = new StringReader(source.CidXml))
               {
                  using (var xmlReader = XmlReader.Create(reader))
                  {
                     var cidsMapping = new ContentIdMapping();
                     cidsMapping.ReadXml(xmlReader);
                     return cidsMapping;
                  }
               }
            }
            catch (Exception exception)
            {
               Logger.Get().WriteWarning(exception);
            }
            return null;
         }
      }

      /// <summary>
      /// Builds a FailoverConfiguration in which only SynchronizeBeforeFailover is copied from the
      /// task. Any exception during construction is logged as a warning and null is returned.
      /// </summary>
      private class FailoverConfigurationResolver : ValueResolver<ReplicationJobTaskBE, IFailoverConfiguration>
      {
         protected override IFailoverConfiguration ResolveCore(ReplicationJobTaskBE source)
         {
            try
            {
               var fc = new Core.Replication.FailoverConfiguration
               {
                  SynchronizeBeforeFailover = source.SynchronizeBeforeFailover,
               };
               return fc;
            }
            catch(Exception exception)
            {
               Logger.Get().WriteWarning(exception);
            }
            return null;
         }
      }

   }
}
