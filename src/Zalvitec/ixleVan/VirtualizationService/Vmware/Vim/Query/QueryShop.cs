/*
 * Static helpers that give a QueryBuilder its starting managed object and then add its traversal
 * and property specs. The overloads differ only in how they choose the starting object. They use
 * the builder's root type, the class of a node DTO, a version-specific reference lookup, the
 * prefix or form of an ID string for the connection type, or a reference passed in directly. Each
 * overload that does not throw then calls BuildTraversalSpec and then BuildPropertySpec.
 * Unrecognised node classes or IDs throw InvalidNodeTypeExcpetion before the builder is touched.
 */
using System;

using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Common.Utilities;

using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Exceptions.Facade;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query
{
    internal class QueryShop
    {
        /// <summary>
        /// Constructs a queryt to get the root node and its first child(recursive) as the root node.
        /// </summary>
        internal static void Construct(QueryBuilder builder)
        {
            // A root type that matches none of these three cases builds no object spec here, but
            // the traversal and property specs are still built.
            switch (builder.GetRootType())
            {
                case QueryBuilder.QueryRootType.VCFolder:
                    builder.BuildVCObjectSpec();
                    break;
                case QueryBuilder.QueryRootType.HostFolder:
                    builder.BuildHostObjectSpec();
                    break;
                case QueryBuilder.QueryRootType.DefaultHost:
                    builder.BuildDefaultHostObjectSpec();
                    break;
            }
          
            builder.BuildTraversalSpec();
            builder.BuildPropertySpec();          
        }

        /// <summary>
        /// Constructs a queryt to get the node and its first child(recursive) as the  root node.
        /// </summary>
        internal static void Construct(QueryBuilder builder, VirtualizationDTO node)
        {
            string type = null;
            
            // Maps the node's runtime class to a vSphere type name. The first matching check wins.
            // A null node matches none of them and reaches the throw, which reports "null".
            if (node is VirtualMachineNodeDTO)
            {
                type = "VirtualMachine";
            }
            else if (node is FolderNodeDTO || node is VirtualCenterRootNodeDTO)
            {
                type = "Folder";
            }
            else if (node is ResourcePoolNodeDTO)
            {
                type = "ResourcePool";
            }
            else if (node is VirtualAppNodeDTO)
            {
                type = "VirtualApp";
            }
            else if (node is DatacenterNodeDTO)
            {
                type = "Datacenter";
            }
            else if (node is HostSystemNodeDTO)
            {
                type = "HostSystem";
            }
            else if (node is ComputeResourceNodeDTO)
            {
                type = "ComputeResource";
            }
            else if (node is ClusterComputeResourceNodeDTO)
            {
                type = "ClusterComputeResource";
            }
            else if (node is LicenseManagerDTO)
            {
                type = "LicenseManager";
            }
            else
            {
                throw new InvalidNodeTypeExcpetion("Cannot construct a query with node type:" + (node == null ? "null" : node.GetType().Name));
            }

            // The node's VirtualizationObjectRefID becomes the reference value of the object spec.
            builder.BuildCustomObjectSpec(type, node.VirtualizationObjectRefID);
            builder.BuildTraversalSpec();
            builder.BuildPropertySpec();
        }

        internal static void Construct(QueryBuilder builder, string type, string name)
        {            
            // Looks up a reference with the builder's version. Any version other than Vim50 and
            // Vim40 uses the Vim20 lookup.
            switch (builder.Version)
            {
                case VimVersion.Vim50:
                    Zalvitec.Vmware.Vim50.ManagedObjectReference mor50 = VimServiceFacade.GetObjectRef50(type, name);
                    builder.BuildCustomObjectSpec(mor50);

                    break;
                case VimVersion.Vim40:
                    Zalvitec.Vmware.Vim40.ManagedObjectReference mor40 = VimServiceFacade.GetObjectRef40(type, name);
                    builder.BuildCustomObjectSpec(mor40);
                    break;
                default:
                    Zalvitec.Vmware.Vim20.ManagedObjectReference mor = VimServiceFacade.GetObjectRef20(type, name);
                    builder.BuildCustomObjectSpec(mor);
                    break;

            }
            builder.BuildCustomObjectSpec(type, name);
            builder.BuildTraversalSpec();
            builder.BuildPropertySpec();
        }
   
        /// <summary>
        /// Works out the vSphere type from the ID string alone, with separate rules for vCenter and
        /// host connections. A connection of neither kind leaves type empty and reaches the throw
        /// below.
        /// </summary>
        internal static void Construct(QueryBuilder builder, string name, WebServiceConnectionDTO connection)
        {
            string type = string.Empty;

            if (connection is VcConnectionDTO)
            {
                if (name.StartsWith("vm-"))
                {
                    type = "VirtualMachine";
                }
                else if (name.StartsWith("folder-"))
                {
                    type = "Folder";
                }
                else if (name.StartsWith("group-"))
                {
                    type = "Folder";
                }
                else if (name.StartsWith("resgroup-v"))
                {
                    type = "VirtualApp";
                }
                else if (name.StartsWith("resgroup-"))
                {
                    type = "ResourcePool";
                }
                else if (name.StartsWith("datacenter-"))
                {
                    type = "Datacenter";
                }
                else if (name.StartsWith("host-"))
                {
                    type = "HostSystem";
                }
                else if (name.StartsWith("datastore-"))
                {
                    type = "Datastore";
                }
                else if (name.StartsWith("domain-s"))
                {
                    type = "ComputeResource";
                }
                else if (name.StartsWith("domain-c"))
                {
                    type = "ClusterComputeResource";
                }
                else if (name.StartsWith("LicenseManager"))
                {
                    type = "LicenseManager";
                }
                else
                {
                    // On a vCenter connection an unmatched ID throws here. Host IDs fall through
                    // to the empty-type check below instead.
                    throw new InvalidNodeTypeExcpetion("Cannot construct a query with node type:" + name);
                }
            }
            else if (connection is HostConnectionDTO)
            {

                if (name.StartsWith("ha-folder-root"))
                {
                    type = "Folder";
                }
                else if (name.StartsWith("ha-folder-vm"))
                {
                    type = "Folder";
                }
                else if (name.StartsWith("ha-root-pool") || name.StartsWith("pool"))
                {
                    type = "ResourcePool";
                }
                else if (name.StartsWith("HaNetwork-VM Network"))
                {
                    type = "Network";
                }
                else if (name.StartsWith("ha-datacenter"))
                {
                    type = "Datacenter";
                }
                else if (name.StartsWith("ha-host"))
                {
                    type = "HostSystem";
                }
                else if (RegexLibrary.IpAddress.IsMatch(name))
                {
                    type = "Datastore";
                }
                else if (RegexLibrary.Uuid88412.IsMatch(name))
                {
                    type = "Datastore";
                }
                else if (name.StartsWith("ha-compute-res"))
                {
                    type = "ComputeResource";
                }
                else if (name.StartsWith("ha-license-manager"))
                {
                    type = "LicenseManager";
                }
                else
                {
                    // A host ID that matched nothing else but parses as a 64-bit integer, such as
                    // "42", is treated as a VirtualMachine. Otherwise type stays empty.
                    long lngOut = 0;
                    if (Int64.TryParse(name, out lngOut))
                    {
                        type = "VirtualMachine";
                    }
                }
            }

            if (String.IsNullOrEmpty(type))
            {
                throw new InvalidNodeTypeExcpetion("Cannot construct a query with node type:" + name);
            }

            // The ID is passed through unchanged as the reference value.
            builder.BuildCustomObjectSpec(type, name);
            builder.BuildTraversalSpec();
            builder.BuildPropertySpec();
        }

        /// <summary>
        /// These four overloads differ only in the vSphere version of the reference, so the
        /// compile-time type of the argument chooses which BuildCustomObjectSpec overload runs.
        /// </summary>
        internal static void Construct(QueryBuilder builder, Zalvitec.Vmware.Vim20.ManagedObjectReference mob)
        {
            builder.BuildCustomObjectSpec(mob);
            builder.BuildTraversalSpec();
            builder.BuildPropertySpec();
        }

        internal static void Construct(QueryBuilder builder, Zalvitec.Vmware.Vim25.ManagedObjectReference mob)
        {
            builder.BuildCustomObjectSpec(mob);
            builder.BuildTraversalSpec();
            builder.BuildPropertySpec();
        }

        internal static void Construct(QueryBuilder builder, Zalvitec.Vmware.Vim40.ManagedObjectReference mob)
        {
            builder.BuildCustomObjectSpec(mob);
            builder.BuildTraversalSpec();
            builder.BuildPropertySpec();
        }        
        
        internal static void Construct(QueryBuilder builder, Zalvitec.Vmware.Vim50.ManagedObjectReference mob)
        {
            builder.BuildCustomObjectSpec(mob);
            builder.BuildTraversalSpec();
            builder.BuildPropertySpec();
        }
    }
}
