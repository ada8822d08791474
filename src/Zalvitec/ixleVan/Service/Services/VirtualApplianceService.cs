/*
 * Manages stored virtual appliance records and the deployment and reconfiguration of appliance
 * VMs. Saving and removal go through the data manager, and host type and guest IP addresses are
 * looked up through the inventory service. Appliances are checked over SSH for their version and
 * data disks. DeployOVA and ReconfigVirtualAppliance hand the work to thread-pool threads, which
 * run a task and pass its progress and errors to the client manager. The same progress is recorded
 * in a shared status dictionary keyed by task ID, guarded by one lock and read through
 * GetDeploymentStatus. Initialize starts the two monitors and Reset stops them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Zalvitec.BET.DependencyManagement;
using Zalvitec.BET.Interfaces;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.Shell;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.Commands.Unix.Native;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Domain.Jobs;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.VirtualizationService;

namespace Zalvitec.ixleVan.Service.Services
{
    /// <summary>
    /// Worker threads and task event handlers write to the status dictionary while callers read it,
    /// so every access to it and to the status objects inside it goes through _lockObject.
    /// </summary>
    public class VirtualApplianceService : IVirtualApplianceService
    {
        #region Fields

        /// <summary>
        /// Guards _deploymentStatus and the status objects stored in it; each read and write in
        /// this class happens inside a lock on this object.
        /// </summary>
        private object _lockObject = new object();
        /// <summary>
        /// Holds the latest status of each deployment or reconfiguration, keyed by task ID; entries
        /// are added when a task is registered and are not removed anywhere in this class.
        /// </summary>
        private Dictionary<Guid, DeploymentStatusDTO> _deploymentStatus = new Dictionary<Guid, DeploymentStatusDTO>();
        /// <summary>
        /// Lowest appliance version that VaSupportsLargeMemory accepts; it is compared with the
        /// version the appliance reports over SSH.
        /// </summary>
        private const string CURRENT_VA_VERSION = "1.5";

        #endregion

        #region Properties

        /// <summary>
        /// Shared by all deployments, so the last deployment to write it wins: it is set from the
        /// local file location when nothing is downloaded, and replaced by the task's downloaded
        /// file name after a successful deployment.
        /// </summary>
        public string DeployedOVAFileName { get; private set; }
        

        #endregion

        #region Construction

        /// <summary>
        /// Only stores the dependencies; the monitors stay idle until Initialize is called.
        /// </summary>
        public VirtualApplianceService(IVirtualApplianceDataManager virtualApplianceDataManager,
                                   IInventoryService inventoryService,
                                   IConfigurationOptionsService configurationOptionsService,
                                   IClientManager clientManager,
                                   IVirtualApplianceMonitor virtualApplianceMonitor,
                                   IDatastoreMonitor datastoreMonitor,
                                   IDependencyManagers dependencyManagers)
        {
            _virtualApplianceDataManager = virtualApplianceDataManager;
            _inventoryService = inventoryService;
            _configOptionsService = configurationOptionsService;
            _clientManager = clientManager;
            _virtualApplianceMonitor = virtualApplianceMonitor;
            _datastoreMonitor = datastoreMonitor;
            _dependencyManagers = dependencyManagers;
        }
        #endregion

        #region Interface Implementation

        /// <summary>
        /// Pairs with Reset, which stops the same two monitors.
        /// </summary>
        public void Initialize()
        {
            _virtualApplianceMonitor.Start();
            _datastoreMonitor.Start();
        }

        public void Reset()
        {
            _virtualApplianceMonitor.Stop();
            _datastoreMonitor.Stop();

        }

        /// <summary>
        /// Saves the DTOs in list order and stops at the first failure, returning the DTO that
        /// failed with error filled in. It returns null when every DTO saved or the list is empty.
        /// For example, with three DTOs where the second fails, the first is saved, the second is
        /// returned and the third is never tried. When an exception escapes, the message uses the
        /// name of the DTO being attempted, or an empty name if none was reached.
        /// </summary>
        public VirtualApplianceDTO Save(List<VirtualApplianceDTO> virtualApplianceDtos, out string error)
        {
            error = string.Empty;
            VirtualApplianceDTO lastSaved = null;
            try
            {
                foreach (var virtualApplianceDTO in virtualApplianceDtos)
                {
                    // Set before the save, so on failure it names the DTO that was being
                    // attempted, not the last one that succeeded.
                    lastSaved = virtualApplianceDTO;
                    error = Save(virtualApplianceDTO);

                    // The single-item Save returns string.Empty on success, so any other value
                    // means that DTO failed.
                    if (error != string.Empty)
                        return lastSaved;
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("VAS save1 exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);

                error = string.Format(ixleVanCommonStrings.VirtualApplianceErrorSaving, 
                    lastSaved == null ? string.Empty : lastSaved.Name, ex.Message);
                return lastSaved;
            }

            return null;
        }

        /// <summary>
        /// Returns string.Empty for a null DTO or on success, and otherwise a formatted error
        /// message; exceptions are logged and never rethrown. If a record with the same appliance
        /// UUID already exists on the first host, that stored record is saved in place of the
        /// incoming one. Only the IP override, root password and cluster-default flag are copied
        /// onto it, so other fields of the incoming DTO are not written.
        /// </summary>
        public string Save(VirtualApplianceDTO vaDTO)
        {
            if (vaDTO == null) return string.Empty;

            string error = string.Empty;

            try
            {
                vaDTO.MarkChanged();

                //Check for duplicate 
                var host = vaDTO.VAConnections.Select(x => x.HostName).Distinct().First();
                // The host is the first distinct host name among the connections. First throws
                // when there are no connections, and the catch below turns that into an error
                // message.
                VirtualApplianceDTO vaDtoTemp = CheckForDuplicateVirtualAppliance(host, vaDTO);

                // Copying the three editable fields onto the stored record keeps the existing
                // record's identity and other data when the same appliance is saved again.
                if (vaDtoTemp != null)
                {
                    vaDtoTemp.IPAddressOverride = vaDTO.IPAddressOverride;
                    vaDtoTemp.RootPassword = vaDTO.RootPassword;
                    vaDtoTemp.ClusterDefault = vaDTO.ClusterDefault;
                    vaDTO = vaDtoTemp;
                }

                _virtualApplianceDataManager.Save(vaDTO);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("VAS save2 exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);

                // vaDTO may already point at the stored record here, so the name in the message
                // comes from whichever DTO was being saved.
                error = string.Format(ixleVanCommonStrings.VirtualApplianceErrorSaving, vaDTO.Name.Trim(), ex.Message);
            }

            return error;
        }


        /// <summary>
        /// For each DTO, VM deletion is queued first when deleteVM is set, and then the record is
        /// removed at once. The queued deletions run later and their failures are only logged, so
        /// error and the return value reflect only record removal. The return value is the DTO
        /// whose removal threw, or null when the loop finished.
        /// </summary>
        public VirtualApplianceDTO RemoveVirtualAppliances(List<VirtualApplianceDTO> virtualApplianceDtos,
                                                           bool deleteVM, out string error)
        {
            error = string.Empty;
            VirtualApplianceDTO lastRemoved = null;
            try
            {
                foreach (VirtualApplianceDTO virtualApplianceDTO in virtualApplianceDtos)
                {
                    if (deleteVM)
                    {
                        // Each iteration of foreach has its own loop variable in current C#, so
                        // each queued item deletes its own appliance even though it runs after the
                        // loop has moved on.
                        ThreadPool.QueueUserWorkItem(a =>
                        {
                            try
                            {
                                DeleteVirtualAppliance(virtualApplianceDTO);
                            }
                            catch (Exception deleteEx)
                            {
                                Logger.Get().WriteError("VAS delete VA exception: {0}", deleteEx.Message);
                                Logger.Get().WriteError(deleteEx);
                            }
                        });
                    }
                    // Set before Remove, so when Remove throws, the caller gets the DTO that
                    // failed.
                    lastRemoved = virtualApplianceDTO;
                    Remove(virtualApplianceDTO);
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("VAS remove VA exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);

                error = ex.Message;
                return lastRemoved;
            }

            return null;
        }


        /// <summary>
        /// The DTO is marked for deletion before it is passed to the data manager's Delete.
        /// </summary>
        public void Remove(VirtualApplianceDTO vaDTO)
        {
            vaDTO.MarkToBeDeleted();
            _virtualApplianceDataManager.Delete(vaDTO);
        }

        /// <summary>
        /// Get a virtual appliance by its id
        /// </summary>
        /// <param name="vaId"></param>
        /// <returns></returns>
        public VirtualApplianceDTO GetVirtualApplianceById(Guid vaId)
        {
            return _virtualApplianceDataManager.GetVirtualApplianceById(vaId);
        }

        /// <summary>
        /// Retrieves all the virtual appliances.
        /// </summary>
        /// <returns>List of Virtual Appliances</returns>
        public List<VirtualApplianceDTO> GetAllVirtualAppliance()
        {
            // Only active appliances come back. The configuration list, the cluster default lookup
            // and the lookup by VM all build on this method, so none of them sees inactive
            // records.
            return _virtualApplianceDataManager.GetAllActiveVirtualAppliances();
        }

        public List<VirtualApplianceDTO> GetAllVirtualAppliancesByHostName(string hostName)
        {
            // Returns full records for every appliance on the host.
            // GetAllActiveVirtualAppliancesByHostName returns only the IDs of the active ones.
            return _virtualApplianceDataManager.GetAllVirtualAppliancesByHostName(hostName);
        }


        public List<Guid> GetAllActiveVirtualAppliancesByHostName(string hostName)
        {
            return _virtualApplianceDataManager.GetAllActiveVirtualAppliancesByHostName(hostName);
        }

        /// <summary>
        /// Builds one configuration entry per connection, so an appliance with connections to two
        /// hosts yields two entries. The IP address is the override when one is set. Otherwise it
        /// is the guest IP found on that connection's host, which is the Unknown text when the host
        /// or VM cannot be found.
        /// </summary>
        public List<VirtualApplianceConfigDTO> GetAllVirtualApplianceConfigurations()
        {
            List<VirtualApplianceDTO> virtualApplianceDtos = GetAllVirtualAppliance();
            var virtualApplianceConfigurations = new List<VirtualApplianceConfigDTO>();

            foreach (VirtualApplianceDTO virtualApplianceDTO in virtualApplianceDtos)
            {
                foreach (var va in virtualApplianceDTO.VAConnections)
                {
                    var vaConfiguration = new VirtualApplianceConfigDTO(virtualApplianceDTO)
                                              {
                                                  HostName = va.HostName,
                                                  IPAdress = string.IsNullOrEmpty(
                                                      virtualApplianceDTO.IPAddressOverride)
                                                                 ? GetVAIPAddress(
                                                                     virtualApplianceDTO.VirtualApplianceUUID,
                                                                     va.HostName)
                                                                 : virtualApplianceDTO.IPAddressOverride,
                                                  HostType = GetHostType(va.HostName),
                                                  ClusterDefault = virtualApplianceDTO.ClusterDefault
                                              };
                    virtualApplianceConfigurations.Add(vaConfiguration);
                }
            }
            return virtualApplianceConfigurations;
        }

        /// <summary>
        /// Returns true when the deployment has no VM UUID, or when the looked-up guest IP is null
        /// or empty. Otherwise it connects over SSH as root with the original password. It returns
        /// false if the machine is not recognised as an appliance, and otherwise returns whether
        /// its version is at least CURRENT_VA_VERSION. For example, a reported "1.4" gives false
        /// and "1.5" gives true.
        /// </summary>
        public bool VaSupportsLargeMemory(VADeploymentDTO deploymentDto)
        {
            if (deploymentDto.VirtualMachineUUID == null)
            {
                return true;
            }

            var va = GetVAIPAddress(deploymentDto.VirtualMachineUUID, deploymentDto.SelectedHostNodeDTO.Name);
            // GetVAIPAddress returns the Unknown text, not an empty string, when the host or VM is
            // missing. This check therefore only catches a VM that was found but whose guest IP is
            // null or empty.
            if (string.IsNullOrEmpty(va))
            {
                return true;
            }

            var context = new SshShellCommandContext(va, "root", deploymentDto.OriginalPassword);
            using (var adapter = new SshAdapter(context))
            {
                string version;
                if (!DependencyManagerFactory.IsVzVirtualAppliance(adapter, out version))
                {
                    return false;
                }

                if (Zalvitec.Core.Domain.Vmware.VirtualAppliance.CompareVersions(version, CURRENT_VA_VERSION) >= 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The checks run in order and the first failure decides the result. A machine not
        /// recognised as an appliance gives Invalid. A version below the configured VzvaVersion
        /// gives IncompatibleVersion; for example, "1.4" against a configured "1.5" fails. When
        /// checkDataDisk is set, both disk paths must list successfully. Only after all of this is
        /// Ok returned.
        /// </summary>
        public VaValidationStatus ValidateVirtualAppliance(string va, 
            string user, string password, bool checkDataDisk)
        {
            var context = new SshShellCommandContext(va, user, password);
            using (var adapter = new SshAdapter(context))
            {
                string version;
                if (!DependencyManagerFactory.IsVzVirtualAppliance(adapter, out version))
                {
                    return VaValidationStatus.Invalid;
                }

                var vaConfig = _configOptionsService.GetConfigOptionsDTO(
                    ConfigOptionsTypes.General) as ConfigOptionsGeneralDTO;

                if (Zalvitec.Core.Domain.Vmware.VirtualAppliance.CompareVersions(version, vaConfig.VzvaVersion) < 0)
                {
                    return VaValidationStatus.IncompatibleVersion;
                }

                if (checkDataDisk)
                { 
                    // ExecuteNoThrow returning null is taken as a failed listing, so either
                    // missing path gives MissingDataDisk.
                    var status = adapter.ExecuteNoThrow(new ShellCommandLs("/dev/sdb"));
                    if (status == null)
                    {
                        return VaValidationStatus.MissingDataDisk;
                    }

                    status = adapter.ExecuteNoThrow(new ShellCommandLs("/scratch/sdb"));
                    if (status == null)
                    {
                        return VaValidationStatus.MissingDataDisk;
                    }
                }
            }

            return VaValidationStatus.Ok;
        }


        /// <summary>
        /// A product line starting with "EMBEDDED" in any letter case is shown as "ESXi", and any
        /// other product line is upper-cased. For example, "embeddedEsx" with version "6.0" gives
        /// "ESXi 6.0", and "esx" with "5.5" gives "ESX 5.5". When the host is not in the inventory,
        /// the Unknown text is returned.
        /// </summary>
        public string GetHostType(string hostName)
        {
            HostSystemNodeDTO hostDto = _inventoryService.GetHostSytemNodeByHostName(hostName);
            return hostDto != null
                       ?
                           string.Format("{0} {1}",
                                         hostDto.ProductLineId.ToUpper().StartsWith("EMBEDDED") ? "ESXi" : hostDto.ProductLineId.ToUpper(),
                                         hostDto.Version)
                       : ixleVanCommonStrings.Unknown;
        }

        /// <summary>
        /// Starts from the Unknown text and replaces it only when both the host and the VM with
        /// that UUID are found. The guest IP taken from the VM may itself be null or empty.
        /// </summary>
        public string GetVAIPAddress(string vaUUID, string hostName)
        {
            string IPAddress = ixleVanCommonStrings.Unknown;
            HostSystemNodeDTO hostDto = _inventoryService.GetHostSytemNodeByHostName(hostName);
            if (hostDto != null)
            {
                VirtualMachineNodeDTO vmDto = _inventoryService.GetVirtualMachineByUUID(hostDto, vaUUID);
                if (vmDto != null)
                {
                    IPAddress = vmDto.GuestIpAddress;
                }
            }
            return IPAddress;

        }

        //Return the default VA to use for a cluster
        public VirtualApplianceDTO GetDefaultVirtualApplianceForCluster(ClusterComputeResourceNodeDTO cluster)
        {
            List<VirtualApplianceDTO> virtualApplianceDtos = GetAllVirtualAppliance();
            foreach (var virtualApplianceDTO in virtualApplianceDtos)
            {
                if (virtualApplianceDTO.ClusterDefault)
                {
                    var vaNode = _inventoryService.GetVirtualMachineByUuid(virtualApplianceDTO.VirtualApplianceUUID);
                    if (vaNode == null)
                    {
                        Logger.Get().WriteWarning("GetDefaultVirtualApplianceForCluster: VA was not found. [Name={0}  UUID={1}]",
                            virtualApplianceDTO.Name, virtualApplianceDTO.VirtualApplianceUUID);
                        continue;
                    }
                    var cr = _inventoryService.GetParentCluster(vaNode);
                    if (cr.VirtualizationObjectRefID == cluster.VirtualizationObjectRefID)
                    {
                        return virtualApplianceDTO;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the deployment settings of an existing appliance from its live VM and its
        /// stored record. It returns null when the VM is not in the inventory, no active record
        /// matches it, or its configuration could not be fetched. The fetched configuration is
        /// assigned onto the VM object returned by the inventory service.
        /// </summary>
        public VADeploymentDTO GetVirtualApplianceDeployment(VirtualMachineNodeDTO node)
        {
            var vm = _inventoryService.GetVirtualMachineByUuid(node.UUID);
            if (vm == null)
            {
                return null;
            }

            vm.VMConfiguration = _inventoryService.GetVirtualMachineConfiguration(node.UUID,
                _inventoryService.GetConnectionByName(node.ConnectionName));

            var va = GetVirtualApplianceByVirtualMachine(node);
            if (va == null)
            {
                return null;
            }

            var deploymentDto = new VADeploymentDTO(va.VirtualApplianceId);
            deploymentDto.MemoryType = "MB";
            deploymentDto.VAName = va.Name;
            deploymentDto.PowerOnVA = vm.PowerState == PowerStateTypes.poweredOn;
            deploymentDto.SelectedHostNodeDTO = vm.ParentHostSystemNodeDTO;
            // An appliance that is the cluster default is shown as not bound to a single host.
            deploymentDto.VAonHost = !va.ClusterDefault;
            deploymentDto.IPAddressOverriden = !string.IsNullOrEmpty(va.IPAddressOverride);
            deploymentDto.IPAddress = vm.GuestIpAddress;
            deploymentDto.VirtualMachineUUID = vm.UUID;

            var configOptionsLinuxFlrDto =
                (ConfigOptionsLinuxFLRDTO)this._configOptionsService.GetConfigOptionsDTO(
                    ConfigOptionsTypes.LinuxFileLevelRestore);
            // True only when this VM's UUID is the one saved in the Linux file-level restore
            // options.
            deploymentDto.UseVAForFLR = configOptionsLinuxFlrDto.VirtualApplianceUUID == node.UUID;

            deploymentDto.Password = va.RootPassword;
            // Both password fields start as the stored root password. ReconfigVA saves a new
            // password only when the two differ after editing.
            deploymentDto.OriginalPassword = va.RootPassword;
            if (vm.VMConfiguration == null)
            {
                return null;
            }
            // The selected network is the first host network whose name matches one of the VM's
            // adapters. It stays null when no adapter matches.
            foreach (VirtualMachineAdapter adapter in vm.VMConfiguration.GetAdapters())
            {
                deploymentDto.SelectedNetwork =
                    vm.ParentHostSystemNodeDTO.Networks.FirstOrDefault(x => x.Name == adapter.Name);
                if (deploymentDto.SelectedNetwork != null)
                {
                    break;
                }
            }
            deploymentDto.CPUAllocation = vm.VMConfiguration.CPUCount;
            deploymentDto.MemorySizeInMB = vm.VMConfiguration.MemoryInMB;

            var dataStores = _inventoryService.GetDatastoresForHost(node.ParentHostSystemNodeDTO);
            if (dataStores != null)
            {
                // Datastores without a UUID are dropped because the UUID becomes the dictionary
                // key. ToDictionary throws on a null or duplicate key.
                dataStores = dataStores.FindAll(x => !string.IsNullOrEmpty(x.UUID));

                var dataStoresDict = dataStores.ToDictionary(x => x.UUID, y => y);
                // The first disk is the appliance's own disk. When no datastore matches,
                // FirstOrDefault gives a default pair with a null key, which leaves VADatastore
                // null.
                var dataDisk = dataStoresDict.FirstOrDefault(
                    x => x.Key == vm.VMConfiguration.GetDisks()[0].DatastoreID);
                deploymentDto.VADatastore = dataDisk.Key == null ? null : dataDisk.Value;

                List<VirtualMachineDisk> vmDisks = vm.VMConfiguration.GetDisks();
                // A second disk, when present, is treated as the scratch disk, and its presence
                // marks the appliance as a replication appliance. For example, a VM with two disks
                // gets ReplicationVA true and the second disk's capacity as the scratch size.
                if (vmDisks.Count > 1)
                {
                    VirtualMachineDisk scratchDisk = vmDisks[1];
                    if (scratchDisk != null)
                    {
                        var scratchDataDisk = dataStoresDict.FirstOrDefault(
                            x => x.Key == scratchDisk.DatastoreID);
                        deploymentDto.ScratchDiskdatastore = scratchDataDisk.Key == null ? null : scratchDataDisk.Value;
                        deploymentDto.ScratchDiskSizeInKB = scratchDisk.CapacityInKB;
                        deploymentDto.ReplicationVA = true;
                    }
                }
            }
            return deploymentDto;
        }

        public VirtualApplianceDTO GetVirtualApplianceByVirtualMachine(VirtualMachineNodeDTO vm)
        {
            // Matches the VM to the active record with the same UUID; the result is null when the
            // VM is null, no records come back, or nothing matches.
            List<VirtualApplianceDTO> allVa = GetAllVirtualAppliance();
            if (allVa == null || vm == null)
            {
                return null;
            }
            var va = allVa.Find(x => x.VirtualApplianceUUID == vm.UUID);
            return va;
        }

        public void DeployOVA(VADeploymentDTO dto)
        {
            // Returns at once, and all deployment work runs on a thread-pool thread. Callers
            // follow it through client progress messages or GetDeploymentStatus.
            ThreadPool.QueueUserWorkItem(a => DeployVA(dto));
        }

        /// <summary>
        /// Returns null when no task with this ID has been registered.
        /// </summary>
        public DeploymentStatusDTO GetDeploymentStatus(Guid id)
        {
            DeploymentStatusDTO dto;
            lock (_lockObject)
            {
                _deploymentStatus.TryGetValue(id, out dto);
            }
            return dto;
        }

        /// <summary>
        /// Polls every five seconds while the inventory is loading and gives up after
        /// InventoryLoadTimeout seconds, 300 by default. With the default that is about 60 polls.
        /// The timeout is checked before each sleep, so the total wait can run up to five seconds
        /// past the limit. On timeout it throws the message saying the host was not found.
        /// </summary>
        private void WaitForInventory(VADeploymentDTO dto)
        {
            var loadTimeout = Common.AppConfigHelper.GetValue("InventoryLoadTimeout", 300);
            var timeout = TimeSpan.FromSeconds(loadTimeout);

            var start = DateTime.Now;

            while (_inventoryService.IsLoading)
            {
                TimeSpan elapsedTime = DateTime.Now - start;
                if (elapsedTime > timeout)
                {
                    throw new Exception(
                        String.Format(ixleVanCommonStrings.InventoryItemWasNotFound, 
                        dto.SelectedHostNodeDTO.Name));
                }
                Thread.Sleep(5000);
            }
        }

        
        /// <summary>
        /// Any failure before the task is built goes to the client as an error message and ends the
        /// deployment, with no status entry created. After that, a status entry is registered under
        /// the task ID and the handlers are attached. The outcome is checked as soon as Start
        /// returns. On success the appliance record is saved and the Linux file-level restore
        /// option is set when requested, then completion is reported and the inventory is
        /// refreshed. If the task did not succeed, nothing after Start runs here, and the status
        /// entry keeps what the handlers last wrote.
        /// </summary>
        private void DeployVA(VADeploymentDTO dto)
        {
            string hostName;
            try
            {
                hostName = dto.SelectedHostNodeDTO.Name;

                _clientManager.OnVaProgressMessage(
                    new TaskStateChangeEventArgs(ixleVanCommonStrings.VADeploymentWizard, dto.ID, 0));

                WaitForInventory(dto);

                // Replaces the host passed in with the cached inventory object that has the same
                // reference ID and connection name. Null means the host is not in the loaded
                // inventory.
                dto.SelectedHostNodeDTO =
                    Domain.Inventory.InventoryCache.Get().FindHostByMoRefIdAndConnectionName(
                        dto.SelectedHostNodeDTO.VirtualizationObjectRefID, dto.SelectedHostNodeDTO.ConnectionName);

                if (dto.SelectedHostNodeDTO == null)
                {
                    throw new Exception(String.Format(
                        ixleVanCommonStrings.InventoryItemWasNotFound, hostName));
                }
            }
            catch (Exception ex)
            {
                _clientManager.OnVaProgressMessage(new TaskStateChangeEventArgs(ixleVanCommonStrings.VADeploymentWizard, dto.ID, ex.Message));
                return;
            }

            var webServiceConnectionDto = 
                Domain.Connection.ConnectionCache.Get().FindByConnectionName(dto.SelectedHostNodeDTO.ConnectionName);

            var task = new DeployVATask(dto, webServiceConnectionDto, 
                _dependencyManagers, _inventoryService.IsCacheLoading);

            if (!dto.DownloadFile)
            {
                DeployedOVAFileName = Path.GetFileName(dto.FileLocation);
            }

            var deploymentStatusDto = new DeploymentStatusDTO();
            lock (_lockObject)
            {
                deploymentStatusDto.ID = task.TaskID;
                deploymentStatusDto.Status = task.State;
                deploymentStatusDto.LastUpdate = DateTime.Now;
                // If an entry with this task ID already exists, it is kept and the new status
                // object is not stored.
                if (!_deploymentStatus.ContainsKey(deploymentStatusDto.ID))
                {
                    _deploymentStatus.Add(deploymentStatusDto.ID, deploymentStatusDto);
                }
            }
            // The handlers are attached before Start, so progress and errors raised while the task
            // runs reach the status entry.
            task.OnProgressChanged += VaDeployment_OnProgressChanged;
            task.OnError += VaDeployment_OnError;
            task.Start();

            var error = string.Empty;

            if (task.State == "success")
            {
                DeployedOVAFileName = task.DownloadedOVAFileName;
                var eventArgs = new TaskStateChangeEventArgs(ixleVanCommonStrings.VADSavingConfig, dto.ID, 0);
                _clientManager.OnVaProgressMessage(eventArgs);

                // The first connection is marked changed before Save, which then marks the
                // appliance itself changed.
                task.Result.VAConnections[0].MarkChanged();
                error = Save(task.Result);

                if (string.IsNullOrEmpty(error))
                {
                    if (dto.UseVAForFLR)
                    {
                        // Points Linux file-level restore at the new appliance's UUID and writes
                        // the options to the database before completion is reported.
                        var configOptionsLinuxFlrDto =
                            new ConfigOptionsLinuxFLRDTO(task.Result.VirtualApplianceUUID);
                        _configOptionsService.SaveConfigOptions(configOptionsLinuxFlrDto);
                        _configOptionsService.SaveConfigOptionsToDB();

                        eventArgs = new TaskStateChangeEventArgs(ixleVanCommonStrings.VADSavingConfig, 
                            dto.ID, 50);
                        _clientManager.OnVaProgressMessage(eventArgs);
                    }

                    eventArgs = new TaskStateChangeEventArgs(ixleVanCommonStrings.VADSavingConfig, dto.ID, 100);
                    _clientManager.OnVaProgressMessage(eventArgs);

                    eventArgs = new TaskStateChangeEventArgs(ixleVanCommonStrings.VADCompleted, dto.ID, 100);
                    eventArgs.Completed = true;
                    _clientManager.OnVaProgressMessage(eventArgs);
                    // Refreshed only after a successful save, so the new VM appears in the
                    // inventory.
                    _inventoryService.RefreshInventory();
                }
                else
                {
                    eventArgs = new TaskStateChangeEventArgs(ixleVanCommonStrings.VADFailed, dto.ID, error);
                    eventArgs.Completed = true;
                    _clientManager.OnVaProgressMessage(eventArgs);
                }
                
                // Status becomes "Completed" whether the save succeeded or failed, and
                // ErrorMessage carries the save error, if any. The object's ID field is
                // overwritten with the deployment's ID, while the dictionary key stays the task ID
                // registered earlier.
                lock (_lockObject)
                {
                    deploymentStatusDto.ID = eventArgs.TaskID;
                    deploymentStatusDto.Status = "Completed";
                    deploymentStatusDto.LastUpdate = DateTime.Now;
                    deploymentStatusDto.Progress = eventArgs.Progress;
                    deploymentStatusDto.Task = eventArgs.Task;
                    deploymentStatusDto.ErrorMessage = eventArgs.Error;
                }
            }
        }

        /// <summary>
        /// The sender is cast to DeployVATask, so this handler must only be attached to deployment
        /// tasks. It records the error with progress reset to 0 and then forwards the message to
        /// the client.
        /// </summary>
        private void VaDeployment_OnError(object sender, TaskErrorEventArgs e)
        {
            Logger.Get().WriteDebug("DeployVA:Error:" + e.TaskName + ":" + e.Message);

            lock (_lockObject)
            {
                DeploymentStatusDTO deploymentStatusDto;
                _deploymentStatus.TryGetValue(((DeployVATask)sender).TaskID, out deploymentStatusDto);
                if (deploymentStatusDto != null)
                {
                    deploymentStatusDto.Status = ((DeployVATask)sender).State;
                    deploymentStatusDto.ErrorMessage = e.Message;
                    deploymentStatusDto.Task = e.TaskName;
                    deploymentStatusDto.Progress = 0;
                    deploymentStatusDto.LastUpdate = DateTime.Now;
                }
            }
            
            _clientManager.OnVaProgressMessage(new TaskStateChangeEventArgs(e.TaskName, ((DeployVATask)sender).TaskID,
                                                                            e.Message));
        }

        /// <summary>
        /// Records the task's current state, step name and progress value on its entry, then
        /// forwards the same progress to the client.
        /// </summary>
        private void VaDeployment_OnProgressChanged(object sender, ProgressEventArgs e)
        {
            Logger.Get().WriteDebug("DeployVA:Progress:" + e.TaskName + ":" + e.Value);

            lock (_lockObject)
            {
                DeploymentStatusDTO deploymentStatusDto;
                _deploymentStatus.TryGetValue(((DeployVATask)sender).TaskID, out deploymentStatusDto);
                if (deploymentStatusDto != null)
                {
                    deploymentStatusDto.Status = ((DeployVATask)sender).State;
                    deploymentStatusDto.Task = e.TaskName;
                    deploymentStatusDto.Progress = e.Value;
                    deploymentStatusDto.LastUpdate = DateTime.Now;
                }
            }

            _clientManager.OnVaProgressMessage(new TaskStateChangeEventArgs(e.TaskName, ((DeployVATask)sender).TaskID, e.Value));
        }
        #endregion


        /// <summary>
        /// The host is re-resolved from the inventory cache on the calling thread before the work
        /// is queued. Unlike deployment, there is no wait for the inventory to finish loading.
        /// </summary>
        public void ReconfigVirtualAppliance(VADeploymentDTO dto)
        {
            dto.SelectedHostNodeDTO =
                Domain.Inventory.InventoryCache.Get().FindHostByMoRefIdAndConnectionName(
                    dto.SelectedHostNodeDTO.VirtualizationObjectRefID, dto.SelectedHostNodeDTO.ConnectionName);

            ThreadPool.QueueUserWorkItem(a => ReconfigVA(dto));
        }


        /// <summary>
        /// Unlike DeployVA, the status entry is stored with the indexer, so an older entry with the
        /// same task ID is replaced. The error reported at completion is read from the status
        /// entry, where VaReconfig_OnError wrote it. A changed root password is saved only when the
        /// task succeeded.
        /// </summary>
        private void ReconfigVA(VADeploymentDTO dto)
        {
            WebServiceConnectionDTO webServiceConnectionDto = Domain.Connection.ConnectionCache.Get().FindByConnectionName(dto.SelectedHostNodeDTO.ConnectionName);
            var task = new VAReconfigTask(dto, webServiceConnectionDto, _dependencyManagers);

            var deploymentStatusDto = new DeploymentStatusDTO();

            lock (_lockObject)
            {
                deploymentStatusDto.ID = task.TaskID;
                deploymentStatusDto.Status = task.State;
                deploymentStatusDto.LastUpdate = DateTime.Now;
                _deploymentStatus[deploymentStatusDto.ID] = deploymentStatusDto;
            }
            task.OnProgressChanged += VaReconfig_OnProgressChanged;
            task.OnError += VaReconfig_OnError;
            task.Start();

            string reconfigError;
            lock (_lockObject)
            {
                reconfigError = deploymentStatusDto.ErrorMessage;
            }
            // For example, a successful task reports completion at 100 percent, and a failed one
            // reports the last error recorded by the error handler.
            var eventArgs = task.State == "success"
                ? new TaskStateChangeEventArgs(ixleVanCommonStrings.VAReconfigComplete, dto.ID, 100)
                : new TaskStateChangeEventArgs(ixleVanCommonStrings.VAReconfigComplete, dto.ID, reconfigError);
            eventArgs.Completed = true;
            _clientManager.OnVaProgressMessage(eventArgs);

            if (task.State == "success" &&
                dto.OriginalPassword != dto.Password)
            {
                // Only the root password of the stored record changes. Save's duplicate check
                // finds the record by UUID and keeps it as the one written.
                var va = GetVirtualApplianceById(dto.ID);
                va.RootPassword = dto.Password;
                Save(va);
            }
            lock (_lockObject)
            {
                deploymentStatusDto.ID = eventArgs.TaskID;
                deploymentStatusDto.Status = "Completed";
                deploymentStatusDto.LastUpdate = DateTime.Now;
                deploymentStatusDto.Progress = eventArgs.Progress;
                deploymentStatusDto.Task = eventArgs.Task;
                deploymentStatusDto.ErrorMessage = eventArgs.Error;
                // This check runs after the ID field has been set to the reconfiguration's ID.
                // When that ID differs from the task ID, the same object is also stored under it
                // and can be found by either key.
                if (!_deploymentStatus.ContainsKey(deploymentStatusDto.ID))
                {
                    _deploymentStatus.Add(deploymentStatusDto.ID, deploymentStatusDto);
                }
            }
        }

        /// <summary>
        /// Reconfiguration counterpart of VaDeployment_OnError; the sender is cast to
        /// VAReconfigTask.
        /// </summary>
        private void VaReconfig_OnError(object sender, TaskErrorEventArgs e)
        {
            Logger.Get().WriteDebug("ReconfigVA:Error:" + e.TaskName + ":" + e.Message);

            lock (_lockObject)
            {
                DeploymentStatusDTO deploymentStatusDto;
                _deploymentStatus.TryGetValue(((VAReconfigTask)sender).TaskID, out deploymentStatusDto);
                if (deploymentStatusDto != null)
                {
                    deploymentStatusDto.Status = ((VAReconfigTask)sender).State;
                    deploymentStatusDto.ErrorMessage = e.Message;
                    deploymentStatusDto.Task = e.TaskName;
                    deploymentStatusDto.Progress = 0;
                    deploymentStatusDto.LastUpdate = DateTime.Now;
                }
            }
            
            _clientManager.OnVaProgressMessage(new TaskStateChangeEventArgs(e.TaskName, ((VAReconfigTask)sender).TaskID,
                                                                            e.Message));
        }

        /// <summary>
        /// Reconfiguration counterpart of VaDeployment_OnProgressChanged; the sender is cast to
        /// VAReconfigTask.
        /// </summary>
        private void VaReconfig_OnProgressChanged(object sender, ProgressEventArgs e)
        {
            Logger.Get().WriteDebug("ReconfigVA:Progress:" + e.TaskName + ":" + e.Value);

            lock (_lockObject)
            {
                DeploymentStatusDTO deploymentStatusDto;
                _deploymentStatus.TryGetValue(((VAReconfigTask)sender).TaskID, out deploymentStatusDto);
                if (deploymentStatusDto != null)
                {
                    deploymentStatusDto.Status = ((VAReconfigTask)sender).State;
                    deploymentStatusDto.Task = e.TaskName;
                    deploymentStatusDto.Progress = e.Value;
                    deploymentStatusDto.LastUpdate = DateTime.Now;
                }
            }

            _clientManager.OnVaProgressMessage(new TaskStateChangeEventArgs(e.TaskName, ((VAReconfigTask)sender).TaskID, e.Value));
        }
        

        #region Helper Methods

        /// <summary>
        /// Returns the stored record on the host with the same appliance UUID, or null. When there
        /// are several, the first is returned. First throws when there is no match, and the catch
        /// turns that into null.
        /// </summary>
        private VirtualApplianceDTO CheckForDuplicateVirtualAppliance(string hostName, VirtualApplianceDTO vaDTO)
        {
            List<VirtualApplianceDTO> vaDTOs = _virtualApplianceDataManager.GetAllVirtualAppliancesByHostName(hostName);

            if (vaDTOs.Count.Equals(0))
            {
                return null;
            }

            //find the virtual appliance we just added
            try
            {
                return vaDTOs.Where(x => x.VirtualApplianceUUID == vaDTO.VirtualApplianceUUID).First();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Injected through the constructor and never reassigned.
        /// </summary>
        private readonly IVirtualApplianceDataManager _virtualApplianceDataManager;
        private readonly IInventoryService _inventoryService;
        private readonly IConfigurationOptionsService _configOptionsService;
        private readonly IClientManager _clientManager;
        private readonly IVirtualApplianceMonitor _virtualApplianceMonitor;
        private readonly IDatastoreMonitor _datastoreMonitor;
        private readonly IDependencyManagers _dependencyManagers;


        /// <summary>
        /// Looks up the host from the first connection, then its web service connection, then the
        /// VM, and returns quietly if any of them is missing. A VM that is powered on is first
        /// powered off; a failure there is only logged, and deletion goes ahead. The destroy step
        /// throws TaskFailedException on a timeout or an error. Its caller in
        /// RemoveVirtualAppliances logs the exception. The inventory is refreshed only after the
        /// destroy step succeeds.
        /// </summary>
        private void DeleteVirtualAppliance(VirtualApplianceDTO dto)
        {
            var taskFailed = false;
            TaskErrorEventArgs errorArgs = null;
            // One event serves both steps. It is reset before each Start so that a signal left
            // from power-off cannot release the destroy wait early.
            var waitForReady = new System.Threading.ManualResetEvent(false);

            HostSystemNodeDTO host = _inventoryService.GetHostSytemNodeByHostName(dto.VAConnections[0].HostName);
            if (host == null)
            {
                return;
            }

            WebServiceConnectionDTO webServiceConnectionDTO = _inventoryService.GetConnectionByName(host.ConnectionName);
            if (webServiceConnectionDTO == null)
            {
                return;
            }
            VirtualMachineNodeDTO node = VirtualizationAccess.VirtualMachineManager(webServiceConnectionDTO)
                .GetVirtualMachineByUUID(dto.VirtualApplianceUUID);
            if (node == null)
            {
                return;
            }

            if (node.PowerState == PowerStateTypes.poweredOn)
            {
                //power Off the VM
                using (var monitor = VirtualizationAccess.VirtualMachineManager(webServiceConnectionDTO)
                    .PowerOffByUUID(dto.VirtualApplianceUUID))
                {
                    //wait
                    monitor.OnError += (sender, e) =>
                                           {
                                               // Written on the monitor's callback thread and read
                                               // only after WaitOne returns.
                                               taskFailed = true;
                                               errorArgs = e;
                                               Logger.Get().WriteWarning("VirtualApplianceService : PowerOff VA -> Error encountered, Reason: {0}",
                                                   e.Message);
                                               // The waiting thread is released on an error as well
                                               // as on completion, and taskFailed tells the two
                                               // apart.
                                               waitForReady.Set();
                                           };
                    monitor.OnCompleted += ((sender, e) => waitForReady.Set());
                    waitForReady.Reset();

                    monitor.Start();

                    // Each step waits at most one minute, and a timeout throws instead of
                    // continuing.
                    if (!waitForReady.WaitOne(new TimeSpan(0, 1, 0)))
                    {
                        throw new Vmware.Exceptions.TaskFailedException(
                            "VirtualApplianceService : PowerOff VA -> Time out.");
                    }

                    // A failed power-off is only logged, so the destroy step below is still tried.
                    if (taskFailed)
                    {
                        Logger.Get().WriteError("VAS remove VA exception Task: {0}",
                            errorArgs.Message);
                    }

                }
            }
            //Destory the VM
            taskFailed = false;
            // taskFailed was cleared just before this step, so a power-off error does not count as
            // a destroy failure.
            using (var monitor = VirtualizationAccess.VirtualMachineManager(webServiceConnectionDTO).DestoryVMByUUID(dto.VirtualApplianceUUID))
            {
                //wait
                monitor.OnError += (sender, e) =>
                                       {
                                           taskFailed = true;
                                           errorArgs = e;
                                           Logger.Get().WriteWarning("VirtualApplianceService : Delete VA -> Error encountered, Reason: {0}",
                                               e.Message);
                                           waitForReady.Set();
                                       };
                monitor.OnCompleted += ((sender, e) => waitForReady.Set());
                waitForReady.Reset();

                monitor.Start();

                if (!waitForReady.WaitOne(new TimeSpan(0, 1, 0)))
                {
                    throw new Vmware.Exceptions.TaskFailedException(
                        "VirtualApplianceService : Delete VA -> Time out.");
                }

                if (taskFailed)
                {
                    // Unlike power-off, a destroy error is thrown, so the inventory refresh below
                    // is skipped.
                    throw new Vmware.Exceptions.TaskFailedException(errorArgs.Message);
                }
            }
            // Reached only after the destroy finished without error, so the removed VM drops out
            // of the inventory.
            _inventoryService.RefreshInventory();
        }
        #endregion
    }
}
