/*
 * Exposes virtual-infrastructure backup, replication and restore operations as a WCF service
 * (reentrant) that maps caller types to facade DTOs and back. Four providers, created once in the
 * constructor, handle connections, inventory, jobs and repositories, and each operation reads from
 * them. The three Add*JobTemplate operations look up the inventory, credentials and storage
 * objects, check them, fill a job template DTO, save it through the job provider and optionally
 * run it at once. Public operations, directly or through a private helper, log entry and exit in a
 * finally block and turn any exception into a SOAP fault through SoapErrorHandler.ThrowSoap. The
 * schedule builders set up Schedule values that the job operations later convert with
 * DescriptorMapper.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Gurock.SmartInspect;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Common.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Replication;
using Zalvitec.ixleVan.Facade.Scheduling;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.Logging;
using ixleVan.API.Services.Common;
using ixleVan.API.Services.ConnectionService;
using ixleVan.API.Services.InventoryService;
using ixleVan.API.Services.JobService;
using ixleVan.API.Services.Mapping;
using ixleVan.API.Services.Mapping.NonDTO;
using ixleVan.API.Types.Common;
using ixleVan.API.Types.Inventory;
using ixleVan.API.Types.Job;
using ixleVan.API.Types.Storage;
using BackupFlags = ixleVan.API.Types.Job.BackupFlags;
using DiskMapping = ixleVan.API.Types.Common.DiskMapping;
using Network = ixleVan.API.Types.Common.Network;
using NetworkMapping = ixleVan.API.Types.Common.NetworkMapping;

namespace ixleVan.API
{
	/// <summary>
	/// Implementation of the IVApiService interface
	/// </summary>
	[ServiceBehavior(ConcurrencyMode = ConcurrencyMode.Reentrant)]
	public class VApiService : IVApiService
	{
		/// <summary>
		/// These provider references are the only per-instance state; they are set in the
		/// constructor and then only read by the operations below.
		/// </summary>
		readonly IConnectionProvider _connectionService;
		readonly IInventoryProvider _inventoryService;
		readonly IJobProvider _jobService;
		readonly IRepositoryProvider _repositoryService;

		/// <summary>
		/// Builds all four providers from one new ServiceFactory; this runs outside the SOAP error
		/// handling, so a provider that fails to construct surfaces as a plain exception rather
		/// than a fault.
		/// </summary>
		public VApiService()
		{
			ServiceFactory factory = new ServiceFactory();
			_connectionService = factory.CreateConnectionService();
			_inventoryService = factory.CreateInventoryService();
			_jobService = factory.CreateJobService();
			_repositoryService = factory.CreateRepositoryService();
		}

		#region IVApiService Members

		/// <summary>
		/// Creates and saves a backup template for an inventory node and returns its new id. The
		/// node, its credentials and the repository are resolved first; any one missing aborts the
		/// call before anything is saved.
		/// </summary>
		public Guid AddBackupJobTemplate(string jobName, string description,
			string inventoryNodeMoRefIdToBackup,
			string[] excludedVmUuids,
			HardDisk[] includedDisks,
			Guid repositoryId,
			Schedule schedule,
			BackupFlags backupFlags,
			int retentionPolicySavePoints,
			SpaceSavingTechnologyType spaceSavingTechnologyType,
			int spaceSavingCountThreshold,
			int spaceSavingPercentSizeThreshold,
			string[] emailNotifications,
			bool runJobNow,
			TransportConfiguration[] transportConfiguration
			)
		{
			// EnterMethod runs before the try, so a logging failure here is not turned into a SOAP
			// fault and LeaveMethod is not called for it.
			EnterMethod("AddBackupJobTemplate");
			// Stays Guid.Empty unless the save below succeeds; that is the value returned when an
			// exception has been turned into a fault.
			Guid outgoingJobTemplateId = Guid.Empty;
			try
			{
				// The node is found by its moRef id alone, with no connection name, unlike the
				// host lookups elsewhere in this class.
				InventoryNodeDTO foundVirtualCenter =
					_inventoryService.FindNodeInInventory(inventoryNodeMoRefIdToBackup);

				if (foundVirtualCenter == null)
				{
					throw new ArgumentException(
						string.Format("The inventory node with moRefId {0} was not found.",
						              inventoryNodeMoRefIdToBackup));
				}

				// Credentials are matched by the node's connection name; the connection's ID and
				// Host later become the template's inventory source id and name.
				WebServiceConnectionDTO webServiceConnection =
					_connectionService.SearchForCredentials(foundVirtualCenter.ConnectionName);

				if (webServiceConnection == null)
				{
					throw new Services.ConnectionService.ConnectionException(
						string.Format("Unable to find credentials for inventory node {0}.",
						              foundVirtualCenter.Name));
				}

				// The repository must exist by id; it becomes the single entry in the template's
				// IncludedRepositories.
				RepositoryDTO repository = _repositoryService.GetByID(repositoryId);

				if (repository == null)
				{
					throw new ArgumentException(
						string.Format("The repository with id {0} was not found.", repositoryId));
				}

				// A null or empty array yields an empty list rather than null, so the template
				// always carries a list of excluded VMs.
				List<string> excludedVMGuids = new List<string>();
				if (excludedVmUuids != null && excludedVmUuids.Length > 0)
				{
					excludedVMGuids.AddRange(excludedVmUuids);
				}

				// Only each disk's Index is kept: disks with indexes 0 and 2 give the list [0, 2].
				// These indexes match the ones produced by GetDisksIncludedUnderInventoryEntity.
				List<int> includedDisksMo = new List<int>();

				if (includedDisks != null && includedDisks.Length > 0)
				{
					foreach (HardDisk disk in includedDisks)
					{
						includedDisksMo.Add(disk.Index);
					}
				}

				// As with exclusions, a missing notification array becomes an empty list.
				List<string> notifications = new List<string>();
				if (emailNotifications != null && emailNotifications.Length > 0)
				{
					notifications.AddRange(emailNotifications);
				}

				// Only the first transport configuration is used; extra entries are ignored, and
				// none at all means a default one with AutoSelectTransport set.
				TransportConfiguration transportConfig =
					transportConfiguration != null && transportConfiguration.Length > 0 ? transportConfiguration[0]
					 : new TransportConfiguration
					   {
					   	AutoSelectTransport = true
					   };

				// The id comes from Guid.NewGuid here and is what the caller gets back. Flags and
				// the space-saving type are converted by enum member name, so a name absent in the
				// target enum makes Enum.Parse throw. A zero for retention, count threshold or
				// percent threshold picks 7, 6 or 50; for example retention 0 gives 7 while
				// retention 10 stays 10.
				BackupJobTemplateDTO backupJobTemplateDTO = new BackupJobTemplateDTO(Guid.NewGuid())
				                                            {
				                                            	CreatedDate = DateTime.Now,
				                                            	Name = jobName,
				                                            	Description = description,
				                                            	ExcludedVms = excludedVMGuids,
				                                            	InventoryNodeVirtualizationObjectId =
				                                            		foundVirtualCenter.VirtualizationObjectRefID,
				                                            	InventoryNodeName = foundVirtualCenter.Name,
				                                            	InventorySourceId = webServiceConnection.ID,
				                                            	InventorySourceName = webServiceConnection.Host,
				                                            	Flags =
				                                            		(Zalvitec.ixleVan.Facade.Jobs.BackupFlagTypes)
				                                            		Enum.Parse(typeof (Zalvitec.ixleVan.Facade.Jobs.BackupFlagTypes), backupFlags.ToString()),
				                                            	SpaceSavingTechnologyTypes =
				                                            		(Zalvitec.ixleVan.Facade.Jobs.SpaceSavingTechnologyTypes)
				                                            		Enum.Parse(typeof (SpaceSavingTechnologyType), spaceSavingTechnologyType.ToString
				                                            		                                               	()),
				                                            	IncludedDisks = includedDisksMo,
				                                            	BackupGroupId = Guid.Empty,
				                                            	IncludedRepositories = new List<RepositoryDTO> {repository},
				                                            	RetentionPolicySavePoints = retentionPolicySavePoints == 0 ? 7 : retentionPolicySavePoints,
				                                            	SpaceSavingCountThreshold = spaceSavingCountThreshold == 0 ? 6 : spaceSavingCountThreshold,
				                                            	SpaceSavingPercentSizeThreshold = spaceSavingPercentSizeThreshold == 0 ? 50 : spaceSavingPercentSizeThreshold,
				                                            	RecurrenceSchedule = DescriptorMapper.ToDTO<RecurrenceDTO>(schedule),
				                                            	NotificationList = notifications,
				                                            	JobAction = JobActionTypes.CreateSavePoint,
				                                            	TransportConfiguration = TransportConfigurationDTOMapper.ToDTO(transportConfig)
				                                            };

				WriteDebug("BackupJobTemplateDTO created");

				// The template is saved before it may be run, so RunJobTemplateNow can find it by
				// id.
				_jobService.SaveJobTemplate(backupJobTemplateDTO);

				WriteDebug("Saved");

				// Set only after the save returns, so a failed save still returns Guid.Empty.
				outgoingJobTemplateId = backupJobTemplateDTO.ID;

				// If the immediate run fails, the template is already saved; the error still
				// reaches the caller as a SOAP fault.
				if (runJobNow)
				{
					_jobService.RunJobTemplateNow(outgoingJobTemplateId);
				}

				WriteDebug("OK");
			}
			catch (Exception e)
			{
				// The exception is logged before conversion so the full detail stays in the logs
				// while the fault carries only the message.
				LogException(e);
				SoapErrorHandler.ThrowSoap("Unable to add backup job template, Reason: " + e.Message);
			}
			finally
			{
				// Runs on success and on fault, keeping every EnterMethod paired with a
				// LeaveMethod.
				LeaveMethod("AddBackupJobTemplate");
			}
			return outgoingJobTemplateId;
		}

		/// <summary>
		/// Creates a replication template from a source VM to a target host, checks host
		/// compatibility and the caller's network and disk mappings, saves it and returns its id.
		/// </summary>
		public Guid AddReplicationJobTemplate(
			string jobName,
			string description,
			string sourceVmUuid,
			string targetHostMoRefId,
			string targetHostConnectionName,
			string replicaVmName,
			string primaryTargetDatastoreUuid,
			string[] emailNotifications,
			ReplicationTypes type,
			NetworkMapping[] networkMappings,
			DiskMapping[] diskMappings,
			ReplicationTransportPriority[] transportPriority,
			Schedule schedule,
			ReplicationFlags replicationFlags,
			bool runJobNow)
		{
			// The stopwatch covers the whole call; its elapsed seconds are written in the outer
			// finally whether the call succeeds or faults.
			Stopwatch watch = Stopwatch.StartNew();
			try
			{
				// Inside the outer try, so the outer finally logs the elapsed time and LeaveMethod
				// even when EnterMethod itself throws.
				EnterMethod("AddReplicationJob");
				// Remains Guid.Empty until the template is saved and, if asked, run.
				Guid outgoingJobTemplateId = Guid.Empty;
				try
				{
					// The source VM must be in inventory by uuid; its connection name and
					// moRef-based ids feed the template.
					VirtualMachineNodeDTO sourceVirtualMachine = _inventoryService.GetVirtualMachineByUuid(sourceVmUuid);
					if (sourceVirtualMachine == null)
					{
						throw new ArgumentException(
							string.Format("Unable to find the virtual machine with uuid {0}.", sourceVmUuid));
					}

					// locate target host
					HostSystemNodeDTO targetHost = _inventoryService.FindHostByMoRefIdAndConnectionName(targetHostMoRefId, targetHostConnectionName);

					// The target host must be found by moRef id within the given connection.
					if (targetHost == null)
					{
						throw new ArgumentException(
							string.Format("Host morefid {0} could not be found.", targetHostMoRefId));
					}

					// sanity check target host and source host versions
					ValidateHosts(sourceVmUuid, targetHost);

					// The template is filled property by property below; its id is read only after
					// it is saved.
					ReplicationJobTemplateDTO replicationJobTemplate = new ReplicationJobTemplateDTO();

					WebServiceConnectionDTO sourceConnection =
						_connectionService.SearchForCredentials(sourceVirtualMachine.ConnectionName);

					// Host credentials are searched by the target host's name and vCenter
					// credentials by its connection name; either may be absent.
					HostConnectionDTO targetHostConnection =
						_connectionService.SearchForHostCredentials(targetHost.Name);

					VcConnectionDTO targetVcConnection =
						_connectionService.SearchForVcCredentials(targetHost.ConnectionName);

					// The source VM's name and virtualization object id identify what is
					// replicated.
					replicationJobTemplate.CreatedDate = DateTime.Now;
					replicationJobTemplate.Name = jobName;
					replicationJobTemplate.Description = description;
					replicationJobTemplate.InventoryNodeVirtualizationObjectId =
						sourceVirtualMachine.VirtualizationObjectRefID;
					replicationJobTemplate.InventoryNodeName = sourceVirtualMachine.Name;
					// Without a replica name, the source VM's name gets a suffix: a VM named
					// "web01" gives "web01_Replica".
					replicationJobTemplate.ReplicaTemplateName = string.IsNullOrEmpty(replicaVmName)
						                                             ? sourceVirtualMachine.Name + "_Replica"
						                                             : replicaVmName;
					// The source connection comes from the VM's connection name and its ID is
					// stored as the source of the replica.
					replicationJobTemplate.SourceConnectionId = sourceConnection.ID;
					// The vCenter connection id is set only when one was found; the host
					// connection id falls back to Guid.Empty.
					if (targetVcConnection != null) replicationJobTemplate.TargetVcConnectionId = targetVcConnection.ID;
					replicationJobTemplate.TargetHostConnectionId = targetHostConnection == null ? Guid.Empty : targetHostConnection.ID;
					replicationJobTemplate.SourceVirtualMachineUuid = sourceVmUuid;
					replicationJobTemplate.TargetHostMoRefId = targetHostMoRefId;
					// Both enums are converted by member name, so each name passed in must also
					// exist in the facade enum or Enum.Parse throws.
					replicationJobTemplate.ReplicationTechnologyType =
						(ReplicationTechnologyTypes) Enum.Parse(typeof (ReplicationTypes), type.ToString());
					replicationJobTemplate.Flags =
						(ReplicationFlagTypes) Enum.Parse(typeof (ReplicationFlags), replicationFlags.ToString());
					replicationJobTemplate.RecurrenceSchedule = DescriptorMapper.ToDTO<RecurrenceDTO>(schedule);
					replicationJobTemplate.JobAction = JobActionTypes.CreateSavePoint;
					// The notification list is left untouched when no addresses are given.
					if (emailNotifications != null && emailNotifications.Length > 0)
					{
						replicationJobTemplate.NotificationList =
							new List<string>(emailNotifications);
					}
					// Turns the caller's transport priorities into a ranked failover list, or a
					// default pair when none are given.
					replicationJobTemplate.TransportFailoverList =
						MapReplicationTransports(transportPriority);

					// The source VM's configuration, fetched with the source credentials, supplies
					// the adapters and disks that the mappings are checked against.
					IVirtualMachineConfig sourceVMConfig =
						_inventoryService.GetVirtualMachineConfiguration(sourceVmUuid, sourceConnection);

					// True only when a datastore UUID was given and the target host has a
					// datastore with it.
					bool priDatastoreExists = !string.IsNullOrEmpty(primaryTargetDatastoreUuid) &&
					                          targetHost.Datastores.Exists(
					                          	d => d.UUID == primaryTargetDatastoreUuid);

					// An unknown or empty UUID falls back to the host's first datastore.
					replicationJobTemplate.PrimaryTargetDatastoreUuid = priDatastoreExists
						                                                    ? primaryTargetDatastoreUuid
						                                                    : targetHost.Datastores.FirstOrDefault().
						                                                    	UUID;

					// The host's networks are what network mappings may name as targets.
					List<NetworkDTO> incomingMoNetworks = targetHost.Networks;
					List<VirtualMachineAdapter> vmAdapters = sourceVMConfig.GetAdapters();

					// Explicit mappings are checked against the VM's adapters and the host's
					// networks; with none given, every adapter is mapped to the host's first
					// network.
					List<ReplicationNetworkMapping> netMappings =
						MapReplicationNetworks(vmAdapters, incomingMoNetworks, networkMappings);

					replicationJobTemplate.NetworkMappings = netMappings;

					List<VirtualMachineDisk> vmDisks = sourceVMConfig.GetDisks();
					List<DatastoreDTO> incomingDataStores = targetHost.Datastores;
					// Disks follow the same rule as networks: explicit mappings are checked,
					// otherwise every disk goes to the host's first datastore.
					List<ReplicationDiskMapping> diskMaps = MapReplicationDisks(vmDisks, incomingDataStores, diskMappings);
					replicationJobTemplate.DiskMappings = diskMaps;

					WriteDebug("ReplicationJobTemplateDTO created");

					// The template gets its id through the save, which the run call and the return
					// value below rely on.
					_jobService.SaveJobTemplate(replicationJobTemplate);

					WriteDebug("Saved");

					if (runJobNow)
					{
						_jobService.RunJobTemplateNow(replicationJobTemplate.ID);
					}

					WriteDebug("OK");
					// Assigned after the optional run, so if running fails the caller gets a fault
					// even though the template was saved.
					outgoingJobTemplateId = replicationJobTemplate.ID;
				}
				catch (Exception e)
				{
					LogException(e);
					SoapErrorHandler.ThrowSoap("Unable to AddReplicationJob: " + e.Message);
				}
				// Returned from inside the inner try; the outer finally still runs after this
				// value is chosen.
				return outgoingJobTemplateId;
			}
			finally
			{
				// Elapsed time is logged in seconds as a debug message.
				watch.Stop();
				WriteDebug("Method took # of seconds: " + watch.Elapsed.TotalSeconds);
				LeaveMethod("AddReplicationJob");
			}
		}

		/// <summary>
		/// Creates a restore template that puts a save point back onto a target host, with per-disk
		/// datastores and per-adapter networks, and returns its id.
		/// </summary>
		public Guid AddRestoreJobTemplate(
			string name,
			string description,
			string restoreAsVirtualMachineName,
			string targetHostMoRefId,
			string targetHostConnectionName,
			string primaryTargetDatastoreUuid,
			string[] emailNotifications,

			Guid savePointId,
			DiskMapping[] hardDiskToDatastoreMappings,
			NetworkMapping[] adapterNetworkMappings,
			Schedule schedule,
			RestoreFlags restoreFlags,
			bool runJobNow,
			TransportConfiguration[] transportConfiguration

			)
		{
			// As in the backup operation, EnterMethod runs before the try block.
			EnterMethod("AddRestoreJobTemplate");
			Guid outgoingJobTemplateId = Guid.Empty;
			try
			{
				// find an available repository
				SavePointDTO foundSavepoint = _repositoryService.GetSavePoint(savePointId);
				// A save point id that isn't found stops the call before any repository or host
				// lookup.
				if (foundSavepoint == null)
				{
					throw new ArgumentException(
						string.Format("Unable to find the savepoint with id {0}", savePointId));
				}

				// The repository is found by scanning every repository for the save point's
				// RepositoryID; the error message uses the save point's repository name.
				RepositoryDTO repository =
					_repositoryService.GetAll().Where(repo => repo.ID == foundSavepoint.RepositoryID).FirstOrDefault();
				if (repository == null)
				{
					throw new ArgumentException(
						string.Format("Unable to find the repository named {0}",
						              foundSavepoint.RepositoryName));
				}

				// Disks and adapters stay null unless the save point is a virtual one.
				List<VirtualMachineDisk> sourceVMDisks = null;

				List<VirtualMachineAdapter> sourceVMAdapters = null;
				// Only a virtual save point carries a VM configuration; its disks and adapters
				// must both be readable or the call aborts.
				if (foundSavepoint is VirtualSavePointDTO)
				{
					// get virtual machine configuration
					IVirtualMachineConfig virtualMachineConfig =
						((VirtualSavePointDTO) foundSavepoint).VirtualMachineConfig;

					if (virtualMachineConfig == null)
					{
						throw new ArgumentException(
							string.Format("Unable to find the savepoint's virtualmachine configuration with id {0}", savePointId));
					}

					// get list of disks from virtual machine configuration
					sourceVMDisks = virtualMachineConfig.GetDisks();

					if (sourceVMDisks == null)
					{
						throw new ArgumentException(
							string.Format(
								"Unable to retrieve the disk configuration from the savepoint with id {0}",
								savePointId));
					}

					sourceVMAdapters = virtualMachineConfig.GetAdapters();
					if (sourceVMAdapters == null)
					{
						throw new ArgumentException(string.Format("Unable to retrieve the network adapter configuration from the savepoint with id {0}",
						                                          savePointId));
					}
				}

				// locate target host
				HostSystemNodeDTO targetHost = _inventoryService.FindHostByMoRefIdAndConnectionName(targetHostMoRefId, targetHostConnectionName);

				// The target host is looked up by moRef id within the given connection, as in the
				// replication operation.
				if (targetHost == null)
				{
					throw new ArgumentException(
						string.Format(
							"Host morefid {0} could not be found.", targetHostMoRefId));
				}

				// A host with no datastore list is rejected here, because the primary datastore
				// and per-disk placements are chosen from it.
				if (targetHost.Datastores == null)
				{
					throw new ArgumentException(
						string.Format(
							"No datastores could be found for the target host {0}", targetHost.Name));
				}

				// locate credential for target host
				WebServiceConnectionDTO restoreTargetConnection =
					_connectionService.SearchForCredentials(targetHost.ConnectionName);

				// Credentials are matched by the host's connection name and stored on the restore
				// save point as its connection.
				if (restoreTargetConnection == null)
				{
					throw new ArgumentException(
						string.Format(
							"Unable to find credentials for the target host {0}", targetHostMoRefId));
				}

				// A missing notification array becomes an empty list.
				List<string> notifications = new List<string>();
				if (emailNotifications != null && emailNotifications.Length > 0)
				{
					notifications.AddRange(emailNotifications);
				}

				// The template is built and saved only for a virtual save point; any other save
				// point passes the checks above but nothing is saved and Guid.Empty is returned.
				if (foundSavepoint is VirtualSavePointDTO)
				{
					// setup restore job
					RestoreSavePointDTO restoreSavePointDTO = new RestoreSavePointDTO();
					// The restore save point joins the save point, its repository, the target
					// connection and the target host.
					restoreSavePointDTO.SavePoint = ((VirtualSavePointDTO) foundSavepoint);
					restoreSavePointDTO.Repository = repository;
					restoreSavePointDTO.Connection = restoreTargetConnection;
					restoreSavePointDTO.RestoreTargetHost = targetHost;

					// An empty restore name keeps the save point's own machine name.
					if (string.IsNullOrEmpty(restoreAsVirtualMachineName))
					{
						restoreSavePointDTO.MachineName = foundSavepoint.MachineName;
					}
					else
					{
						restoreSavePointDTO.MachineName = restoreAsVirtualMachineName;
					}

					// True only when a datastore UUID was given and the target host has a
					// datastore with that UUID.
					bool secondaryDatastoreTargetExists = !string.IsNullOrEmpty(primaryTargetDatastoreUuid) &&
					                                      targetHost.Datastores.Exists(
					                                      	d => d.UUID == primaryTargetDatastoreUuid);

					// Uses the matching datastore when the UUID was found, otherwise the host's
					// first datastore; this result is also the fallback for disk placement.
					restoreSavePointDTO.PrimaryDatastore = !secondaryDatastoreTargetExists
						                                       ? targetHost.Datastores.FirstOrDefault()
						                                       : targetHost.Datastores.Find(
						                                       	d => d.UUID == primaryTargetDatastoreUuid);

					// Only disks named in the mappings are restored; a mapped disk whose datastore
					// UUID isn't on the host goes to the primary datastore chosen above.
					restoreSavePointDTO.RestoreDisks = CreateRestoreDisks(hardDiskToDatastoreMappings,
					                                                      targetHost.Datastores, sourceVMDisks,

					                                                      restoreSavePointDTO.PrimaryDatastore);

					// Each mapping must name a real adapter of the save point and a network on the
					// target host, or the whole call fails; no mappings means no adapters.
					restoreSavePointDTO.NetworkMapping = CreateRestoreNetworkMappings(adapterNetworkMappings,
					                                                                  targetHost.Networks, sourceVMAdapters);
                    // Same rule as the backup operation: the first configuration is used, or an
                    // auto-select default when none is given.
                    TransportConfiguration transportConfig =
                    transportConfiguration != null && transportConfiguration.Length > 0 ? transportConfiguration[0]
                     : new TransportConfiguration
                       {
                        AutoSelectTransport = true
                       };

					// setup restore job
					var restoreJobTemplateDTO = new RestoreJobTemplateDTO
					                            {
					                            	CreatedDate = DateTime.Now,
					                            	Name = name,
					                            	Description = description,
					                            	Flags =
					                            		(Zalvitec.ixleVan.Facade.Jobs.RestoreFlagTypes) Enum.Parse(
					                            		                                       	typeof (Zalvitec.ixleVan.Facade.Jobs.RestoreFlagTypes),
					                            		                                       	restoreFlags.ToString()),

					                            	RecurrenceSchedule = DescriptorMapper.ToDTO<RecurrenceDTO>(schedule),

					                            	SavePointSet = new RestoreSavePointSetDTO(),
					                            	JobAction = JobActionTypes.CreateSavePoint,
					                            	NotificationList = notifications,
                        TransportConfiguration = TransportConfigurationDTOMapper.ToDTO(transportConfig)
					                            };

					// The one restore save point becomes the only entry of the set created in the
					// template initializer.
					restoreJobTemplateDTO.SavePointSet.SavePoints.Add(restoreSavePointDTO);

					// Saving assigns the template the id that is returned and used for an
					// immediate run.
					_jobService.SaveJobTemplate(restoreJobTemplateDTO);

					WriteDebug("Saved");

					outgoingJobTemplateId = restoreJobTemplateDTO.ID;

					// The template stays saved even if the immediate run then fails.
					if (runJobNow)
					{
						_jobService.RunJobTemplateNow(outgoingJobTemplateId);
					}

					WriteDebug("OK");
				}
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap("Unable to add restore job template, Reason: " + e.Message);
			}
			finally
			{
				LeaveMethod("AddRestoreJobTemplate");
			}
			return outgoingJobTemplateId;
		}


		#region Jobs

		/// <summary>
		/// Loads the current template for the id and converts it in full mode, which fills extra
		/// details from inventory and credentials.
		/// </summary>
		public JobTemplate GetJobTemplateById(Guid jobTemplateId)
		{
			JobTemplate outgoingJobTemplate = null;
			try
			{
				EnterMethod("GetJobTemplateById");
				JobTemplateDTO foundJobTemplate = _jobService.GetCurrentJobTemplateByID(jobTemplateId);

				// A missing template is reported as a fault, never as a null result.
				if (foundJobTemplate == null)
				{
					throw new ArgumentException("Unable to find job template with id: " + jobTemplateId);
				}
				// Passing false for thin lets a backup template be filled with the UUIDs of the
				// VMs it covers.
				outgoingJobTemplate = CreateTemplateFromDto(foundJobTemplate, false);

				WriteDebug("OK");
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap("Unable to retrieve the job template, Reason: " + e.Message);
			}
			finally
			{
				LeaveMethod("GetJobTemplateById");
			}

			return outgoingJobTemplate;
		}

		/// <summary>
		/// Converts every template listing to its API form, in the order the job provider returns
		/// them.
		/// </summary>
		public JobTemplate[] GetJobTemplateAll()
		{
			List<JobTemplate> outgoingTemplates = new List<JobTemplate>();
			try
			{
				EnterMethod("GetJobTemplateAll");

				List<JobTemplateDTO> templates = _jobService.GetJobTemplateListings();

				foreach (JobTemplateDTO dto in templates)
				{
					// A listing of a type CreateTemplateFromDto doesn't handle becomes a null
					// entry in the array.
					outgoingTemplates.Add(CreateTemplateFromDto(dto, false));
				}

				WriteDebug("OK");
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap("Unable to retrieve any job templates, Reason: " + e.Message);
			}
			finally
			{
				LeaveMethod("GetJobTemplateAll");
			}

			return outgoingTemplates.ToArray();
		}


		/// <summary>
		/// Turns a template on and saves it; enabling one that is already enabled saves nothing.
		/// </summary>
		public void EnableJob(Guid jobtemplateId)
		{
			try
			{
				EnterMethod("EnableJob");
				JobTemplateDTO foundJobTemplate = _jobService.GetCurrentJobTemplateByID(jobtemplateId);

				if (foundJobTemplate == null)
				{
					throw new ArgumentException("Unable to find a job template with id: " + jobtemplateId);
				}

				// This early return skips the save and the OK message, but the finally still logs
				// LeaveMethod.
				if (foundJobTemplate.IsEnabled) return;

				foundJobTemplate.IsEnabled = true;
				_jobService.SaveJobTemplate(foundJobTemplate);

				WriteDebug("OK");
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap("Unable to enable job, Reason: " + e.Message);
			}
			finally
			{
				LeaveMethod("EnableJob");
			}
		}


		/// <summary>
		/// Mirror of EnableJob: clears the flag and saves only when the template is currently
		/// enabled.
		/// </summary>
		public void DisableJob(Guid jobtemplateId)
		{
			try
			{
				EnterMethod("DisableJob");
				JobTemplateDTO foundJobTemplate = _jobService.GetCurrentJobTemplateByID(jobtemplateId);

				if (foundJobTemplate == null)
				{
					throw new ArgumentException("Unable to find a job template with id: " + jobtemplateId);
				}

				if (!foundJobTemplate.IsEnabled) return;

				foundJobTemplate.IsEnabled = false;
				_jobService.SaveJobTemplate(foundJobTemplate);

				WriteDebug("OK");
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap("Unable to disable job, Reason: " + e.Message);
			}
			finally
			{
				LeaveMethod("DisableJob");
			}
		}

		/// <summary>
		/// Passes the id straight to the job provider; no existence check is made here, so any
		/// failure comes from the provider.
		/// </summary>
		public void RunJobNow(Guid jobTemplateId)
		{
			try
			{
				EnterMethod("RunJobNow");

				_jobService.RunJobTemplateNow(jobTemplateId);

				WriteDebug("OK");
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap("Unable to run job, Reason: " + e.Message);
			}
			finally
			{
				LeaveMethod("RunJobNow");
			}
		}

		/// <summary>
		/// The whole array goes to a single provider call.
		/// </summary>
		public void RunJobsNow(Guid[] jobTemplateIds)
		{
			try
			{
				EnterMethod("RunJobsNow");
				_jobService.RunJobTemplateNow(jobTemplateIds);

				WriteDebug("OK");
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap("Unable to run jobs, Reason: " + e.Message);
			}
			finally
			{
				LeaveMethod("RunJobsNow");
			}
		}

		/// <summary>
		/// Removal is left entirely to the job provider; a provider error becomes a fault.
		/// </summary>
		public void RemoveJobTemplate(Guid jobTemplateId)
		{
			try
			{
				EnterMethod("RemoveJobTemplate");

				_jobService.RemoveJobTemplate(jobTemplateId);

				WriteDebug("OK");
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap("Unable to remove  the job template, Reason: " + e.Message);
			}
			finally
			{
				LeaveMethod("RemoveJobTemplate");
			}
		}

		#endregion

		#region Inventory

		/// <summary>
		/// Finds a host by moRef id within a connection and maps it to the API host entity.
		/// </summary>
		public HostEntity GetHostByMoRefId(string hostMoRefId, string hostConnectionName)
		{
			HostEntity outgoing = null;
			try
			{
				EnterMethod("GetHostByMoRefId");
				HostSystemNodeDTO foundHost = _inventoryService.FindHostByMoRefIdAndConnectionName(hostMoRefId, hostConnectionName);

				if (foundHost == null)
				{
					throw new ArgumentException(
						string.Format("Host morefid {0} could not be found.", hostMoRefId));
				}

				outgoing = DescriptorMapper.FromDTO<HostEntity>(foundHost, false);

				WriteDebug("OK");
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap(
					string.Format("Unable to find the specified host in inventory: {0} ",
					              e.Message));
			}
			finally
			{
				LeaveMethod("GetHostByMoRefId");
			}
			return outgoing;
		}

		/// <summary>
		/// Lists the datastores of a host found by moRef id and connection name, mapping each to
		/// the API type.
		/// </summary>
		public Datastore[] GetDatastoresForHost(string hostMoRefId, string hostConnectionName)
		{
			List<Datastore> outgoing = new List<Datastore>();
			// Holds "Unknown" until the host is found, so the fault message names the host
			// whenever the lookup got that far.
			string hostName = "Unknown";
			try
			{
				EnterMethod("GetDatastoresForHost");
				HostSystemNodeDTO foundHost = _inventoryService.FindHostByMoRefIdAndConnectionName(hostMoRefId, hostConnectionName);

				if (foundHost == null)
				{
					throw new ArgumentException(
						string.Format("Host morefid {0} could not be found.", hostMoRefId));
				}

				hostName = foundHost.Name;

				List<DatastoreDTO> incomingDatastores = foundHost.Datastores;

				// The count is logged before the null check, so a host with no datastore list logs
				// 0 and then faults.
				int foundCount = incomingDatastores == null ? 0 : incomingDatastores.Count;

				WriteDebug(string.Format("Returned {0} datastores for host {1}", foundCount, hostName));

				if (incomingDatastores == null)
				{
					throw new NullReferenceException("No datastores were found.");
				}

				foreach (DatastoreDTO datastore in incomingDatastores)
				{
					outgoing.Add(DescriptorMapper.FromDTO<Datastore>(datastore, false));
				}

				WriteDebug("OK");
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap(
					string.Format("Unable to retrieve datastores for host {0}, Reason: {1}",
					              hostName,
					              e.Message));
			}
			finally
			{
				LeaveMethod("GetDatastoresForHost");
			}
			return outgoing.ToArray();
		}

		/// <summary>
		/// Same steps as GetDatastoresForHost, applied to the host's networks.
		/// </summary>
		public Network[] GetNetworksForHost(string hostMoRefId, string hostConnectionName)
		{
			List<Network> outgoing = new List<Network>();
			string hostName = "Unknown";
			try
			{
				EnterMethod("GetNetworksForHost");
				HostSystemNodeDTO foundHost = _inventoryService.FindHostByMoRefIdAndConnectionName(hostMoRefId, hostConnectionName);

				if (foundHost == null)
				{
					throw new ArgumentException(
						string.Format("Host morefid {0} could not be found.", hostMoRefId));
				}

				hostName = foundHost.Name;

				List<NetworkDTO> incomingNetworks = foundHost.Networks;

				// Logged before the null check, so a missing list logs 0 and then faults.
				int foundCount = incomingNetworks == null ? 0 : incomingNetworks.Count;

				WriteDebug(string.Format("Returned {0} networks for host {1}", foundCount, hostName));

				if (incomingNetworks == null)
				{
					throw new NullReferenceException("No networks were found.");
				}

				foreach (NetworkDTO network in incomingNetworks)
				{
					outgoing.Add(DescriptorMapper.FromDTO<Network>(network, false));
				}
				WriteDebug("OK");
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap(
					string.Format("Unable to retrieve networks for host {0}, Reason: {1}",
					              hostName,
					              e.Message));
			}
			finally
			{
				LeaveMethod("GetNetworksForHost");
			}
			return outgoing.ToArray();
		}

		/// <summary>
		/// Maps an inventory VM, found by uuid, to the API entity.
		/// </summary>
		public VMEntity GetVirtualMachineByUuid(string uuid)
		{
			VMEntity outgoingEntity = null;
			try
			{
				EnterMethod("GetVirtualMachineByUuid");
				VirtualMachineNodeDTO foundVM = _inventoryService.GetVirtualMachineByUuid(uuid);

				if (foundVM == null)
				{
					throw new ArgumentException(
						string.Format("Unable to find the virtual machine with uuid {0}.", uuid));
				}

				// The factory result is cast with as, so a non-VM entity gives null instead of
				// throwing.
				outgoingEntity = InventoryEntityFactory.Create(foundVM, false) as VMEntity;

				WriteDebug("OK");
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap("Unable to retrieve virtual machine entity: " + e.Message);
			}
			finally
			{
				LeaveMethod("GetVirtualMachineByUuid");
			}
			return outgoingEntity;
		}


		/// <summary>
		/// Returns the VMs from the inventory provider's disk-inclusion list for the node found by
		/// moRef id and connection name.
		/// </summary>
		public VMEntity[] GetVirtualMachinesUnderInventoryEntity(string entityMoRefId, string entityConnectionName)
		{
			VMEntity[] outgoing = null;
			try
			{
				EnterMethod("GetVirtualMachinesUnderInventoryEntity");

				InventoryNodeDTO entity = _inventoryService.FindNodeByMoRefIdAndConnectionName(entityMoRefId, entityConnectionName);

				if (entity == null)
				{
					throw new ArgumentException(
						string.Format("Unable to find the inventory node with morefid {0}.", entityMoRefId));
				}

				// A null list is reported as a fault; an empty list gives an empty array.
				List<VirtualMachineNodeDTO> outgoingVMs = _inventoryService.GetVirtualMachineDiskInclusionList(entity);

				if (outgoingVMs == null)
				{
					throw new ArgumentException(
						string.Format("Unable to find the any virtual machines under the node {0}.", entity.Name));
				}

				outgoing = outgoingVMs.ConvertAll(dto => InventoryEntityFactory.Create(dto, false) as VMEntity).ToArray();

				WriteDebug("OK");
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap("Unable to retrieve virtual machines, Reason: " + e.Message);
			}
			finally
			{
				LeaveMethod("GetVirtualMachinesUnderInventoryEntity");
			}
			return outgoing;
		}

		/// <summary>
		/// Builds generic disk slots for a node: as many as the largest disk count among its VMs.
		/// </summary>
		public HardDisk[] GetDisksIncludedUnderInventoryEntity(string entityMoRefId, string entityConnectionName)
		{
			List<HardDisk> outgoing = new List<HardDisk>();
			try
			{
				EnterMethod("GetDisksUnderInventoryEntity");

				InventoryNodeDTO entity = _inventoryService.FindNodeByMoRefIdAndConnectionName(entityMoRefId, entityConnectionName);

				if (entity == null)
				{
					throw new ArgumentException(
						string.Format("Unable to find the inventory node with morefid {0}.", entityMoRefId));
				}

				List<VirtualMachineNodeDTO> outgoingVMs = _inventoryService.GetVirtualMachineDiskInclusionList(entity);

				if (outgoingVMs == null)
				{
					throw new ArgumentException(
						string.Format("Unable to find the any virtual machines under the node {0}.", entity.Name));
				}

				// figure out the most possible amount of disks.

				int maxDisks = 0;
				// For VMs with 1, 3 and 2 disks the maximum is 3.
				foreach (VirtualMachineNodeDTO vmnode in outgoingVMs)
				{
					if (vmnode.Disks.Count > maxDisks)
					{
						maxDisks = vmnode.Disks.Count;
					}
				}

				// With a maximum of 3 this adds "Hard Disk 1" to "Hard Disk 3" with indexes 0 to
				// 2, the indexes AddBackupJobTemplate takes through includedDisks.
				for (int i = 0; i < maxDisks; i++)
				{
					outgoing.Add(new HardDisk(string.Format("Hard Disk {0}", i + 1), i));
				}

				WriteDebug("OK");
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap("Unable to retrieve disks, Reason: " + e.Message);
			}
			finally
			{
				LeaveMethod("GetDisksUnderInventoryEntity");
			}
			return outgoing.ToArray();
		}

		/// <summary>
		/// Reads a VM's live configuration with its connection's credentials and maps each disk
		/// with VMDiskMapper.
		/// </summary>
		public VMDisk[] GetDisksForVirtualMachine(string vmUuid)
		{
			List<VMDisk> outgoingDisks = new List<VMDisk>();
			try
			{
				EnterMethod("GetDisksForVirtualMachine");

				VirtualMachineNodeDTO vm = _inventoryService.GetVirtualMachineByUuid(vmUuid);

				if (vm == null)
				{
					throw new ArgumentException(
						string.Format("Unable to find the virtual machine with uuid {0}.", vmUuid));
				}

				// Credentials come from the VM's connection name and are passed on unchecked to
				// the configuration lookup.
				WebServiceConnectionDTO credentials = _connectionService.SearchForCredentials(vm.ConnectionName);

				IVirtualMachineConfig vmConfig = _inventoryService.GetVirtualMachineConfiguration(vmUuid, credentials);

				if (vmConfig == null)
				{
					throw new NullReferenceException(
						string.Format("Unable to retrieve configuration for virtual machine {0}.", vm.Name));
				}

				// convert
				List<VirtualMachineDisk> vDisks = vmConfig.GetDisks();

				if (vDisks == null)
				{
					throw new NullReferenceException(
						string.Format("Unable to retrieve disks for virtual machine {0}.", vm.Name));
				}

				WriteDebug(string.Format("# of Disks retrieved for vm {0}: {1}", vm.Name, vDisks.Count));

				foreach (VirtualMachineDisk vDisk in vDisks)
				{
					outgoingDisks.Add(VMDiskMapper.ToVapiObject(vDisk));
				}

				WriteDebug("OK");
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap("Unable to get virtual machine disk info, Reason: " + e.Message);
			}
			finally
			{
				LeaveMethod("GetDisksForVirtualMachine");
			}
			return outgoingDisks.ToArray();
		}

		/// <summary>
		/// Same path as GetDisksForVirtualMachine, but maps the configuration's network adapters
		/// with VMAdapterMapper.
		/// </summary>
		public VMAdapter[] GetNetworkAdaptersForVirtualMachine(string vmUuid)
		{
			List<VMAdapter> outgoingNetAdapters = new List<VMAdapter>();
			try
			{
				EnterMethod("GetNetworkAdaptersForVirtualMachine");

				VirtualMachineNodeDTO vm = _inventoryService.GetVirtualMachineByUuid(vmUuid);

				if (vm == null)
				{
					throw new ArgumentException(
						string.Format("Unable to find the virtual machine with uuid {0}.", vmUuid));
				}

				WebServiceConnectionDTO credentials = _connectionService.SearchForCredentials(vm.ConnectionName);

				IVirtualMachineConfig vmConfig = _inventoryService.GetVirtualMachineConfiguration(vmUuid, credentials);

				if (vmConfig == null)
				{
					throw new NullReferenceException(
						string.Format("Unable to retrieve configuration for virtual machine {0}.", vm.Name));
				}

				// convert
				List<VirtualMachineAdapter> vAdapters = vmConfig.GetAdapters();

				if (vAdapters == null)
				{
					throw new NullReferenceException(
						string.Format("Unable to retrieve network adapters for virtual machine {0}.", vm.Name));
				}

				WriteDebug(string.Format("# of Network Adapters retrieved for vm {0}: {1}", vm.Name, vAdapters.Count));

				foreach (VirtualMachineAdapter vAdapter in vAdapters)
				{
					outgoingNetAdapters.Add(VMAdapterMapper.ToVapiObject(vAdapter));
				}

				WriteDebug("OK");
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap("Unable to get virtual machine network adapters, Reason: " + e.Message);
			}
			finally
			{
				LeaveMethod("GetNetworkAdaptersForVirtualMachine");
			}
			return outgoingNetAdapters.ToArray();
		}

		/// <summary>
		/// Returns the visible inventory entities of one type, or of the whole hosts-and-clusters
		/// view for All.
		/// </summary>
		public Entity[] GetInventoryByType(EntityType entityType)
		{
			List<Entity> entities = new List<Entity>();
			try
			{
				EnterMethod("GetInventoryEntitiesByType");

				// Each typed case asks the provider for nodes of that DTO type; an enum value with
				// no case leaves the list empty.
				switch (entityType)
				{
					case EntityType.ClusterComputeResource:
						entities = GetEntityList<ClusterComputeResourceNodeDTO>();
						break;
					case EntityType.ComputeResource:
						entities = GetEntityList<ComputeResourceNodeDTO>();
						break;
					case EntityType.DataCenter:
						entities = GetEntityList<DatacenterNodeDTO>();
						break;
					case EntityType.Folder:
						entities = GetEntityList<FolderNodeDTO>();
						break;
					case EntityType.EsxHost:
						entities = GetEntityList<HostSystemNodeDTO>();
						break;
					case EntityType.ResourcePool:
						entities = GetEntityList<ResourcePoolNodeDTO>();
						break;
					case EntityType.VirtualCenter:
						entities = GetEntityList<VirtualCenterRootNodeDTO>();
						break;
					case EntityType.VirtualMachine:
						entities = GetEntityList<VirtualMachineNodeDTO>();
						break;
					case EntityType.VirtualApp:
						entities = GetEntityList<VirtualAppNodeDTO>();
						break;
					// All takes the hosts-and-clusters view instead of a typed query and applies
					// the same visibility filter.
					case EntityType.All:
						InventoryNodeDTO[] inventory = _inventoryService.GetViewAsHostsAndClusters();

						entities.AddRange(MapInventory(inventory));
						break;
				}

				WriteDebug("OK");
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap("Unable to retrieve ixleVan inventory entities " + e.Message);
			}
			finally
			{
				LeaveMethod("GetInventoryEntitiesByType");
			}
			return entities.ToArray();
		}

		/// <summary>
		/// Starts an inventory refresh and returns without waiting; IsInventoryRefreshing reports
		/// its progress.
		/// </summary>
		public void RefreshInventory()
		{
			EnterMethod("RefreshInventory");
			try
			{
				_inventoryService.RefreshInventory();
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap("Unable to refresh inventory, Reason: " + e.Message);
			}
			finally
			{
				LeaveMethod("RefreshInventory");
			}
		}

		/// <summary>
		/// Starts a refresh, then blocks until the cache no longer reports loading.
		/// </summary>
		public void RefreshInventoryWaitUntilComplete()
		{
			EnterMethod("RefreshInventoryWaitUntilComplete");
			try
			{
				_inventoryService.RefreshInventory();

				// Polls every 1.5 seconds with no time limit, so the call lasts as long as the
				// cache load.
				while (_inventoryService.IsCacheLoading())
				{
					Thread.Sleep(1500);
				}
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap("Unable to refresh inventory, Reason: " + e.Message);
			}
			finally
			{
				LeaveMethod("RefreshInventoryWaitUntilComplete");
			}
		}

		/// <summary>
		/// Reports whether the inventory cache is still loading.
		/// </summary>
		public bool IsInventoryRefreshing()
		{
			EnterMethod("IsInventoryRefreshing");
			try
			{
				return _inventoryService.IsCacheLoading();
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap("Unable to verify inventory state, Reason: " + e.Message);
			}
			finally
			{
				LeaveMethod("IsInventoryRefreshing");
			}
			// Needed because the compiler requires a return after the catch; false is returned if
			// the catch block completes.
			return false;
		}

		#endregion

		#region Storage

		/// <summary>
		/// Maps every repository known to the repository provider to the API type.
		/// </summary>
		public Repository[] GetRepositoryAll()
		{
			EnterMethod("GetRepositoryAll");
			List<Repository> outgoing = new List<Repository>();
			try
			{
				List<RepositoryDTO> repositories = _repositoryService.GetAll();

				WriteDebug(string.Format("Repositories retrieved, Count: {0}", repositories.Count));

				outgoing = repositories.ConvertAll(
					dto => DescriptorMapper.FromDTO<Repository>(dto, false));

				WriteDebug("OK");
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap(
					"Unable to retrieve repository list, Reason: " + e.Message);
			}
			finally
			{
				LeaveMethod("GetRepositoryAll");
			}
			return outgoing.ToArray();
		}

		/// <summary>
		/// Lists a repository's save points and maps each one to the API type.
		/// </summary>
		public SavePoint[] GetRepositorySavePoints(Guid repositoryId)
		{
			List<SavePoint> outgoing = new List<SavePoint>();
			try
			{
				EnterMethod("GetRepositorySavePoints");
				List<SavePointDTO> savePointDTOs = _repositoryService.GetAllSavePointsByRepositoryID(repositoryId);

				WriteDebug(string.Format("Returned {0} savepoints", savePointDTOs.Count));

				foreach (SavePointDTO savePointDTO in savePointDTOs)
				{
					// Each listed save point is fetched again by id, so the mapped object comes
					// from GetSavePoint and the call costs one provider lookup per save point.
					SavePointDTO savePoint = _repositoryService.GetSavePoint(savePointDTO.ID);
					outgoing.Add(DescriptorMapper.FromDTO<SavePoint>(savePoint, false));
				}

				WriteDebug("OK");
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap(
					string.Format("Unable to find savepoints in repository {0}, Reason: {1}",
					              repositoryId,
					              e.Message));
			}
			finally
			{
				LeaveMethod("GetRepositorySavePoints");
			}
			return outgoing.ToArray();
		}

		#endregion

		#region Scheduling

		/// <summary>
		/// DateTime.MinValue means no end date and a null count means no occurrence limit, which
		/// together give an open-ended schedule.
		/// </summary>
		public Schedule CreateIntervalSchedule(int intervalDays, int intervalHours, int intervalMinutes, DateTime startDateTime)
		{
			return GetIntervalSchedule(intervalDays, intervalHours, intervalMinutes, startDateTime, DateTime.MinValue, null);
		}

		/// <summary>
		/// An end date with no occurrence count limits the schedule by date.
		/// </summary>
		public Schedule CreateIntervalScheduleWithDateEnd(int intervalDays, int intervalHours, int intervalMinutes, DateTime startDateTime, DateTime endDateTime)
		{
			return GetIntervalSchedule(intervalDays, intervalHours, intervalMinutes, startDateTime, endDateTime, null);
		}

		/// <summary>
		/// An occurrence count with no end date limits the schedule by number of runs.
		/// </summary>
		public Schedule CreateIntervalScheduleWithOccurenceEnd(int intervalDays, int intervalHours, int intervalMinutes, DateTime startDateTime, int numberOfOccurences)
		{
			return GetIntervalSchedule(intervalDays, intervalHours, intervalMinutes, startDateTime, DateTime.MinValue, numberOfOccurences);
		}

		/// <summary>
		/// Builds a schedule that runs once a day, either every day or only on weekdays, with no
		/// range limit.
		/// </summary>
		public Schedule CreateDailySchedule(DateTime startDateTime, bool weekdaysOnly)
		{
			Schedule schedule = null;
			try
			{
				EnterMethod("GetDailySchedule");

				schedule = new Schedule();
				schedule.Frequency = RecurrenceType.Daily;
				schedule.ExecutionDays = DaysOfWeek.All;
				if (weekdaysOnly)
				{
					schedule.ExecutionDays = DaysOfWeek.AllWeekdays;
				}
				// Interval 1 means every day.
				schedule.Interval = 1;
				schedule.StartTime = startDateTime;
				schedule.FirstDayOfWeek = FirstDayOfWeekSetting.Default;
				schedule.DayOfMonth = 0;
				schedule.MonthOfYear = 0;
				schedule.TypeOfSchedule = ScheduleType.Explicit;
				schedule.RangeLimit = ScheduleRangeLimitType.NoLimit;
				// The range starts at midnight of the start date; a start at 14:30 gives a range
				// starting at 00:00 of that day.
				schedule.RangeStartDate = startDateTime.Date;
				// These end values are filled even though RangeLimit is NoLimit: ten days after
				// the range start and ten occurrences.
				schedule.RangeEndDate = schedule.RangeStartDate.AddDays(10);
				schedule.RangeMaxOccurrences = 10;

				WriteDebug("OK");
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap("Call GetDailySchedule failed, reason: " + e.Message);
			}
			finally
			{
				LeaveMethod("GetDailySchedule");
			}
			return schedule;
		}

		/// <summary>
		/// A null interval is turned into 1 by GetMonthlySchedule, so this schedule runs every
		/// month.
		/// </summary>
		public Schedule CreateMonthlySchedule(int dayOfMonth, DateTime startDateTime)
		{
			return GetMonthlySchedule(dayOfMonth, startDateTime, null, DateTime.MinValue, null);
		}

		/// <summary>
		/// The interval counts months between runs; no end limit is applied.
		/// </summary>
		public Schedule CreateMonthlyScheduleWithInterval(int dayOfMonth, DateTime startDateTime, int interval)
		{
			return GetMonthlySchedule(dayOfMonth, startDateTime, interval, DateTime.MinValue, null);
		}

		/// <summary>
		/// Limits a monthly schedule by an end date.
		/// </summary>
		public Schedule CreateMonthlyScheduleWithDateEnd(int dayOfMonth, DateTime startDateTime, int interval, DateTime endDateTime)
		{
			return GetMonthlySchedule(dayOfMonth, startDateTime, interval, endDateTime, null);
		}

		/// <summary>
		/// Limits a monthly schedule by a number of runs.
		/// </summary>
		public Schedule CreateMonthlyScheduleWithOccurenceEnd(int dayOfMonth, DateTime startDateTime, int interval, int numberOfOccurences)
		{
			return GetMonthlySchedule(dayOfMonth, startDateTime, interval, DateTime.MinValue, numberOfOccurences);
		}

		/// <summary>
		/// A null interval is turned into 1 by GetWeeklySchedule, so this runs every week on the
		/// given days.
		/// </summary>
		public Schedule CreateWeeklySchedule(DaysOfWeek daysOfWeek, DateTime startDateTime)
		{
			return GetWeeklySchedule(daysOfWeek, startDateTime, null, DateTime.MinValue, null);
		}

		/// <summary>
		/// The interval counts weeks between runs; no end limit is applied.
		/// </summary>
		public Schedule CreateWeeklyScheduleWithInterval(DaysOfWeek daysOfWeek, DateTime startDateTime, int interval)
		{
			return GetWeeklySchedule(daysOfWeek, startDateTime, interval, DateTime.MinValue, null);
		}

		/// <summary>
		/// Limits a weekly schedule by an end date.
		/// </summary>
		public Schedule CreateWeeklyScheduleWithDateEnd(DaysOfWeek daysOfWeek, DateTime startDateTime, int interval, DateTime endDateTime)
		{
			return GetWeeklySchedule(daysOfWeek, startDateTime, interval, endDateTime, null);
		}

		/// <summary>
		/// Limits a weekly schedule by a number of runs.
		/// </summary>
		public Schedule CreateWeeklyScheduleWithOccurenceEnd(DaysOfWeek daysOfWeek, DateTime startDateTime, int interval, int numberOfOccurences)
		{
			return GetWeeklySchedule(daysOfWeek, startDateTime, interval, DateTime.MinValue, numberOfOccurences);
		}

		#endregion

		#endregion IVApiService Members

		#region Helper Methods

		/// <summary>
		/// Scans the list of disk mapping from the caller and matches them to the available disks on the source vm.  Disks without a matching
		/// mapping are left out.  A mapped disk whose target datastore is not found is placed on the primary datastore.
		/// </summary>
		/// <param name="mappings"></param>
		/// <param name="datastores"></param>
		/// <param name="savepointDisks"></param>
		/// <param name="primaryDatastore"></param>
		/// <returns></returns>
		private static List<RestoreDisk> CreateRestoreDisks(
			IEnumerable<DiskMapping> mappings,
			List<DatastoreDTO> datastores,
			List<VirtualMachineDisk> savepointDisks,
			DatastoreDTO primaryDatastore)
		{
			// The result holds one entry per save point disk that has a mapping, in save point
			// disk order.
			List<RestoreDisk> disks = new List<RestoreDisk>();

			// The mappings are copied into a list so they can be searched once per disk.
			List<DiskMapping> maps = new List<DiskMapping>(mappings);
			foreach (VirtualMachineDisk disk in savepointDisks)
			{
				// Disks are matched by DeviceKey; with two mappings for the same key, Find uses
				// the first.
				DiskMapping mappedDisk = maps.Find(d => d.DeviceKey == disk.DeviceKey);
				if (mappedDisk != null)
				{
					RestoreDisk restoreDisk = new RestoreDisk(disk);
					// For keys 2000 and 2001 with only 2000 mapped, one disk is restored, to its
					// mapped datastore if the UUID exists on the host, otherwise to the primary.
					DatastoreDTO ds =
						datastores.Find(delegate(DatastoreDTO d) { return d.UUID == mappedDisk.TargetDatastoreUuid; });
					if (ds == null)
					{
						restoreDisk.DiskDatastore = primaryDatastore;
					}
					else
					{
						restoreDisk.DiskDatastore = ds;
					}

					disks.Add(restoreDisk);
				}
			}
			return disks;
		}

		/// <summary>
		/// Scans the list of network mapping from the caller and matches them to the available network adapters on the source vm.  If a matching device to network
		/// mapping is not found, an argument exception is thrown.  This makes sure we're not restoring to the wrong target network.
		/// </summary>
		/// <param name="incomingMappings"></param>
		/// <param name="targetHostNetworks"></param>
		/// <param name="savepointAdapters"></param>
		/// <returns></returns>
		private static List<RestoreAdapter> CreateRestoreNetworkMappings(IEnumerable<NetworkMapping> incomingMappings,
		                                                                 List<NetworkDTO> targetHostNetworks,
		                                                                 List<VirtualMachineAdapter> savepointAdapters)
		{
			// Each mapping adds one restore adapter; an empty or null mapping set gives an empty
			// list.
			List<RestoreAdapter> outgoing = new List<RestoreAdapter>();

			if (incomingMappings != null && incomingMappings.Count() > 0)
			{
				foreach (NetworkMapping incomingMap in incomingMappings)
				{
					// Local copy captured by the two lookup delegates below.
					NetworkMapping map = incomingMap;
					// Adapters are matched on their key against the mapping's DeviceKey; an
					// unknown key aborts the whole restore.
					VirtualMachineAdapter foundAdapter =
						savepointAdapters.Find(delegate(VirtualMachineAdapter a) { return a.key == map.DeviceKey; });
					if (foundAdapter == null)
					{
						throw new ArgumentException(
							string.Format("The device key {0} is not a valid network adapter for the savepoint.",
							              map.DeviceKey));
					}

					// Networks are matched by Name, not by any id, so the target name must match
					// the host's network name exactly.
					NetworkDTO foundNetwork =
						targetHostNetworks.Find(delegate(NetworkDTO network) { return network.Name == map.TargetNetworkDeviceName; });

					if (foundNetwork == null)
					{
						throw new ArgumentException(
							string.Format("The network device name {0} does not exist on the target host.",
							              map.TargetNetworkDeviceName));
					}

					RestoreAdapter adapter = new RestoreAdapter(foundAdapter);
					adapter.AdapterNetwork = foundNetwork;

					outgoing.Add(adapter);
				}
			}

			return outgoing;
		}

		/// <summary>
		/// Keeps only nodes flagged IsDrawnVisible and converts them in the order given.
		/// </summary>
		private static List<Entity> MapInventory(IEnumerable<InventoryNodeDTO> inventory)
		{
			return inventory
				.Where((dto) => dto.IsDrawnVisible)
				.Select((dto) => InventoryEntityFactory.Create(dto, false))
				.ToList();
		}

		/// <summary>
		/// Fetches nodes of one DTO type, keeps the visible ones and converts each through the base
		/// DTO type for the factory.
		/// </summary>
		private List<Entity> GetEntityList<T>() where T : InventoryNodeDTO
		{
			List<T> inventory = _inventoryService.GetInventoryByType<T>();
			return inventory
				.Where((dto) => dto.IsDrawnVisible)
				.Select((dto) => InventoryEntityFactory.Create((InventoryNodeDTO) dto, false))
				.ToList();
		}

		/// <summary>
		/// Rejects a target host whose major version is lower than the source VM's host.
		/// </summary>
		private void ValidateHosts(string sourceVmUuid, HostSystemNodeDTO targetHost)
		{
			HostSystemNodeDTO sourceHost = _inventoryService.FindHostForVmByVmIdentifier(sourceVmUuid);

			// The major version is the text before the first dot: target "4.1" against source
			// "5.0" compares 4 with 5 and rejects, while "5.0" against "5.1" passes. A part that
			// isn't a number makes int.Parse throw, and the caller turns that into a fault.
			if (int.Parse(targetHost.Version.Split('.')[0]) < int.Parse(sourceHost.Version.Split('.')[0]))
			{
				throw new ArgumentException(string.Format("Target host {0} is not compatible with source host {1}.",
				                                           targetHost.Name, sourceHost.Name));
			}
		}

		/// <summary>
		/// Converts a template DTO to its API form by its runtime type; thin only affects backup
		/// templates and is false in both callers here.
		/// </summary>
		private JobTemplate CreateTemplateFromDto(JobTemplateDTO dto, bool thin)
		{
			if (dto is BackupJobTemplateDTO)
			{
				BackupJobTemplate backupJobTemplate = JobTemplateFactory.Create(dto, false) as BackupJobTemplate;
				if (backupJobTemplate != null && !thin)
				{
					// A backup template with no inventory source is returned as the factory built
					// it, with no VM list filled.
					if (backupJobTemplate.InventorySourceId == Guid.Empty ||
					    string.IsNullOrEmpty(backupJobTemplate.InventorySourceId.ToString()))
					{
						return backupJobTemplate;
					}
					// The node is found again by its virtualization object id and source
					// connection id, and its VMs' UUIDs become TargetVMIDs.
					InventoryNodeDTO foundNode =
						_inventoryService.FindNodeByIdentifierAndConnectionId(
							backupJobTemplate.InventoryNodeVirtualizationObjectId,
							backupJobTemplate.InventorySourceId, true);
					if (foundNode != null)
					{
						// When the provider returns null, TargetVMIDs is left as the factory set
						// it.
						List<VirtualMachineNodeDTO> nodes = _inventoryService.GetAllVirtualMachinesDisksInfo(foundNode);
						if (nodes != null)
						{
							backupJobTemplate.TargetVMIDs = new List<string>();
							foreach (VirtualMachineNodeDTO vmNode in nodes)
							{
								backupJobTemplate.TargetVMIDs.Add(vmNode.UUID);
							}
						}
					}
				}
				return backupJobTemplate;
			}

			if (dto is RestoreJobTemplateDTO)
			{
				RestoreJobTemplate restoreJobTemplate = JobTemplateFactory.Create(dto, false) as RestoreJobTemplate;

				if (restoreJobTemplate != null)
				{
					// Each restore save point gets its target host refreshed from inventory when
					// credentials for that host exist.
					foreach (RestoreSavePoint sp in restoreJobTemplate.SavePointList)
					{
						if (sp.TargetHostConnection != null && sp.TargetHostConnection.Host != null)
						{
							// Credentials are searched by the host name stored on the save point's
							// target connection.
							HostConnectionDTO foundHostCredential =
								_connectionService.SearchForHostCredentials(sp.TargetHostConnection.Host);
							if (foundHostCredential != null)
							{
								// The lookup takes an array, so the single credential is wrapped
								// in one.
								HostConnectionDTO[] searchCreds = {foundHostCredential};
								SerializableDictionary<HostConnectionDTO, HostSystemNodeDTO>
									incomingHostInfo =
										_inventoryService.GetHostSystemByCredentials(searchCreds);
								//If we can find associated host, do not send virtual machine configuration.
								sp.SavePoint.VirtualMachineConfig = null;
								// The VM configuration is cleared before the host lookup result is
								// checked, so it is dropped even when no host info comes back.
								if (incomingHostInfo != null)
								{
									// The dictionary holds at most the single credential passed
									// in; if more keys came back, the last one would set
									// TargetHost.
									foreach (
										HostConnectionDTO key in
											incomingHostInfo.Keys)
									{
										sp.TargetHost =
											DescriptorMapper.FromDTO<HostEntity>(
												incomingHostInfo[key], false);
									}
								}
							}
						}
						else
						{
							// Without a target connection, the configuration is dropped and an
							// empty host entity is sent instead; when credentials are searched but
							// not found, both are left unchanged.
							sp.SavePoint.VirtualMachineConfig = null;
							sp.TargetHost = new HostEntity();
						}
					}
				}
				return restoreJobTemplate;
			}

			// Replication templates need no extra lookups and are returned as the factory built
			// them.
			if (dto is ReplicationJobTemplateDTO)
			{
				return JobTemplateFactory.Create(dto, false) as ReplicationJobTemplate;
			}

			// Any other template type gives null, which GetJobTemplateAll adds to its array as it
			// is.
			return null;
		}

		#region Mapping Methods

		/// <summary>
		/// Turns the caller's transport list into ranked DTOs by ascending Priority, or a fixed
		/// default pair when none are given.
		/// </summary>
		private static List<TransportTypeDTO> MapReplicationTransports(ReplicationTransportPriority[] transports)
		{
			List<TransportTypeDTO> outgoingTransfers = new List<TransportTypeDTO>();
			if (transports != null && transports.Length > 0)
			{
				// sort by priority
				List<ReplicationTransportPriority> transfersPriorities =
					new List<ReplicationTransportPriority>(transports);
				// List.Sort is not stable, so entries with equal Priority may come out in either
				// order.
				transfersPriorities.Sort(delegate(ReplicationTransportPriority x, ReplicationTransportPriority y)
				                         {
				                         	return x.Priority.CompareTo(y.Priority);
				                         });

				// Rank is the position after sorting: priorities 5 and 1 give the priority-1
				// transport rank 0 and the other rank 1.
				for (int c = 0; c < transfersPriorities.Count; c++)
				{
					TransportTypeDTO dto = new TransportTypeDTO {Rank = c};
					// Each caller transport maps to one facade transport type; a value matching no
					// branch keeps only its Rank, with no name or type id set.
					if (transfersPriorities[c].Transport == ReplicationTransportTypes.vStorageAPIforDataProtectionNBD)
					{
						dto.Name =
							Zalvitec.EnumHelper.GetReadableDescription(TransportTypes.VIXMGMT);
						dto.TransportTypeId = (byte) TransportTypes.VIXMGMT;
					}
					else if (transfersPriorities[c].Transport ==
					         ReplicationTransportTypes.VirtualApplianceHotAdd)
					{
						dto.Name = Zalvitec.EnumHelper.GetReadableDescription(
							TransportTypes.VADPHOTADD);
						dto.TransportTypeId = (byte) TransportTypes.VADPHOTADD;
					}
					else if (transfersPriorities[c].Transport ==
					         ReplicationTransportTypes.VirtualApplianceNetwork)
					{
						dto.Name =
							Zalvitec.EnumHelper.GetReadableDescription(
								TransportTypes.VADPNETWORK);
						dto.TransportTypeId = (byte) TransportTypes.VADPNETWORK;
					}
					outgoingTransfers.Add(dto);
				}
			}
			else
			{
				// The default pair puts network transport and VIXMGMT both at rank 0, in that list
				// order.
				TransportTypeDTO dtoVmApInc = new TransportTypeDTO {Rank = 0};
				dtoVmApInc.Name =
					Zalvitec.EnumHelper.GetReadableDescription(TransportTypes.VADPNETWORK);
				dtoVmApInc.TransportTypeId = (byte) TransportTypes.VADPNETWORK;
				outgoingTransfers.Add(dtoVmApInc);

				TransportTypeDTO dtoVixMgmtOptions = new TransportTypeDTO {Rank = 0};
				dtoVixMgmtOptions.Name =
					Zalvitec.EnumHelper.GetReadableDescription(TransportTypes.VIXMGMT);
				dtoVixMgmtOptions.TransportTypeId = (byte) TransportTypes.VIXMGMT;
				outgoingTransfers.Add(dtoVixMgmtOptions);
			}

			return outgoingTransfers;
		}

		/// <summary>
		/// Produces one replication network mapping per caller mapping, or one per source adapter
		/// when the caller gives none.
		/// </summary>
		private static List<ReplicationNetworkMapping> MapReplicationNetworks(List<VirtualMachineAdapter> sourceVmNetworkAdapters,
		                                                                      List<NetworkDTO> targetHostNetworks, IEnumerable<NetworkMapping> incomingMappings)
		{
			List<ReplicationNetworkMapping> outgoing = new List<ReplicationNetworkMapping>();

			// Every explicit mapping must name an existing adapter key and a network name on the
			// target host; the first failure aborts the call.
			if (incomingMappings != null && incomingMappings.Count() > 0)
			{
				foreach (NetworkMapping map in incomingMappings)
				{
					bool foundAdapter =
						sourceVmNetworkAdapters.Exists(
							delegate(VirtualMachineAdapter a) { return a.key == map.DeviceKey; });
					if (!foundAdapter)
					{
						throw new ArgumentException(
							string.Format("The device key {0} is not a valid network adapter on the source virtual machine.",
							              map.DeviceKey));
					}
					bool foundNetwork = targetHostNetworks.Exists(delegate(NetworkDTO network)
					                                              {
					                                              	return network.Name ==
					                                              	       map.TargetNetworkDeviceName;
					                                              });

					if (!foundNetwork)
					{
						throw new ArgumentException(
							string.Format(
								"The network device name {0} does not exist on the target host.",
								map.TargetNetworkDeviceName));
					}
					outgoing.Add(
						new ReplicationNetworkMapping(map.DeviceKey,
						                              map.TargetNetworkDeviceName));
				}
			}
			else
			{
				// Default mapping sends every adapter to the host's first network; a host with no
				// networks makes the index throw, which the caller turns into a fault.
				sourceVmNetworkAdapters.ForEach(
					delegate(VirtualMachineAdapter network)
					{
						outgoing.Add(
							new ReplicationNetworkMapping(network.key, targetHostNetworks[0].Name));
					});
			}
			return outgoing;
		}

		/// <summary>
		/// Same rules as MapReplicationNetworks, for disks matched by DeviceKey and datastores
		/// matched by UUID.
		/// </summary>
		private static List<ReplicationDiskMapping> MapReplicationDisks(List<VirtualMachineDisk> sourceVmDisks, List<DatastoreDTO> targetHostDatastores,
		                                                                IEnumerable<DiskMapping> incomingDisks)
		{
			List<ReplicationDiskMapping> outgoing = new List<ReplicationDiskMapping>();

			// Every explicit mapping must name an existing disk key and a datastore UUID on the
			// target host.
			if (incomingDisks != null && incomingDisks.Count() > 0)
			{
				foreach (DiskMapping map in incomingDisks)
				{
					bool foundDisk =
						sourceVmDisks.Exists(
							delegate(VirtualMachineDisk disk) { return disk.DeviceKey == map.DeviceKey; });
					if (!foundDisk)
					{
						throw new ArgumentException(
							string.Format("The device key {0} is not a valid disk device on the source virtual machine.",
							              map.DeviceKey));
					}

					bool foundDatastore = targetHostDatastores.Exists(delegate(DatastoreDTO datastore)
					                                                  {
					                                                  	return datastore.UUID ==
					                                                  	       map.TargetDatastoreUuid;
					                                                  });

					if (!foundDatastore)
					{
						throw new ArgumentException(
							string.Format(
								"The datastore uuid {0} does not exist on the target host.",
								map.TargetDatastoreUuid));
					}
					outgoing.Add(
						new ReplicationDiskMapping(map.DeviceKey,
						                           map.TargetDatastoreUuid));
				}
			}
			else
			{
				// Default mapping places every disk on the host's first datastore; an empty
				// datastore list makes the index throw.
				sourceVmDisks.ForEach(
					delegate(VirtualMachineDisk disk)
					{
						outgoing.Add(new
						             ReplicationDiskMapping(disk.DeviceKey,
						                                    targetHostDatastores[0].UUID));
					});
			}
			return outgoing;
		}

		/// <summary>
		/// Builds a schedule that repeats every given days, hours and minutes, with an open,
		/// date-limited or count-limited range, and works out its next run.
		/// </summary>
		private Schedule GetIntervalSchedule(int intervalDays, int intervalHours, int intervalMinutes, DateTime startDateTime, DateTime endDateTime, int? numberOfOccurences)
		{
			Schedule schedule = null;
			try
			{
				EnterMethod("GetIntervalSchedule");
				// All three parts zero would give a zero span and the loop below could never
				// advance.
				if (intervalMinutes == 0 && intervalHours == 0 && intervalDays == 0)
				{
					throw new ArgumentException(
						"The interval schedule requires a greater than 0 interval. Please specify a positive IntervalMinutes, IntervalHours and/or IntervalDays.");
				}

				// An end date and an occurrence count exclude each other.
				if (endDateTime != DateTime.MinValue && numberOfOccurences != null)
				{
					throw new ArgumentException("RangeEndDate and RangeByOccurrence can not be both specified");
				}

				// A start of DateTime.MinValue means start now.
				if (startDateTime == DateTime.MinValue)
				{
					startDateTime = DateTime.Now;
				}

				schedule = new Schedule();
				schedule.Frequency = RecurrenceType.Interval;
				schedule.IntervalDay = intervalDays;
				schedule.IntervalHour = intervalHours;
				schedule.IntervalMinute = intervalMinutes;
				schedule.ExecutionDays = DaysOfWeek.All;
				schedule.Interval = 1;
				schedule.RangeStartDate = startDateTime.Date;
				schedule.StartTime = startDateTime;
				schedule.FirstDayOfWeek = FirstDayOfWeekSetting.Default;
				schedule.TypeOfSchedule = ScheduleType.Explicit;

				// Seconds and smaller parts are dropped, so the first run falls on a whole minute.
				DateTime initialNextRecurrence = new DateTime(
					startDateTime.Year, startDateTime.Month, startDateTime.Day,
					startDateTime.Hour, startDateTime.Minute, 0);

				// Now calculate the next scheduled occurrence properly.
				DateTime nextOccurrence = initialNextRecurrence;
				// The step is days, hours and minutes together: 1, 2, 30 gives 26 hours 30
				// minutes.
				TimeSpan span = new TimeSpan(intervalDays, intervalHours, intervalMinutes, 0);
				// Steps forward from the start until not in the past: start 08:00 with a 6-hour
				// span and now 15:20 goes 08:00, 14:00, 20:00, so the next run is 20:00.
				while (nextOccurrence < DateTime.Now)
				{
					nextOccurrence = nextOccurrence.Add(span);
				}
				schedule.NextRecurrence = nextOccurrence;

				// Neither limit given gives NoLimit with no end date; the occurrence count is
				// still set to 10.
				switch (endDateTime == DateTime.MinValue && numberOfOccurences == null)
				{
					case true:
						schedule.RangeLimit = ScheduleRangeLimitType.NoLimit;
						schedule.RangeEndDate = DateTime.MinValue;
						schedule.RangeMaxOccurrences = 10;
						break;
					default:
						// Only an end date given: limit by date, with the count still filled with
						// 10.
						switch (endDateTime != DateTime.MinValue)
						{
							case true:
								schedule.RangeLimit = ScheduleRangeLimitType.LimitByDate;
								schedule.RangeEndDate = endDateTime;
								schedule.RangeMaxOccurrences = 10;
								break;
							default:
								// Only a count given: limit by occurrences, with RangeEndDate set
								// to the current time.
								switch (numberOfOccurences != null)
								{
									case true:
										schedule.RangeLimit = ScheduleRangeLimitType.LimitByNumberOfOccurrences;
										schedule.RangeMaxOccurrences = (int) numberOfOccurences;
										schedule.RangeEndDate = DateTime.Now;
										break;
								}
								break;
						}
						break;
				}
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap("Call GetIntervalSchedule failed, reason: " + e.Message);
			}
			finally
			{
				LeaveMethod("GetIntervalSchedule");
			}
			return schedule;
		}

		/// <summary>
		/// Builds a monthly schedule on a given day of the month, every interval months, with an
		/// open, date-limited or count-limited range.
		/// </summary>
		private Schedule GetMonthlySchedule(int dayOfMonth, DateTime startDateTime, int? interval, DateTime endDateTime, int? numberOfOccurences)
		{
			Schedule schedule = null;
			try
			{
				EnterMethod("GetMonthlySchedule");
				// An end date and an occurrence count exclude each other.
				if (endDateTime != DateTime.MinValue && numberOfOccurences != null)
				{
					throw new ArgumentException(
						"endDate and numberOfOccurences can not be both specified");
				}

				// A null interval means every month.
				if (interval == null)
				{
					interval = 1; // 1 month
				}

				// A start of DateTime.MinValue means start now.
				if (startDateTime == DateTime.MinValue)
				{
					startDateTime = DateTime.Now;
				}

				schedule = new Schedule();
				schedule.Frequency = RecurrenceType.Monthly;
				schedule.ExecutionDays = DaysOfWeek.All;
				schedule.Interval = (int) interval;
				schedule.RangeStartDate = startDateTime.Date;
				schedule.StartTime = startDateTime;
				schedule.MonthOfYear = 0;
				// The day of the month is stored as given, with no range check here.
				schedule.DayOfMonth = dayOfMonth;
				schedule.FirstDayOfWeek = FirstDayOfWeekSetting.Default;
				schedule.TypeOfSchedule = ScheduleType.Explicit;
				// This replaces the date-only RangeStartDate set above with the start time
				// truncated to the minute.
				schedule.RangeStartDate = new DateTime(
					startDateTime.Year, startDateTime.Month, startDateTime.Day,
					startDateTime.Hour, startDateTime.Minute, 0);

				// Same three-way range choice as GetIntervalSchedule: no limit, limit by date, or
				// limit by occurrence count.
				switch (endDateTime == DateTime.MinValue && numberOfOccurences == null)
				{
					case true:
						schedule.RangeLimit = ScheduleRangeLimitType.NoLimit;
						schedule.RangeEndDate = DateTime.MinValue;
						schedule.RangeMaxOccurrences = 10;
						break;
					default:
						switch (endDateTime != DateTime.MinValue)
						{
							case true:
								schedule.RangeLimit = ScheduleRangeLimitType.LimitByDate;
								schedule.RangeEndDate = endDateTime;
								schedule.RangeMaxOccurrences = 10;
								break;
							default:
								switch (numberOfOccurences != null)
								{
									case true:
										schedule.RangeLimit = ScheduleRangeLimitType.LimitByNumberOfOccurrences;
										schedule.RangeMaxOccurrences = (int) numberOfOccurences;
										schedule.RangeEndDate = DateTime.Now;
										break;
								}
								break;
						}
						break;
				}
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap("Call GetMonthlySchedule failed, reason: " + e.Message);
			}
			finally
			{
				LeaveMethod("GetMonthlySchedule");
			}
			return schedule;
		}

		/// <summary>
		/// Builds a weekly schedule on the given days, every interval weeks, with an open,
		/// date-limited or count-limited range.
		/// </summary>
		private Schedule GetWeeklySchedule(DaysOfWeek daysOfWeek, DateTime startDateTime, int? interval, DateTime endDateTime, int? numberOfOccurences)
		{
			Schedule schedule = null;
			try
			{
				EnterMethod("GetWeeklySchedule");

				// An end date and an occurrence count exclude each other.
				if (endDateTime != DateTime.MinValue && numberOfOccurences != null)
				{
					throw new ArgumentException(
						"endDate and numberOfOccurences can not be both specified");
				}

				// A null interval means every week.
				if (interval == null)
				{
					interval = 1; // 1 week
				}

				// A start of DateTime.MinValue means start now.
				if (startDateTime == DateTime.MinValue)
				{
					startDateTime = DateTime.Now;
				}

				schedule = new Schedule();
				schedule.Frequency = RecurrenceType.Weekly;
				// The caller's day flags are stored unchanged; no check is made that any day is
				// set.
				schedule.ExecutionDays = daysOfWeek;
				schedule.Interval = (int) interval;
				schedule.RangeStartDate = startDateTime.Date;
				schedule.StartTime = startDateTime;
				schedule.MonthOfYear = 0;
				schedule.DayOfMonth = 0;
				schedule.FirstDayOfWeek = FirstDayOfWeekSetting.Default;
				schedule.TypeOfSchedule = ScheduleType.Explicit;
				// As in the monthly builder, this replaces the date-only range start with the
				// start time truncated to the minute.
				schedule.RangeStartDate = new DateTime(
					startDateTime.Year, startDateTime.Month, startDateTime.Day,
					startDateTime.Hour, startDateTime.Minute, 0);

				// Same three-way range choice as the other builders.
				switch (endDateTime == DateTime.MinValue && numberOfOccurences == null)
				{
					case true:
						schedule.RangeLimit = ScheduleRangeLimitType.NoLimit;
						schedule.RangeEndDate = DateTime.MinValue;
						schedule.RangeMaxOccurrences = 10;
						break;
					default:
						switch (endDateTime != DateTime.MinValue)
						{
							case true:
								schedule.RangeLimit = ScheduleRangeLimitType.LimitByDate;
								schedule.RangeEndDate = endDateTime;
								schedule.RangeMaxOccurrences = 10;
								break;
							default:
								switch (numberOfOccurences != null)
								{
									case true:
										schedule.RangeLimit = ScheduleRangeLimitType.LimitByNumberOfOccurrences;
										schedule.RangeMaxOccurrences = (int) numberOfOccurences;
										schedule.RangeEndDate = DateTime.Now;
										break;
								}
								break;
						}
						break;
				}
			}
			catch (Exception e)
			{
				LogException(e);
				SoapErrorHandler.ThrowSoap("Call GetWeeklySchedule failed, reason: " + e.Message);
			}
			finally
			{
				LeaveMethod("GetWeeklySchedule");
			}
			return schedule;
		}

		#endregion

		#region Logger Methods

		//No speedy way to override the on method call, so we need to encase the call in the smart inspect method.
		private void EnterMethod(string s)
		{
			// Each logging helper writes to both the SmartInspect main session and the Logger
			// instance, so the two logs record the same calls.
			SiAuto.Main.EnterMethod(this, s);
			Logger.Get().EnterMethod(s);
		}

		private void LeaveMethod(string s)
		{
			SiAuto.Main.LeaveMethod(this, s);
			Logger.Get().LeaveMethod(s);
		}

		/// <summary>
		/// Static, unlike the enter and leave helpers, because it doesn't pass the instance to
		/// SmartInspect.
		/// </summary>
		private static void WriteDebug(string s)
		{
			SiAuto.Main.LogDebug(s);
			Logger.Get().WriteDebug(s);
		}

		private static void LogException(Exception e)
		{
			SiAuto.Main.LogException(e);
			// SmartInspect gets the full exception object, while the Logger receives only the
			// message at fatal level.
			Logger.Get().WriteFatal(string.Format("Exception thrown: {0}", e.Message));
		}

		#endregion

		#endregion
	}
}
