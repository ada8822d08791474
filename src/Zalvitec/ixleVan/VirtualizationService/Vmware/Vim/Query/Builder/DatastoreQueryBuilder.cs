/*
 * Builds a query that walks from folders and datacenters through compute resources and hosts to
 * reach datastores, and turns the returned objects into datastore DTOs. The base QueryBuilder gets
 * the query name and connection. BuildTraversalSpec and BuildPropertySpec describe what to walk
 * and which properties to fetch, and BuildResult turns the returned content into DTOs for this
 * connection.
 */
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder
{
    class DatastoreQueryBuilder : QueryBuilder
    {
        /// <summary>
        /// Every traversal spec below receives this same list of select set names. The list holds
        /// one name per type-and-path pair added in BuildTraversalSpec.
        /// </summary>
        private readonly string[] universalSelectSetNames = new string[]
                                                                {
                                                                    "Datacenter_hostFolder", "Folder_childEntity", "Datacenter_datastore",
                                                                    "ComputeResource_host", "ClusterComputeResource_host", "HostSystem_datastore"
                                                                };

        private const string QUERY_NAME = "Datastore Query";

        internal DatastoreQueryBuilder(WebServiceConnectionDTO connectionInfo) : base(QUERY_NAME, connectionInfo)
        {}

        internal override void BuildTraversalSpec()
        {
            AddTraversalSpec("Folder", "childEntity", universalSelectSetNames);
            AddTraversalSpec("Datacenter", "hostFolder", universalSelectSetNames);
            AddTraversalSpec("Datacenter", "datastore", universalSelectSetNames);
            AddTraversalSpec("ComputeResource", "host", universalSelectSetNames);
            AddTraversalSpec("ClusterComputeResource", "host", universalSelectSetNames);
            AddTraversalSpec("HostSystem", "datastore", universalSelectSetNames);
        }

        internal override void BuildPropertySpec()
        {            
            AddPropertySpec("Datastore", "host",
                                               "info",
                                               "summary.name",
                                               "summary.capacity",
                                               "summary.freeSpace",
                                               "summary.datastore",
                                               "summary.type",
                                               "summary.url",
                                               "browser");
        }

        /// <summary>
        /// Makes a single pass over the returned content. Any object that translates to something
        /// other than a DatastoreDTO is dropped, and so is a null translation, because both is
        /// checks are false for null. Inventory nodes get the connection's host stamped on them
        /// before the filter, so the datastores returned carry it.
        /// </summary>
        internal override VirtualizationDTO[] BuildResult(object[] content)
        {
            List<DatastoreDTO> datastores = new List<DatastoreDTO>();

            foreach (object o in content)
            {
                VirtualizationDTO dto = ObjectContentTranslator.TranslateToVirtualizationDTO(o);
                if (dto is InventoryNodeDTO)
                {
                    (dto as InventoryNodeDTO).ConnectionName = _connectionInfo.Host;
                }

                if (dto is DatastoreDTO)
                {
                    datastores.Add(dto as DatastoreDTO);
                }
            }

            return datastores.ToArray();
        }
    }
}
