/*
 * Exposes inventory, connection and backup-group operations as service calls by forwarding each
 * request to the connection, inventory, job or restore-disk service and converting the returned
 * DTOs into API entity types with mappers and factories. Every public method follows the same
 * shape: EnterMethod, the service call and conversion, then LogException plus
 * SoapErrorHandler.ThrowSoap on any exception, and LeaveMethod in a finally block. Some methods
 * throw their own exceptions inside the try, such as a host or node that was not found, so that
 * the message reaches the client through the SOAP fault. The backup-group methods read a group
 * through jobService, change it, and save it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.VirtualMachine;

using ixleVan.API.Services;
using ixleVan.API.Services.Common;
using ixleVan.API.Services.InventoryService;
using ixleVan.API.Services.Mapping;
using ixleVan.API.Services.Mapping.NonDTO;
using ixleVan;
using ixleVan.API.Types.Common;
using ixleVan.API.Types.Inventory;

using HostEntity = ixleVan.API.Types.Inventory.HostEntity;
using VirtualizationDTO = Zalvitec.ixleVan.Facade.DTO.VirtualizationDTO;



namespace ixleVan.API.Services
{
    public partial class VAPIHost : IVAPIHost
    {
        /// <summary>
        /// Gets the connections.
        /// </summary>
        /// <returns></returns>
        public List<Connection> GetConnections(ConnectableType connectableType)
        {

            // Built up across the loop and returned as is; connection types that are neither host
            // nor vCenter are skipped, so the list can be shorter than the service result.
            var conInfoArray = new List<Connection>();
            try
            {
                EnterMethod("GetConnections");
                WriteDebug("Getting ConnectionInfo list from connectionService.");
                // Starts as an empty array so that a ConnectableType with no matching case below
                // ends in an empty result, not a null one.
                var conInfo = new WebServiceConnectionDTO[0];
                switch (connectableType)
                {
                    case ConnectableType.All:
                        conInfo = connectionService.GetAllVirtualConnections();
                        break;
                    case ConnectableType.VirtualCenter:
                        conInfo = connectionService.GetVirtualCenterConnections();
                        break;
                    case ConnectableType.EsxHost:
                        conInfo = connectionService.GetHostConnections();
                        break;
                }

                WriteDebug("OK.");
                // A null array from the service is only logged here, and the caller gets the empty
                // list.
                if (conInfo == null)
                {
                    WriteDebug("No Connections returned from connectionService.");
                }
                else
                {
                    WriteDebug(String.Format("{0} Connections found.", conInfo.Length));
                    foreach (WebServiceConnectionDTO conn in conInfo)
                    {
                        WriteDebug("Converted host connection");
                        // Host DTOs are checked before vCenter DTOs, so the order of these
                        // branches decides which kind of Connection a DTO becomes.
                        if (conn is HostConnectionDTO)
                        {
                            // Only the first SSH credential and the first web service credential
                            // are used. An empty credential list makes the [0] index throw, and
                            // the catch turns that into a SOAP fault.
                            var hostSshCredentials = (conn).Get<SshCredentialsDTO>();
                            var hostServiceCredentials = (conn).Get<WebServiceCredentialsDTO>();


                            // A host connection carries both ports: the SSH port first and the web
                            // service port second, with the user taken from the SSH credential.
                            var hostConnection = new Connection(ConnectableType.EsxHost, conn.Host, hostSshCredentials[0].User,
                                                                hostSshCredentials[0].Port, hostServiceCredentials[0].Port)
                                                     {Id = conn.ID.ToString()};
                            conInfoArray.Add(hostConnection);
                            WriteDebug("Converted host connection");
                        }
                        else if (conn is VcConnectionDTO)
                        {
                            var webServiceCredentials = (conn).Get<WebServiceCredentialsDTO>();
                            // A vCenter connection has no SSH credential, so it uses the shorter
                            // constructor with the web service user and port only.
                            var connection = new Connection(ConnectableType.VirtualCenter, conn.Host, webServiceCredentials[0].User, webServiceCredentials[0].Port) { Id = conn.ID.ToString() };
                            conInfoArray.Add(connection);
                            WriteDebug("Converted vc connection");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
                // The message given to the client is this fixed prefix followed by the original
                // exception text.
                SoapErrorHandler.ThrowSoap("Unable to get list of connections. " + ex.Message);
            }
            finally
            {
                LeaveMethod("GetConnections");
            }
            // Logged after the finally block, so the count is written after LeaveMethod has run.
            WriteDebug(String.Format("Returning {0} connections", conInfoArray.Count));
            return conInfoArray;
        }

        public Connection GetConnectionByName(string name)
        {
            // This placeholder is replaced by the search result. If neither search finds a match,
            // the ?? operator gives the vCenter search's null, so the caller can get null.
            var conn = new Connection();
            try
            {
                EnterMethod("GetConnectionByName");

                // Host connections are searched first. The vCenter search runs only when the host
                // search returns null, so a host match wins when both kinds share a name.
                conn = SearchForHostConnection(name) ?? SearchForVCConnection(name);

            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to get list of connections. " + ex.Message);
            }
            finally
            {
                LeaveMethod("GetConnectionByName");
            }

            return conn;
        }

        public API.Types.Common.PhysicalDiskMap GetPhysicalMachineDiskMap(PhysicalMachineEntity pme)
        {
            // Called before the try, so an exception here is not turned into a SOAP fault and
            // LeaveMethod is not reached.
            EnterMethod("GetPhysicalMachineDiskMap");

            try
            {
                // Connect uses the connection the physical machine entity came from. Its result is
                // the handle that GetDiskMap needs, so the two calls must run in this order.
                var d =
                    restoreDiskProvider.Connect(pme.OriginatingConnection);
                var mapper = new PhysicalDiskMapDTOMapper();

                // The disk map DTO is converted to the API PhysicalDiskMap type. The false flag is
                // passed to the mapper here as in the other FromDTO calls in this class.
                return mapper.FromDTO<API.Types.Common.PhysicalDiskMap>(restoreDiskProvider.GetDiskMap(d), false);
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to get disk map from physical machine, Reason: " + ex.Message);
            }
            finally
            {
                LeaveMethod("GetPhysicalMachineDiskMap");
            }

            // Reached only if ThrowSoap returns without throwing. The success path returns from
            // inside the try.
            return null;
        }


        public bool IsInventoryRefreshing()
        {
            EnterMethod("IsInventoryRefreshing");
            try
            {
                // The inventory counts as refreshing while the inventory service reports that its
                // cache is loading.
                return inventoryService.IsCacheLoading();
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to verify inventory state, Reason: " + ex.Message);
            }
            finally
            {
                LeaveMethod("IsInventoryRefreshing");
            }

            // Fallback reached only if ThrowSoap returns after an error.
            return false;
        }


        /// <summary>
        /// Gets the inventory entities by type list.
        /// </summary>
        /// <returns></returns>
        public List<Entity> GetInventoryEntitiesByType(EntityType entityType)
        {

            // Stays empty for any EntityType without a case below. It is also what a caller gets
            // if ThrowSoap returns after an error.
            var entityList = new List<Entity>();

            try
            {
                EnterMethod("GetInventoryEntitiesByType");

                switch (entityType)
                {
                    // Each case picks the inventory node DTO type that GetEntityList collects for
                    // that entity type, so adding an EntityType needs a matching case here.
                    case EntityType.ClusterComputeResource:
                        entityList = GetEntityList<ClusterComputeResourceNodeDTO>();
                        break;
                    case EntityType.ComputeResource:
                        entityList = GetEntityList<ComputeResourceNodeDTO>();
                        break;
                    case EntityType.DataCenter:
                        entityList = GetEntityList<DatacenterNodeDTO>();
                        break;
                    case EntityType.Folder:
                        entityList = this.GetEntityList<FolderNodeDTO>();
                        break;
                    case EntityType.EsxHost:
                        entityList = GetEntityList<HostSystemNodeDTO>();
                        break;
                    case EntityType.ResourcePool:
                        entityList = this.GetEntityList<ResourcePoolNodeDTO>();
                        break;
                    case EntityType.VirtualCenter:
                        entityList = this.GetEntityList<VirtualCenterRootNodeDTO>();
                        break;
                    case EntityType.VirtualMachine:
                        entityList = this.GetEntityList<VirtualMachineNodeDTO>();
                        break;
                    case EntityType.VirtualApp:
                        entityList = GetEntityList<VirtualAppNodeDTO>();
                        break;
                    case EntityType.Physical:
                        // Physical machines come from a separate inventory query rather than from
                        // GetEntityList.
                        entityList = GetPhysicalEntities();
                        break;
                    case EntityType.All:
                        // All maps the entire hosts-and-clusters view of the inventory through
                        // MapInventory rather than collecting a single node type.
                        var invNode = inventoryService.GetViewAsHostsAndClusters();
                        entityList.AddRange(MapInventory(invNode));
                        break;

                }
                WriteDebug("Completed Conversion Process.");
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to retrieve ixleVan inventory entities " + ex.Message);
            }
            finally
            {
                LeaveMethod("GetInventoryEntitiesByType");
            }

            return entityList;

        }


        public List<Entity> GetPhysicalEntities()
        {
            // Unlike the other methods this one has no try/finally. An exception propagates to the
            // caller, and LeaveMethod runs only when every node converts. When called from
            // GetInventoryEntitiesByType, that method's catch handles the error.
            EnterMethod("GetPhysicalEntities");

            var entityList = new List<Entity>();
            var nodes = inventoryService.GetPhysicalMachines();
            WriteDebug("Turning Domain InventoryNodes into vAPI InventoryNodes for Transmission");
            // The foreach casts each node to PhysicalMachineInventoryNodeDTO, so a node of another
            // type throws an InvalidCastException.
            foreach (PhysicalMachineInventoryNodeDTO item in nodes)
            {
                var converted = DescriptorMapper.FromDTO<PhysicalMachineEntity>(item, false);
                entityList.Add(converted);
            }
            LeaveMethod("GetPhysicalEntities");

            return entityList;
        }

        public VMEntity[] GetVirtualMachinesUnderInventoryEntity(string entityMoRefId)
        {

            // Stays null unless the conversion completes, so a caller can get null if ThrowSoap
            // returns after an error.
            VMEntity[] vmList = null;
            try
            {

                EnterMethod("GetVirtualMachinesUnderInventoryEntity");
                // The argument is a managed object reference id, and the inventory service
                // resolves it to a node in its inventory.
                var node = inventoryService.FindNodeInInventory(entityMoRefId);

                if (node == null)
                {
                    // Thrown inside the try so the catch turns it into a SOAP fault whose text
                    // includes this message after "Reason: ".
                    throw new ArgumentException(String.Format("Unable to find the inventory node with morefid {0}.",
                                                              entityMoRefId));
                }
                // Gives the virtual machines under the resolved node, using the inclusion list the
                // inventory service builds for it.
                var nodes = inventoryService.GetVirtualMachineDiskInclusionList(node);
                if (nodes == null)
                {
                    throw new ArgumentException(String.Format("Unable to find the any virtual machines under the node {0}.",
                                                              node.Name));
                }

                // The factory result is cast with "as", so any entry the factory does not create
                // as a VMEntity becomes null in the array rather than throwing.
                vmList =
                    nodes.ConvertAll<VMEntity>(dto => InventoryEntityFactory.Create(dto, false) as VMEntity).
                        ToArray();
                WriteDebug("OK");
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to retrieve virtual machines, Reason: " + ex.Message);
            }
            finally
            {
                LeaveMethod("GetVirtualMachinesUnderInventoryEntity");
            }

            return vmList;
        }



        /// <summary>
        /// Refreshes the inventory.
        /// </summary>
        public void RefreshInventory()
        {
            try
            {
                EnterMethod("RefreshInventory");
                inventoryService.RefreshInventory();
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to refresh inventory. " + ex.Message);
            }
            finally { LeaveMethod("RefreshInventory"); }
        }

        public List<VMDisks> GetVMDisksForVMList(List<VMEntity> vmList)
        {
            // Holds one VMDisks entry per virtual machine node that has a disk list.
            var vmDisksList = new List<VMDisks>();
            try
            {
                EnterMethod("GetVMDisksInInventory");

                var vmDomainList = new List<VirtualMachineNodeDTO>();
                // First pass: gather the disk-bearing VM nodes for every requested VM. One
                // requested entity can add several nodes because the service returns a list.
                foreach (var vm in vmList)
                {
                    //for each vm, get the list of disks
                    vmDomainList.AddRange(inventoryService.GetAllVirtualMachinesDisksInfo(InventoryNodeDTOFactory.Create(vm)));
                }
                WriteDebug("List of VMs retrieved.  Total =" + vmDomainList.Count);
                // Second pass: map each node's disks. Nodes whose Disks is null are left out, so
                // three VMs with one null disk list give two VMDisks entries.
                foreach (var virtualMachineNodeDTO in vmDomainList)
                {
                    WriteDebug("vm.Disks is:" + virtualMachineNodeDTO.Disks + ".");
                    if (virtualMachineNodeDTO.Disks != null)
                    {
                        WriteDebug("Length=" + virtualMachineNodeDTO.Disks.Count);
                        var diskList = new List<VMDisk>();
                        foreach (var virtualMachineDisk in virtualMachineNodeDTO.Disks)
                        {
                            diskList.Add(VMDiskMapper.ToVapiObject(virtualMachineDisk));
                        }
                        var vmdisks = new VMDisks();
                        vmdisks.Disks = diskList;
                        // The VM's virtualization object reference id links each disk list back to
                        // its virtual machine, because the list order alone does not identify the
                        // VM.
                        vmdisks.VMVirtualizationReferenceId = virtualMachineNodeDTO.VirtualizationObjectRefID;
                        vmDisksList.Add(vmdisks);
                    }

                }
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to get VM disk info " + ex.Message);
            }
            finally { LeaveMethod("GetVMDisksForVMList"); }

            return vmDisksList;
        }




        /// <summary>
        /// Locates the VM entities in an inventory entity and any children.
        /// </summary>
        /// <param name="inventory">The inventory.</param>
        /// <returns></returns>
        public List<VMEntity> FindVmsInInventory(Entity inventory)
        {
            List<VMEntity> vmList = new List<VMEntity>();
            try
            {
                EnterMethod("FindVmsInInventory");
                //map the DESCRIPTOR Node to the DTO
                var nodeToInvestigate = InventoryNodeDTOFactory.Create(inventory);
                //initialize the master list of virtual machines that will be returned to api client
                var vmNodes = new List<VirtualMachineNodeDTO>();

                List<VirtualMachineNodeDTO> vmRoot = inventoryService.GetAllVirtualMachinesDisksInfo(nodeToInvestigate);
                // A null result from the service leaves vmNodes as the empty list, so the method
                // returns an empty list rather than null.
                if (vmRoot != null)
                {
                    vmNodes = vmRoot;
                    WriteDebug(string.Format("Returned {0} VM", vmRoot.Count));
                }
                //Now map down to the Descriptor/Entity class before returning
                foreach (VirtualMachineNodeDTO node in vmNodes)
                {

                    // Each VM node DTO is mapped to the API VMEntity. Disk information comes from
                    // the same service call that GetVMDisksForVMList uses.
                    vmList.Add(DescriptorMapper.FromDTO<VMEntity>(node, false));
                }

                WriteDebug(String.Format("Converted {0} VM", vmNodes.Count));
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to get VM disk info " + ex.Message);
            }
            finally
            {
                LeaveMethod("FindVmsInInventory");
            }
            return vmList;
        }

        /// <summary>
        /// Locates the Networks for an inventory host entity.
        /// </summary>
        /// <param name="host">The host.</param>
        /// <returns></returns>
        public List<Network> GetNetworksForHost(HostEntity host)
        {
            List<Network> networkList = new List<Network>();
            try
            {
                EnterMethod("GetNetworksForHost");
                // The API host entity is mapped back to a host system DTO before the service call.
                // The Count in the next line is read without a null check, so a null result throws
                // and becomes a SOAP fault.
                List<NetworkDTO> networkRoot = inventoryService.GetNetworksForHost(DescriptorMapper.ToDTO<HostSystemNodeDTO>(host));
                WriteDebug(string.Format("Returned {0} networks", networkRoot.Count));
                foreach (var network in networkRoot)
                {

                    networkList.Add(DescriptorMapper.FromDTO<Network>(network, false));

                }
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to get network info " + ex.Message);
            }
            finally
            {
                LeaveMethod("GetNetworksForHost");
            }
            return networkList;
        }


        public List<Datastore> GetDatastoresForHost(HostEntity host)
        {
            List<Datastore> dsList = new List<Datastore>();
            try
            {
                EnterMethod("GetDatastoresForHost");
                // Same flow as GetNetworksForHost: the host entity goes to a DTO, and each
                // returned datastore DTO is mapped to a Datastore.
                List<DatastoreDTO> dsRoot = inventoryService.GetDatastoresForHost(DescriptorMapper.ToDTO<HostSystemNodeDTO>(host));
                WriteDebug(string.Format("Returned {0} datastores", dsRoot.Count));
                foreach (var ds in dsRoot)
                {

                    dsList.Add(DescriptorMapper.FromDTO<Datastore>(ds, false));

                }


            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to get datastores for host " + ex.Message);
            }
            finally
            {
                LeaveMethod("GetDatastoresForHost");
            }
            return dsList;
        }


        public Datastore[] GetDatastoresForHostById(string hostMoRefId, string hostConnectionName)
        {
            var dsList = new List<Datastore>();
            // Set before the try so that the fault message can name a host even when the lookup
            // fails before the real name is known.
            var hostName = "Unknown";
            try
            {
                EnterMethod("GetDatastoresForHost");

                // The moref id alone is not enough, so the connection name is passed as well to
                // pick the host on a given connection.
                var host = inventoryService.FindHostByMoRefIdAndConnectionName(hostMoRefId, hostConnectionName);
                if (host == null)
                {
                    throw new ArgumentException(string.Format("Host morefid {0} could not be found.", hostMoRefId));
                }
                hostName = host.Name;
                var dsRoot = host.Datastores;
                // The logged count treats a null datastore list as zero, so this line never
                // dereferences null.
                WriteDebug(string.Format("Returned {0} datastores for host {1}", dsRoot == null ? 0 : dsRoot.Count,
                                          hostName));
                if (dsRoot == null)
                {
                    // Thrown on purpose so the client gets "No datastores were found." in the
                    // fault text rather than an empty array.
                    throw new NullReferenceException("No datastores were found.");
                }
                foreach (var ds in dsRoot)
                {

                    dsList.Add(DescriptorMapper.FromDTO<Datastore>(ds, false));

                }
                WriteDebug("OK");
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap(string.Format("Unable to retrieve datastores for host {0}, Reason: {1}",
                    hostName, ex.Message));
            }
            finally
            {
                LeaveMethod("GetDatastoresForHost");
            }
            // The result is converted to an array for the service contract. It is empty only when
            // the host has an empty, non-null datastore list, or if ThrowSoap returns.
            return dsList.ToArray();
        }


        public Network[] GetNetworksForHostById(string hostMoRefId, string hostConnectionName)
        {
            var net = new List<Network>();
            // Same role as in GetDatastoresForHostById: it gives the fault message a host name
            // before the lookup succeeds.
            var hostName = "Unknown";
            try
            {
                EnterMethod("GetNetworksForHost");
                var host = inventoryService.FindHostByMoRefIdAndConnectionName(hostMoRefId, hostConnectionName);
                if (host == null)
                {
                    throw new ArgumentException(string.Format("Host morefid {0} could not be found.", hostMoRefId));
                }
                hostName = host.Name;
                var root = host.Networks;

                WriteDebug(string.Format("Returned {0} networks for host {1}", root == null ? 0 : root.Count,
                                          hostName));
                if (root == null)
                {
                    // A null network list is reported as an error, while an empty list gives an
                    // empty array.
                    throw new NullReferenceException("No networks were found.");
                }
                foreach (var network in root)
                {

                    net.Add(DescriptorMapper.FromDTO<Network>(network, false));
                }
                WriteDebug("OK");
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap(string.Format("Unable to retrieve networks for host {0}, Reason: {1}",
                    hostName, ex.Message));
            }
            finally
            {
                LeaveMethod("GetNetworksForHost");
            }
            return net.ToArray();
        }


        public API.Types.Inventory.HostEntity GetHostById(string hostMoRefId, string hostConnectionName)
        {
            // An empty HostEntity is returned if ThrowSoap returns after an error.
            var h = new API.Types.Inventory.HostEntity();
            try
            {
                EnterMethod("GetHostById");
                // The host found here goes straight to the mapper.
                var host = inventoryService.FindHostByMoRefIdAndConnectionName(hostMoRefId, hostConnectionName);
                WriteDebug("Found host");
                h = DescriptorMapper.FromDTO<API.Types.Inventory.HostEntity>(host, false);
                WriteDebug("OK");
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap(string.Format("Unable to find the specified host in inventory:{0} ",
                    ex.Message));
            }
            finally
            {
                LeaveMethod("GetHostById");
            }
            return h;
        }

        public void SetCBTonVM(VMEntity vm, bool enableCBT)
        {
            try
            {
                EnterMethod("SetCBTonVM");
                // The API VM entity is converted to a VM node DTO, and the enable flag is passed
                // to the inventory service as given: true enables CBT and false disables it.
                var converted = DescriptorMapper.ToDTO<VirtualMachineNodeDTO>(vm);
                inventoryService.SetCBTState(converted, enableCBT);
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to enable CBT. " + ex.Message);
            }
            finally
            {
                LeaveMethod("SetCBTonVM");
            }
        }

        #region BackupGroup

        public List<BackupGroupEntity> GetBackupGroups()
        {

            // Callers must accept null as well as a list, because a null result from jobService
            // sets this to null.
            var groupEntityList = new List<BackupGroupEntity>();
            try
            {
                EnterMethod("GetBackupGroupByName");
                var groups = new List<BackupGroupDTO>();
                // The list created on the line above is always replaced by this call's result.
                groups = jobService.GetAllBackupGroups();
                if (groups == null)
                {
                    WriteDebug("No Backup Groups found");
                    groupEntityList = null;
                }
                else
                {
                    WriteDebug("{Backup Groups found.");
                    foreach (var conn in groups)
                    {
                        // Each BackupGroupDTO is converted by the factory, one entity per group in
                        // service order.
                        groupEntityList.Add(BackupGroupEntityFactory.Create(conn));
                    }

                }

            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to get list of backupgroups. " + ex.Message);
            }
            finally
            {
                LeaveMethod("GetBackupGroupByName");
            }

            return groupEntityList;
        }

        /// <summary>
        /// Adds the backup group.
        /// </summary>
        /// <param name="name">The name.</param>
        public void AddBackupGroup(string name)
        {
            try
            {
                EnterMethod("AddBackupGroup");
                // Each new group gets a fresh Guid. The name is not checked for duplicates here,
                // so two calls with the same name create two groups.
                var group = new BackupGroupDTO(Guid.NewGuid()) {BackupGroupName = name};
                // The DTO is marked changed before it is saved. AddBackupGroupMembers follows the
                // same mark-then-save order for both the member and the group.
                group.MarkChanged();

                jobService.SaveBackupGroup(group, true);
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to add Backup Group. " + ex.Message);
            }
            finally
            {
                LeaveMethod("AddBackupGroup");
            }
        }


        public void AddBackupGroupMembers(Guid backupGroupId, string name, string virtualizationObjectRefId, string connectionName)
        {

            try
            {
                EnterMethod("AddBackupGroupMembers");

                // The member gets its own new Guid and is identified in the inventory by the node
                // reference id and the source connection id.
                BackupGroupMemberDTO backupGroupMember = new BackupGroupMemberDTO(Guid.NewGuid());
                backupGroupMember.NodeName = name;
                backupGroupMember.InvNodeRefID = virtualizationObjectRefId;
                // The connection name is resolved to its ID. If the service returns null, the next
                // line's dereference throws and the catch reports it as a SOAP fault.
                WebServiceConnectionDTO webserviceConnectionInfo = inventoryService.GetConnectionByName(connectionName);

                backupGroupMember.InvSrcConnID = webserviceConnectionInfo.ID;
                backupGroupMember.MarkChanged();
                var backupGroupToLookFor = jobService.GetBackupGroupById(backupGroupId);



                // Duplicate check: a member with the same connection id and node reference id
                // already in the group makes the method return without saving. The node name is
                // not compared, so re-adding a node under a new name changes nothing.
                foreach (var member in backupGroupToLookFor.Members)
                {
                    if (member.InvSrcConnID == backupGroupMember.InvSrcConnID && member.InvNodeRefID == backupGroupMember.InvNodeRefID)
                        return;
                }

                // The new member is added to the loaded group, and the whole group is marked
                // changed and saved, not the member alone.
                backupGroupToLookFor.Members.Add(backupGroupMember);
                backupGroupToLookFor.MarkChanged();
                jobService.SaveBackupGroup(backupGroupToLookFor, true);
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to add Backup Group Member. " + ex.Message);
            }
            finally
            {
                LeaveMethod("AddBackupGroupMembers");
            }
        }


        public void RemoveBackupGroup(Guid BackupGroupId)
        {

            try
            {
                EnterMethod("RemoveBackupGroup");
                // The group is loaded by id first because the job service removes by DTO, not by
                // id.
                BackupGroupDTO BackupGroupToRemove = jobService.GetBackupGroupById(BackupGroupId);
                jobService.RemoveBackupGroup(BackupGroupToRemove);
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to remove Backup Group. " + ex.Message);
            }
            finally
            {
                LeaveMethod("RemoveBackupGroup");
            }
        }



        #endregion




    }
}
