/*
 * Implements the replication-job and backup-repository operations of the service host, turning the
 * API's types into the facade's DTOs and passing them to the inventory, connection, job and
 * repository services. The replication methods resolve the source machine and the target host,
 * fill in a ReplicationJobTemplateDTO with credentials, network mappings and disk mappings, save
 * it as a one-element batch, and may start it at once. The repository methods build a DTO for each
 * storage kind, verify it, and then pass the verification result to AddRepository, which decides
 * whether to save, import or reject it. Most public methods log entry and exit and route every
 * failure through LogException and SoapErrorHandler.ThrowSoap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Zalvitec.ixleVan.Localization;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Client.Service;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.Scheduling;
using Types = ixleVan.API.Types;
using ixleVan.API.Services.Common;
using ixleVan.API.Services.Common.Enumerations;
using ixleVan.API.Services.Mapping;


namespace ixleVan.API.Services
{
	public partial class VAPIHost : IVAPIHost
	{
        /// <summary>
        /// Builds, saves and optionally starts a new replication job, then returns the template as
        /// read back by GetJobTemplateById rather than the DTO built here; adapterMapping,
        /// targetDatastores and includedDisks must be non-null, because their Count or contents are
        /// read without a null check.
        /// </summary>
        public Types.Job.JobTemplate AddReplicationJob(string name,
                                                        string description,
                                                        Types.Inventory.VMEntity jobEntity,
                                                        Types.Job.ReplicationTypes type,
                                                        string targetHostMoRefId,
                                                        string targetHostConnectionName,
                                                        string replicateName,
                                                        List<string> adapterMapping,
                                                        string primaryTargetDatastoreUuidOrName,
                                                        List<string> targetDatastores,
                                                        List<int> includedDisks,
                                                        List<Types.Job.TransportType> transportFailover,
                                                        Types.Job.Schedule schedule,
                                                        List<string> notificationList,
                                                        Types.Job.ReplicationFlags flags,
                                                        bool runJobNow)
        
		{
		    // Stays an empty template when any step fails, since the catch block only logs and
		    // reports through SoapErrorHandler.
		    var returnValue = new Types.Job.ReplicationJobTemplate();
			try
			{
				EnterMethod("AddReplicationJob");
				
				// The target host has to be in the inventory under both its managed-object id and
				// its connection name; a null result stops the job before anything is built.
				var targetHost = inventoryService.FindHostByMoRefIdAndConnectionName(targetHostMoRefId, targetHostConnectionName);
			    if (targetHost == null)
			    {
			        throw new ArgumentException(string.Format("Host could not be found by it's morefid {0}.", targetHostMoRefId));
			    }
                // The source machine UUID must be a valid Guid string, or the Guid constructor
                // throws and the catch block reports it.
                validateHosts(new Guid(jobEntity.UUID), targetHost);

    			var templateList = new ReplicationJobTemplateDTO[1];
                var jobAction = JobActionTypes.Save;
                var job = new ReplicationJobTemplateDTO();

				// The source connection's credentials come from the inventory node's connection
				// name, and job.SourceConnectionId is read from them without a null check.
				var job_dto = jobEntity.ToDTO<InventoryNodeDTO>();
				var connection = connectionService.SearchForCredentials(job_dto.ConnectionName);
                var hCred = connectionService.SearchForHostCredentials(targetHost.Name);
				var vCcin = connectionService.SearchForVcCredentials(targetHost.ConnectionName);
				// With no replica name given, the source machine name gets a suffix, so a source
				// named "web01" yields "web01_Replica".
				if (string.IsNullOrEmpty(replicateName))
					job.ReplicaTemplateName = job_dto.Name + "_Replica";
                else
                    job.ReplicaTemplateName = replicateName;

			    job.SourceConnectionId = connection.ID;

			    // The primary datastore is resolved against the target host before any mapping is
			    // built, because the disk mapping below falls back on it.
			    var primaryDS = SetPrimaryDatastore(primaryTargetDatastoreUuidOrName, targetHost);
                job.PrimaryTargetDatastoreUuid = primaryDS.UUID;

				job.CreatedDate = DateTime.Now;
				job.Name = name;
				job.Description = description;

				job.InventoryNodeVirtualizationObjectId = job_dto.VirtualizationObjectRefID;
				job.InventoryNodeName = job_dto.Name;

				// With no vCenter credentials for the target host's connection,
				// TargetVcConnectionId is left at whatever the new DTO holds.
				if (vCcin != null)
				    job.TargetVcConnectionId = vCcin.ID;

		        // A target host without its own credentials is stored with Guid.Empty, which
		        // UpdateReplicationJob later treats as a sign to look the host up through the
		        // saved template.
		        job.TargetHostConnectionId = hCred == null ? Guid.Empty : hCred.ID;

				job.TargetHostMoRefId = targetHost.VirtualizationObjectRefID;
		
				job.SourceVirtualMachineUuid = jobEntity.UUID;
			    // The API enum value is turned into its name and parsed again, then cast to the
			    // facade enum; the cast keeps the underlying number of the parsed value.
			    job.ReplicationTechnologyType = (ReplicationTechnologyTypes)Enum.Parse(typeof(Types.Job.ReplicationTypes),type.ToString());

				job.Flags = (ReplicationFlagTypes)Enum.Parse(typeof(Types.Job.ReplicationFlags), flags.ToString());

				//schedule instance create using dto
                job.RecurrenceSchedule = schedule.ToDTO<RecurrenceDTO>();

				job.JobAction = jobAction;

				job.NotificationList = notificationList;

				// The source VM configuration is read through the source connection so that its
				// adapters and disks can be mapped onto the target host.
				IVirtualMachineConfig vm_config = inventoryService.GetVirtualMachineConfiguration(jobEntity.UUID, connection);
				
				var sourceAdapters = vm_config.GetAdapters();
				var targetNetworks = targetHost.Networks;
				var networkMapping = new List<Zalvitec.ixleVan.Facade.Replication.ReplicationNetworkMapping>();

                // When the target host has no networks, the job keeps an empty network mapping. An
                // empty adapterMapping selects the automatic assignment; a non-empty one selects
                // the user list.
                if (targetNetworks.Count > 0)
                {
				    if (adapterMapping.Count == 0)
				        networkMapping = AssignNetworksWithFirstNWforReplication(targetNetworks, sourceAdapters);
                    else
				        networkMapping = AssignNetworksWithUserListforReplication(adapterMapping, targetNetworks, sourceAdapters);
                }

				job.NetworkMappings = networkMapping;

				var sourceDisks = vm_config.GetDisks();
				var datastores = targetHost.Datastores;
				var diskMapping = new List<Zalvitec.ixleVan.Facade.Replication.ReplicationDiskMapping>();

				// Disks are put in a fixed order by the last two characters of their flat file
				// names, using a culture-sensitive compare, before the mapping is built. Every
				// FlatFileName must therefore be at least two characters long, or Substring
				// throws.
				sourceDisks.Sort(delegate(Zalvitec.ixleVan.Facade.VirtualMachine.VirtualMachineDisk x, Zalvitec.ixleVan.Facade.VirtualMachine.VirtualMachineDisk y)
				{
					return String.Compare(x.FlatFileName.Substring(x.FlatFileName.Length - 2), y.FlatFileName.Substring(y.FlatFileName.Length - 2));
				});

		        // With no target datastores listed, every disk is mapped through the primary
		        // datastore; otherwise the user list is matched against the target host's
		        // datastores, with the primary as a further input.
		        if (targetDatastores.Count == 0)
		        {
		            var defaultDatastore = PopulateDatastoresWithFirstDSforReplication(primaryDS, sourceDisks, includedDisks);
		            diskMapping = defaultDatastore;
		        }
		        else
		        {
		            diskMapping = PopulateDatastoresWithUserListforReplication(targetDatastores, primaryDS, datastores, sourceDisks, includedDisks);
		        }

				job.DiskMappings = diskMapping;

                job.TransportFailoverList = CreateTransportFailoverList(transportFailover);

				WriteDebug("JobTemplateDTO created");

				// The DTO is marked changed before it is put in the single-element array that
				// SaveJobTemplate takes.
				job.MarkChanged();
				templateList[0] = job;

				jobService.SaveJobTemplate(templateList);

				WriteDebug("Saved");

		        // The job is only started after it has been saved, because RunJobTemplateNow is
		        // given the job's ID.
		        if(runJobNow)
                    jobService.RunJobTemplateNow(new []{job.ID});

				WriteDebug("OK");

                // The result is cast to ReplicationJobTemplate, so the template stored under this
                // ID has to be a replication template.
                returnValue = (Types.Job.ReplicationJobTemplate)GetJobTemplateById(job.ID.ToString());
			}
			catch (Exception ex)
			{
				LogException(ex);
				SoapErrorHandler.ThrowSoap("Unable to AddReplicationJob: {0}" + ex.Message);
			}
			finally
			{
				LeaveMethod("AddReplicationJob");
			}
		    return returnValue;
		}

        /// <summary>
        /// Rebuilds an existing replication template from the API object, optionally moves it to a
        /// new target host, recomputes network and disk mappings for the resolved host, saves it
        /// and runs it if the template asks for RunNow.
        /// </summary>
        public void UpdateReplicationJob(Types.Job.ReplicationJobTemplate jobTemplate,
                                    Types.Inventory.HostEntity targetHost,
                                    List<string> adapterMapping,
                                    string primaryDatastore,
                                    List<string> targetDatastores,
                                    List<int> includedDisks,
                                    List<Types.Job.TransportType> transportFailover)
        {
            try
            {
                EnterMethod("UpdateReplicationJob");
                var templateList = new ReplicationJobTemplateDTO[1];
                var mapper = DescriptorDTOMapperFactory.Create(jobTemplate);
                // The mapper factory picks a mapper for the template's concrete type, and the
                // result becomes the DTO that is changed and saved.
                var job = mapper.ToDTO<ReplicationJobTemplateDTO>(jobTemplate); 
                // CreatedDate is reset to the time of this update.
                job.CreatedDate = DateTime.Now;
                // A host whose VirtualizationObjectRefID equals the value in a newly built
                // HostEntity counts as "not given", and the current target stays in place.
                if (targetHost.VirtualizationObjectRefID != new Types.Inventory.HostEntity().VirtualizationObjectRefID)
                {
                    var targetHostNode = targetHost.ToDTO<HostSystemNodeDTO>();
                    validateHosts(new Guid(jobTemplate.SourceVirtualMachineUuid), targetHost);
                    var hCred = connectionService.SearchForHostCredentials(targetHostNode.Name);
                    // Unlike AddReplicationJob, a new target host must have host credentials here;
                    // without them the update is rejected instead of being stored with Guid.Empty.
                    if (hCred == null)
                        throw new ArgumentException(string.Format("Target host {0} is un-credentialed", targetHostNode.Name));
                    job.TargetHostConnectionId = hCred.ID;

                    var vCcin = connectionService.SearchForVcCredentials(targetHostNode.ConnectionName);
                    if (vCcin != null)
                        job.TargetVcConnectionId = vCcin.ID;
                }


                HostSystemNodeDTO resultHost = null;
                // A template with no host connection id finds its host through the stored
                // template's target MoRef; otherwise the host comes straight from the connection
                // id.
                if (job.TargetHostConnectionId == Guid.Empty)
                {
                    var jdto = jobService.GetJobTemplateById(jobTemplate.TemplateVersionID, JobTypes.Replication) as ReplicationJobTemplateDTO;
                    if (jdto != null) 
                        resultHost =
                            inventoryService.FindNodeInInventory(jdto.TargetHostMoRefId) as
                            HostSystemNodeDTO;
                }
                else
                {
                    resultHost = inventoryService.GetHostSystemNodeByHostConnectionId(job.TargetHostConnectionId);
                }
                // Both lookup paths end here, so a host that can't be resolved either way stops
                // the update before any mapping is built.
                if (resultHost == null)
                    throw new ArgumentException(
                        string.Format("The host name {0} is misspelled or the host is not licensed", targetHost));

                job.TargetHostMoRefId = resultHost.VirtualizationObjectRefID;

                DatastoreDTO primaryDS;
                // A new primary datastore is resolved when one is passed or when the template has
                // none; otherwise the stored UUID is matched case-insensitively against the
                // resolved host's datastores. That Find can return null when the stored datastore
                // is no longer on this host.
                if (!string.IsNullOrEmpty(primaryDatastore) || job.PrimaryTargetDatastoreUuid == null)
                {
                    primaryDS = SetPrimaryDatastore(primaryDatastore,resultHost);
                    job.PrimaryTargetDatastoreUuid = primaryDS.UUID;
                }
                else
                {
                    primaryDS = resultHost.Datastores.Find(d => d.UUID.ToUpperInvariant() == job.PrimaryTargetDatastoreUuid.ToUpperInvariant());
                }

                // The VM configuration is read through the template's own source connection, not
                // through a search by connection name as in AddReplicationJob.
                var connect = connectionService.GetConnection(jobTemplate.SourceConnectionId);

                var vm_config = inventoryService.GetVirtualMachineConfiguration(jobTemplate.SourceVirtualMachineUuid, connect);

                var sourceAdapters = vm_config.GetAdapters();
                var targetNetworks = resultHost.Networks;
                var networkMapping = new List<Zalvitec.ixleVan.Facade.Replication.ReplicationNetworkMapping>();

                // Same network rule as in AddReplicationJob: with no target networks the mapping
                // is left empty, and an empty adapterMapping selects automatic assignment.
                if (targetNetworks.Count > 0)
                {
                    if (adapterMapping.Count == 0)
                        networkMapping = AssignNetworksWithFirstNWforReplication(targetNetworks, sourceAdapters);
                    else
                        networkMapping = AssignNetworksWithUserListforReplication(adapterMapping, targetNetworks,
                                                                                  sourceAdapters);
                }

                job.NetworkMappings = networkMapping;

                var sourceDisks = vm_config.GetDisks();
                var datastores = resultHost.Datastores;
                var diskMapping = new List<Zalvitec.ixleVan.Facade.Replication.ReplicationDiskMapping>();

                // Same ordering as in AddReplicationJob, by the last two characters of each disk's
                // flat file name; names shorter than two characters make Substring throw.
                sourceDisks.Sort(
                    delegate(Zalvitec.ixleVan.Facade.VirtualMachine.VirtualMachineDisk x,
                             Zalvitec.ixleVan.Facade.VirtualMachine.VirtualMachineDisk y)
                        {
                            return String.Compare(x.FlatFileName.Substring(x.FlatFileName.Length - 2),
                                                  y.FlatFileName.Substring(y.FlatFileName.Length - 2));
                        });

                if (targetDatastores.Count == 0)
                {
                    var defaultDatastore = PopulateDatastoresWithFirstDSforReplication(primaryDS, sourceDisks, includedDisks);
                    diskMapping = defaultDatastore;
                }
                else
                {
                    diskMapping = PopulateDatastoresWithUserListforReplication(targetDatastores, primaryDS, datastores, sourceDisks, includedDisks);
                }

                job.DiskMappings = diskMapping;

                job.TransportFailoverList = CreateTransportFailoverList(transportFailover);

                WriteDebug("JobTemplateDTO created");

                templateList[0] = job;

                jobService.SaveJobTemplate(templateList);

                WriteDebug("Saved");

                // Only a template whose JobAction is RunNow is started after saving; other actions
                // just save it.
                if (jobTemplate.JobAction == Types.Job.JobActionType.RunNow) 
                    jobService.RunJobTemplateNow(new[] {job.ID});

                WriteDebug("OK");
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to UpdateReplicationJob: {0}" + ex.Message);
            }
            finally
            {
                LeaveMethod("UpdateReplicationJob");
            }

        }
        /// <summary>
        /// Returns the environment-variable string that the repository service reports for the
        /// repository; this method has no try/catch, so a malformed Id (FormatException from the
        /// Guid constructor) or a service error reaches the caller directly.
        /// </summary>
        public string GetRepositoryEnvironmentVariables(Types.Storage.Repository repository)
        {
            var repoDto = repositoryService.GetByID(new Guid(repository.Id));
            string mountPoint, envs;
            repositoryService.GetRepositoryInformation(repoDto, out mountPoint, out envs);
            return envs;
            
        }

        /// <summary>
        /// Uses the same GetRepositoryInformation call as GetRepositoryEnvironmentVariables, but
        /// returns the mount point output rather than the environment variables.
        /// </summary>
        public string GetRepositoryRelativePath(Types.Storage.Repository repository)
        {
            var repoDto = repositoryService.GetByID(new Guid(repository.Id));
            string mountPoint, envs;
            repositoryService.GetRepositoryInformation(repoDto, out mountPoint, out envs);
            return mountPoint;
        }

		/// <summary>
		/// Lists repositories converted to API objects, leaving out built-in ones and keeping only
		/// the requested type unless ALL is passed. When nothing matches, the result is an empty
		/// list.
		/// </summary>
		public List<Types.Storage.Repository> GetRepositories(Types.Storage.RepositoryType type)
		{
			var returnValue = new List<Types.Storage.Repository>();

			try
			{
				EnterMethod("GetRepositories");
				WriteDebug("Getting Repository List from Service.");

				var repositories = repositoryService.GetAll();

				foreach (var r in repositories)
				{
                    // Built-in repositories are skipped before the type filter, so they are left
                    // out even when ALL is requested.
                    if (r.Type != RepositoryTypes.BuiltIn)
                    {
                        WriteDebug(String.Format("Got Repository Named: {0}", r.Name));
                        var repo = r.FromDTO<Types.Storage.Repository>();
                        if (type != Types.Storage.RepositoryType.ALL)
                        {
                            if (repo.RepositoryType == type)
                                returnValue.Add(repo);
                        }
                        else
                            returnValue.Add(repo);
                    }
				}

				WriteDebug("OK");
			}
			catch (Exception ex)
			{
				LogException(ex);
				SoapErrorHandler.ThrowSoap("Unable to retrieve repository list. " + ex.Message);
			}
			finally
			{
				LeaveMethod("GetRepositories");
			}

		    return returnValue;
		}

		/// <summary>
		/// Applies the chosen import option. Save runs when the option is None or overwrite is set;
		/// the import calls depend on the option alone, so overwrite together with ReadOnly gives a
		/// Save followed by Import(repo, true).
		/// </summary>
		void ConfirmChange(RepositoryDTO repoDTO, bool overwrite, ImportOptions importoption)
		{
			if (importoption == ImportOptions.None || overwrite)
				repositoryService.Save(repoDTO);
			// Import's second argument is true only for ReadOnly; PointToExistingLocation and
			// ReadWrite both import with false.
			if (importoption == ImportOptions.ReadOnly)
				repositoryService.Import(repoDTO, true);
			if (importoption == ImportOptions.PointToExistingLocation || importoption == ImportOptions.ReadWrite)
				repositoryService.Import(repoDTO, false);
		}

		/// <summary>
		/// Turns the repository service's verification status into an action: save it, import it
		/// through ConfirmChange, reuse a repository that already exists, or reject it. A status
		/// with no case here falls through the switch, and nothing is saved.
		/// </summary>
		void AddRepository(RepositoryVerificationResult result,
		    RepositoryDTO repo,
		    bool overwrite,
		    ImportOptions importoption)
		{
			switch (result.Status)
			{
			    case RepositoryStatusTypes.IsNew:
			        // a location that already holds save points (not known to this database) may be imported
			        if (result.ExistingSavePoints != null && result.ExistingSavePoints.Count > 0)
			            ConfirmChange(repo, overwrite, importoption);
			        else
			            repositoryService.Save(repo);
			        break;
			    // Both a location not found and an active configuration lead to a plain save of
			    // the new DTO.
			    case RepositoryStatusTypes.NotFound:
			    case RepositoryStatusTypes.ConfigActive:
			        repositoryService.Save(repo);
			        break;
			    // A usage error aborts the addition with OperationCanceledException, and the
			    // status appears in the message.
			    case RepositoryStatusTypes.UsageError:
			        throw new OperationCanceledException(
			            string.Format(
			                "Can not add repository at this time  due to repository status errors:{0}.  Refer to product documentation to resolve the problem.",
			                result.Status));
			    case RepositoryStatusTypes.ConfigInactive:
			        {
			            // An inactive configuration is passed to the repository service together
			            // with the repository it would replace; this method neither saves nor
			            // imports in that case.
			            repositoryService.ProcessConfigInactive(result.RepositoryToOverwrite, repo);
			            break;
			        }
			    // The existing repository is reset from the new DTO first, and then that existing
			    // object, not the new DTO, goes through ConfirmChange.
			    case RepositoryStatusTypes.ConfigInvalid:
			        repositoryService.ResetRepositoryDTO(result.RepositoryToOverwrite, repo);
			        ConfirmChange(result.RepositoryToOverwrite, overwrite, importoption);
			        break;
			    // A valid configuration keeps the read-only flag of the repository it matches,
			    // when there is one, before the import option is applied.
			    case RepositoryStatusTypes.ConfigValid:
			        if(result.RepositoryToOverwrite != null)
			            repo.IsReadOnly = result.RepositoryToOverwrite.IsReadOnly;
			        ConfirmChange(repo, overwrite, importoption);
			        break;
			}
		}
	    /// <summary>
	    /// Adds an SFTP repository: builds the DTO, checks the encryption key, verifies the
	    /// location and lets AddRepository act on the result. A null port is stored as null on the
	    /// DTO.
	    /// </summary>
	    public void AddSftpRepository(string name,
			 string description,
			 string host,
             int? port,
			 string targetDirectory,
			 string userName,
			 string password,
			 Int16 timeout,
			 bool overwrite,
			 bool encryption,
			 string encryptionPassword,
            ImportOptions importoption)
	    {
	        try
	        {
	            EnterMethod("AddSftpRepository");

	            var repo = new SFTPRepositoryDTO
	                {
	                    Name = name,
	                    Description = description,
	                    HostName = host,
	                    TargetDirectory = targetDirectory,
	                    Port = port,
	                    UserName = userName,
	                    UserPassword = password,
	                    Timeout = timeout,
	                    Encryption = encryption,
	                    EncryptionKey = encryptionPassword
	                };

	            // The encryption key is checked before the location is verified, so a bad key
	            // stops the addition before VerifyRepository is called.
	            VerifyEncryptionKey(repo);
	            var result = repositoryService.VerifyRepository(repo);
	            AddRepository(result, repo, overwrite, importoption);
	            WriteDebug("OK");

	        }
	        catch (Exception ex)
	        {
	            LogException(ex);
	            SoapErrorHandler.ThrowSoap("Unable to Add Repository. " + ex.Message);
	        }
	        finally
	        {
	            LeaveMethod("AddSftpRepository");
	        }
	    }

	    /// <summary>
	    /// Adds a CIFS repository in the same order as the SFTP variant: DTO, encryption key check,
	    /// verification, then AddRepository; it carries a share name and a domain but no port or
	    /// timeout.
	    /// </summary>
	    public void AddCifsRepository(string name,
			 string description,
			 string host,
			 string shareName,
			 string targetDirectory,
			 string domain,
			 string userName,
			 string password,
			 bool overwrite,
			 bool encryption,
			 string encryptionPassword,
            ImportOptions importoption)
	    {
	        try
	        {
	            EnterMethod("AddCifsRepository");

	            var repo = new CIFSRepositoryDTO
	                {
	                    Name = name,
	                    Description = description,
	                    HostName = host,
	                    ShareName = shareName,
	                    TargetDirectory = targetDirectory,
	                    DomainName = domain,
	                    UserName = userName,
	                    UserPassword = password,
	                    Encryption = encryption,
	                    EncryptionKey = encryptionPassword
	                };

	            VerifyEncryptionKey(repo);
	            var result = repositoryService.VerifyRepository(repo);
	            AddRepository(result, repo, overwrite, importoption);
	            WriteDebug("OK");
	        }
	        catch (Exception ex)
	        {
	            LogException(ex);
	            SoapErrorHandler.ThrowSoap("Unable to Add Repository. " + ex.Message);
	        }
	        finally
	        {
	            LeaveMethod("AddCifsRepository");
	        }


	    }

		/// <summary>
		/// Adds a DD Boost repository and first makes sure its storage unit exists on the device,
		/// creating it when the device's list does not contain it.
		/// </summary>
		public void AddDdbRepository(string name,
			 string description,
			 string host,
			 string storageunit,
			 string userName,
			 string password,
			 bool overwrite,
            ImportOptions importoption)
	    {
	        try
	        {
	            EnterMethod("AddDdbRepository");

	            // This DTO sets no encryption fields, but VerifyEncryptionKey still runs on it, as
	            // it does in the other add methods.
	            var repo = new DDBoostRepositoryDTO
	                {
	                    Name = name,
	                    Description = description,
	                    HostName = host,
	                    StorageUnit = storageunit,
	                    UserName = userName,
	                    UserPassword = password
	                };

	            VerifyEncryptionKey(repo);

	            // get the list of storage units
	            try
	            {
	                var getListOfStorageUnits = repositoryService.GetDdbStorageUnits(repo);

	                // The service returns either one of two fixed marker strings, compared after
	                // trimming, or the list of units as text.
	                switch (getListOfStorageUnits.Trim())
	                {
	                    case "DDB_STORAGE_UNITS FAILED":
	                        SoapErrorHandler.ThrowSoap("Unable to get list of DDB storage units.");
	                        break;
	                    case "DDB_STORAGE_UNITS NONE":
	                        SoapErrorHandler.ThrowSoap("There are no storage units configured on the DD device.");
	                        break;
	                    default:
	                        // The requested name must appear as a whole word in the list: with a
	                        // list "su1 su10", "su1" matches, but "su" does not, because no word
	                        // boundary follows it. Regex.Escape lets names with regex characters
	                        // be matched literally.
	                        if (
	                            !System.Text.RegularExpressions.Regex.IsMatch(getListOfStorageUnits,
	                                                                          string.Format(@"\b{0}\b",
	                                                                                        System.Text.RegularExpressions.Regex.
	                                                                                            Escape(storageunit))))
	                        {
	                            var result = repositoryService.CreateStorageUnit(storageunit, host, userName, password);
	                            // An empty string from CreateStorageUnit means success; any other
	                            // text is passed on as the reason it failed.
	                            if (result != string.Empty)
	                                SoapErrorHandler.ThrowSoap(
	                                    string.Format(
	                                        "The Storage unit {0} cannot be added on the DD device. Reason: {1}", storageunit,
	                                        result));
	                        }

	                        break;
	                }
	            }
	            catch (Exception ex)
	            {
	                LogException(ex);
	                SoapErrorHandler.ThrowSoap("Unable to get list of DDB storage units. " + ex.Message);
	            }
	            // Verification and AddRepository run only after the storage-unit step, so the
	            // repository is checked against a unit that exists or was just created.
	            var result2 = repositoryService.VerifyRepository(repo);
	            AddRepository(result2, repo, overwrite, importoption);
	            WriteDebug("OK");

	        }
	        catch (Exception ex)
	        {
	            LogException(ex);
	            SoapErrorHandler.ThrowSoap("Unable to Add Repository. " + ex.Message);
	        }
	        finally
	        {
	            LeaveMethod("AddDdbRepository");
	        }
	    }

        /// <summary>
        /// Returns the raw storage-unit list text from the device for the given repository, after
        /// checking it against the two marker strings that mean failure or no units.
        /// </summary>
        public string GetDDBStorageUnits(Types.Storage.Repository repo)
        {
            var retVal = string.Empty;
            try
            {
                EnterMethod("GetDDBStorageUnits");

                retVal = repositoryService.GetDdbStorageUnits(repo.ToDTO<RepositoryDTO>());

                switch(retVal.Trim())
                {
                    case "DDB_STORAGE_UNITS FAILED":
                        SoapErrorHandler.ThrowSoap("Unable to get list of DDB storage units.");
                        break;
                    case "DDB_STORAGE_UNITS NONE":
                        SoapErrorHandler.ThrowSoap("There are no storage units configured on the DD device.");
                        break;
                }

                WriteDebug("OK");

            }
            catch (Exception ex)
            {
                // The return value is cleared before reporting, so the failure marker text is not
                // returned through this path.
                retVal = string.Empty;
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to get list of DDB storage units. " + ex.Message);
            }
            finally
            {
                LeaveMethod("GetDDBStorageUnits");
            }

            return retVal;
        }

	    /// <summary>
	    /// Deletes a DD Boost repository and its storage unit: the repository record is removed
	    /// first and then the unit on the device, using the password passed in, since it is not
	    /// taken from the repository object. Any other repository kind does nothing, and no error
	    /// is raised.
	    /// </summary>
	    public void DeleteDDBStorageUnit(Types.Storage.Repository repo, string password)
        {
            try
            {
                EnterMethod("DeleteDDBStorageUnit");

                if (repo is Types.Storage.DdbRepository)
                {
                    // first remove repository concept from DDC
                    RemoveRepository(new Guid(repo.Id), true);

                    // now remove storage unit from DDR

                    repositoryService.DeleteStorageUnit(((Types.Storage.DdbRepository)repo).StorageUnit, repo.HostName, repo.UserName, password);
                }

            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to delete storage unit from DD device. " + ex.Message);
            }
            finally
            {
                LeaveMethod("DeleteDDBStorageUnit");
            }
        }
    }
}
