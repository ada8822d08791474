/*
 * Builds and stores restore job templates for a virtual machine save point, either as a new job or
 * as an update to an existing one. Both methods fill the class member rsp in the same order:
 * target host, primary datastore, host connection, repository, save point, then per-disk
 * datastores and per-adapter networks. Each step relies on the one before it. The filled rsp is
 * then placed into a RestoreJobTemplateDTO, which the job service saves and can run at once. Any
 * exception is logged and turned into a SOAP fault.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.Facade.Scheduling;
using Zalvitec.ixleVan.Facade.Enumerations;


using Zalvitec.Common.DTO;
using Zalvitec.Common.DTO.Authorization;

using ixleVan.API.Services.Mapping;
using ixleVan.API.Services.Mapping.NonDTO;
using ixleVan.API.Services.Common;

using System.Linq;
using ixleVan.API.Types.Job;
using ixleVan.API.Types.Storage;

namespace ixleVan.API.Services
{
	public partial class VAPIHost : IVAPIHost
	{
		public ixleVan.API.Types.Job.JobTemplate AddRestoreJob(
			string name,
			string description,
			ixleVan.API.Types.Storage.SavePoint sp,
			string VMName,
			string targetHost,
			string primaryDatastore,
			List<string> targetDatastores,
			List<string> skipDisks,
			List<string> adapterMapping,
			List<string> skipAdapters,
			ixleVan.API.Types.Job.Schedule schedule,
			RestoreFlags flags,
			List<string> notificationList,
			bool runJobNow,
			ixleVan.API.Types.Job.TransportConfiguration transportConfig)
		{
			// Starts as an empty template so that the method has something to return if it fails
			// before the saved template is read back.
			ixleVan.API.Types.Job.RestoreJobTemplate template = new ixleVan.API.Types.Job.RestoreJobTemplate();

			try
			{
				EnterMethod("AddRestoreJob");
				if (!string.IsNullOrEmpty(VMName))
				{
					rsp.MachineName = VMName;
				}
				else
				{
					rsp.MachineName = sp.VmName;
				}
				HostSystemNodeDTO host;
				// When the target is the save point's own inventory source, the host is found from
				// the VM's UUID, so the VM's current host is used. Otherwise the host is looked up
				// by the given host name.
				host = targetHost == sp.InventorySourceName ? inventoryService.FindHostForVmByVmIdentifier(sp.VmUuid) : inventoryService.GetHostSytemNodeByHostName(targetHost);
				if (host == null)
				{
					throw new ArgumentException(string.Format("The host could not be found by the name {0}.", targetHost));
				}
				rsp.RestoreTargetHost = host;

				List<DatastoreDTO> hostDSList = inventoryService.GetDatastoresForHost(host);
				// The primary datastore is resolved against the chosen host, so the host must be
				// known before this step.
				DatastoreDTO primaryDS = SetPrimaryDatastore(primaryDatastore, host);
				rsp.PrimaryDatastore = primaryDS;

				rsp.Connection = connectionService.SearchForHostCredentials(host.Name);
				if (rsp.Connection == null)
				{
					throw new ArgumentException("Target host connection not found.");
				}
				// The repository is matched by the save point's RepositoryID. If there is no
				// match, the value is null.
				rsp.Repository = repositoryService.GetAll().Where(repo => repo.ID == sp.RepositoryID).FirstOrDefault();

				List<VirtualMachineDisk> virtualmachinedisklist = new List<VirtualMachineDisk>();
				List<VirtualMachineAdapter> virtualmachineadapterlist = new List<VirtualMachineAdapter>();
				if (rsp != null)
				{
					// The save point stored in the repository is preferred. If the lookup gives
					// null, rsp keeps whatever save point it already held.
					rsp.SavePoint = (VirtualSavePointDTO)repositoryService.GetSavePoint(new Guid(sp.Id)) ?? rsp.SavePoint;
					if (rsp.SavePoint == null)
					{
						// As a last resort, the save point is built by mapping the API SavePoint
						// passed in.
						rsp.SavePoint = DescriptorMapper.ToDTO<VirtualSavePointDTO>(sp);
					}
				}
				if (rsp.SavePoint != null)
				{
					virtualmachinedisklist = rsp.SavePoint.VirtualMachineConfig.GetDisks();
				}
				rsp.RestoreDisks = new List<RestoreDisk>();

				// Disks are ordered by the last two characters of their flat file name, so names
				// ending "01" and "02" sort in that order. This ordering lines up the disk list
				// with the positions used by the skip list and the user datastore list. A name
				// shorter than two characters makes Substring throw, and the catch block handles
				// it.
				virtualmachinedisklist.Sort((x, y) => string.Compare(x.FlatFileName.Substring(x.FlatFileName.Length - 2), y.FlatFileName.Substring(y.FlatFileName.Length - 2)));
				List<int> skipDisk = validateSkipList(skipDisks);
				// Datastores are chosen in this order: an explicit user list first, then the
				// primary datastore for every disk when the target host name differs from the
				// resolved host's name, and otherwise the disks' original datastores on this host.
				if (targetDatastores.Count != 0)
				{
					PopulateDatastoresWithUserList(targetDatastores, hostDSList, virtualmachinedisklist, skipDisk);
				}
				else if (targetHost != host.Name)
				{
					PopulateDatastoresWithFirstDS(primaryDS, virtualmachinedisklist, skipDisk);
				}
				else
				{
					PopulateDatastoresWithOriginal(hostDSList, virtualmachinedisklist, skipDisk);
				}

				//Assigning Networks
				rsp.NetworkMapping = new List<RestoreAdapter>();
				List<NetworkDTO> networklist = host.Networks;
				// When the host reports no networks, no adapter mapping is made and NetworkMapping
				// stays empty.
				if (networklist.Count > 0)
				{
					List<int> skipAdapter = validateSkipList(skipAdapters);
					if (rsp.SavePoint != null)
					{
						virtualmachineadapterlist = rsp.SavePoint.VirtualMachineConfig.GetAdapters();
					}
					// Adapters are sorted by the last two characters of their labels, the same way
					// disks are sorted, so that skip indices and the mapping list line up with
					// adapter order.
					virtualmachineadapterlist.Sort((x, y) => string.Compare(x.Label.Substring(x.Label.Length - 2), y.Label.Substring(y.Label.Length - 2)));
					if (adapterMapping.Count != 0)
					{
						AssignNetworksWithUserList(adapterMapping, networklist, virtualmachineadapterlist, skipAdapter);
					}
					else if (targetHost != host.Name)
					{
						// Every adapter that is not skipped gets the host's first network.
						AssignNetworksWithFirstNW(networklist[0], virtualmachineadapterlist, skipAdapter);
					}
					else
					{
						AssignNetworksWithOriginal(networklist, virtualmachineadapterlist, skipAdapter);
					}
				}

				// The template is saved without being run. Running it is a separate step,
				// controlled by runJobNow.
				JobActionTypes jat = JobActionTypes.SaveJobTemplateOnly;
				RestoreJobTemplateDTO job = new RestoreJobTemplateDTO
												{
													CreatedDate = DateTime.Now,
													Name = name,
													Description = description,
													Flags = (RestoreFlagTypes)Enum.Parse(typeof(RestoreFlagTypes), flags.ToString()),
													RecurrenceSchedule = DescriptorMapper.ToDTO<RecurrenceDTO>(schedule),
													SavePointSet = new RestoreSavePointSetDTO(),
													JobAction = jat,
													NotificationList = notificationList,
													TransportConfiguration = TransportConfigurationDTOMapper.ToDTO(transportConfig)
												};

				job.SavePointSet.SavePoints.Add(rsp);

				WriteDebug("JobTemplateDTO created");

				// The DTO is marked as changed before it is saved.
				job.MarkChanged();
				jobService.SaveJobTemplate(new[] { job });

				WriteDebug("Saved");

				if (runJobNow)
				{
					jobService.RunJobTemplateNow(new[] { job.ID });
					WriteDebug("Job submitted to run");
				}

				WriteDebug("OK");

				// The template is read back by ID, so the caller gets the stored version rather
				// than the local DTO.
				template = (RestoreJobTemplate)this.GetJobTemplateById(job.ID.ToString());
			}
			catch (Exception ex)
			{
				LogException(ex);
				SoapErrorHandler.ThrowSoap("Unable to AddRestoreJob: {0}" + ex.Message);
			}
			finally
			{
				LeaveMethod("AddRestoreJob");
			}
			return template;
		}

		public void UpdateRestoreJob(
			ixleVan.API.Types.Job.RestoreJobTemplate jobTemplate,
			ixleVan.API.Types.Storage.SavePoint sp,
			string VMName,
			string targetHost,
			string primaryDatastore,
			List<string> targetDatastores,
			List<string> skipDisks,
			List<string> adapterMapping,
			List<string> skipAdapters,
			ixleVan.API.Types.Job.TransportConfiguration transportConfig)
		{
			try
			{
				EnterMethod("UpdateRestoreJob");
				bool sourcepointfound = false;
				WebServiceConnectionDTO cred = null;

				// Looks for the job's restore entry whose save point ID matches sp. Only the first
				// match is used, because the loop breaks after it.
				foreach (RestoreSavePoint item in jobTemplate.SavePointList)
				{
					if (item.SavePoint.Id == sp.Id)
					{
						//workaround for password as it is not exporting, get the credentials for the host
						if (string.IsNullOrEmpty(item.TargetHostConnectionPassword))
						{
							// The connection is looked up from the first save point entry's target
							// host name. If that finds nothing, the lookup falls back to that
							// entry's connection host.
							cred = inventoryService.GetConnectionByName(jobTemplate.SavePointList[0].TargetHost.Name) ?? inventoryService.GetConnectionByName(jobTemplate.SavePointList[0].TargetHostConnection.Host);
							if (cred != null)
							{
								item.TargetHostConnectionPassword = cred.WebServiceCredentials.Password;
								// A missing user name is filled in from the same credentials, but
								// only when it is null.
								if (item.TargetHostConnection.User == null) item.TargetHostConnection.User = cred.WebServiceCredentials.User;
							}
						}

						// rsp is rebuilt from the matched entry, so settings stored in the job,
						// such as the primary datastore, carry over into the steps below.
						rsp = Mapping.NonDTO.RestoreSavePointDTOMapper.ToDTO(item);

						sourcepointfound = true;
						break;
					}
				}

				IDescriptorDTOMapper descriptorDtoMapper = DescriptorDTOMapperFactory.Create(sp);

				// When sp is not in the job, the save point is mapped from sp, and rsp's other
				// values stay as they were.
				if (rsp != null & !sourcepointfound)
				{
					rsp.SavePoint = descriptorDtoMapper.ToDTO<VirtualSavePointDTO>(sp);
				}

				if (!string.IsNullOrEmpty(VMName))
				{
					rsp.MachineName = VMName;
				}
				HostSystemNodeDTO host;
				// An empty target host, or one equal to the save point's source, means the VM's
				// current host.
				if (string.IsNullOrEmpty(targetHost) || targetHost == sp.InventorySourceName)
				{
					host = inventoryService.FindHostForVmByVmIdentifier(sp.VmUuid);
				}
				else
				{
					// The target host is searched by exact name among the inventory's host nodes.
					host = (inventoryService.GetInventoryByType<HostSystemNodeDTO>()).Where(h => h.Name == targetHost).FirstOrDefault();
				}
				if (host == null)
				{
					throw new ArgumentException(string.Format("The host name {0} is misspelled or the host is not licensed", targetHost));
				}
				rsp.RestoreTargetHost = host;
				List<DatastoreDTO> hostDSList = inventoryService.GetDatastoresForHost(host);
				DatastoreDTO primaryDS;
				// If no primary datastore is given, the one already stored in rsp is kept. A new
				// one is resolved only when a name is given or none is stored.
				if (string.IsNullOrEmpty(primaryDatastore) && rsp.PrimaryDatastore != null)
				{
					primaryDS = rsp.PrimaryDatastore;
				}
				else
				{
					primaryDS = SetPrimaryDatastore(primaryDatastore, host);
					rsp.PrimaryDatastore = primaryDS;
				}
				rsp.Connection = connectionService.SearchForHostCredentials(host.Name);
				List<RepositoryDTO> repositories = repositoryService.GetAll();
				rsp.Repository = repositories.Where(repo => repo.ID == sp.RepositoryID).FirstOrDefault();

				List<VirtualMachineDisk> virtualmachinedisklist = new List<VirtualMachineDisk>();
				List<VirtualMachineAdapter> virtualmachineadapterlist = new List<VirtualMachineAdapter>();
				if (rsp != null)
				{
					// Unlike the add path, this overwrites rsp.SavePoint with the repository
					// lookup, falling back only to mapping sp.
					rsp.SavePoint = (VirtualSavePointDTO)repositoryService.GetSavePoint(new Guid(sp.Id));
					if (rsp.SavePoint == null)
					{
						rsp.SavePoint = DescriptorMapper.ToDTO<VirtualSavePointDTO>(sp);
					}
				}
				if (rsp.SavePoint != null)
				{
					virtualmachinedisklist = rsp.SavePoint.VirtualMachineConfig.GetDisks();
				}
				rsp.RestoreDisks = new List<RestoreDisk>();

				virtualmachinedisklist.Sort((x, y) => string.Compare(x.FlatFileName.Substring(x.FlatFileName.Length - 2), y.FlatFileName.Substring(y.FlatFileName.Length - 2)));
				List<int> skipDisk = validateSkipList(skipDisks);
				if (targetDatastores.Count != 0)
				{
					PopulateDatastoresWithUserList(targetDatastores, hostDSList, virtualmachinedisklist, skipDisk);
				}
				else if (!string.IsNullOrEmpty(targetHost) && targetHost != host.Name)
				{
					PopulateDatastoresWithFirstDS(primaryDS, virtualmachinedisklist, skipDisk);
				}
				else
				{
					PopulateDatastoresWithOriginal(hostDSList, virtualmachinedisklist, skipDisk);
				}

				//Assigning Networks
				rsp.NetworkMapping = new List<RestoreAdapter>();
				List<NetworkDTO> networklist = host.Networks;
				if (networklist.Count > 0)
				{
					List<int> skipAdapter = validateSkipList(skipAdapters);
					if (rsp.SavePoint != null)
					{
						virtualmachineadapterlist = rsp.SavePoint.VirtualMachineConfig.GetAdapters();
					}
					virtualmachineadapterlist.Sort((x, y) => string.Compare(x.Label.Substring(x.Label.Length - 2), y.Label.Substring(y.Label.Length - 2)));
					if (adapterMapping.Count != 0)
					{
						AssignNetworksWithUserList(adapterMapping, networklist, virtualmachineadapterlist, skipAdapter);
					}
					else if (targetHost != host.Name)
					{
						AssignNetworksWithFirstNW(networklist[0], virtualmachineadapterlist, skipAdapter);
					}
					else
					{
						AssignNetworksWithOriginal(networklist, virtualmachineadapterlist, skipAdapter);
					}
				}

				// The whole job is rebuilt from the API template, and rsp is then merged back into
				// it below.
				IDescriptorDTOMapper dtoMapper = DescriptorDTOMapperFactory.Create(jobTemplate);
				RestoreJobTemplateDTO job = dtoMapper.ToDTO<RestoreJobTemplateDTO>(jobTemplate);
				//if it's a completely new save point not in job template, it will run as the only save point stated.
				for (int i = 0; i < job.SavePointSet.SavePoints.Count; i++)
				{
					// The entry whose save point matches rsp is replaced by rsp. Every other entry
					// keeps its settings, but its repository and save point are reloaded from the
					// repository service.
					if (((RestoreSavePointDTO)job.SavePointSet.SavePoints[i]).SavePoint.ID == rsp.SavePoint.ID)
					{
						job.SavePointSet.SavePoints[i] = rsp;
					}
					else
					{
						job.SavePointSet.SavePoints[i].Repository = repositories.Where(repo => repo.ID == ((RestoreSavePointDTO)job.SavePointSet.SavePoints[i]).SavePoint.RepositoryID).FirstOrDefault();
						((RestoreSavePointDTO)job.SavePointSet.SavePoints[i]).SavePoint = (VirtualSavePointDTO)repositoryService.GetSavePoint(((RestoreSavePointDTO)job.SavePointSet.SavePoints[i]).SavePoint.ID);
					}
					// Credentials found during the password lookup are applied to every entry, not
					// just the matched one.
					if (cred != null)
						((RestoreSavePointDTO)job.SavePointSet.SavePoints[i]).Connection = cred;
				}
				if (transportConfig == null)
				{
					// With no transport configuration given, automatic transport selection is
					// used.
					transportConfig = new ixleVan.API.Types.Job.TransportConfiguration() {AutoSelectTransport = true};
				}
				job.TransportConfiguration = TransportConfigurationDTOMapper.ToDTO(transportConfig);

				WriteDebug("JobTemplateDTO updated");

				jobService.SaveJobTemplate(new[] { job });

				WriteDebug("Saved");

				// The job runs right away only if its stored action is SaveAndRunNow.
				if (job.JobAction == JobActionTypes.SaveAndRunNow)
				{
					jobService.RunJobTemplateNow(new[] { job.ID });
					WriteDebug("Job submitted to run");
				}

				WriteDebug("OK");
			}
			catch (Exception ex)
			{
				LogException(ex);
				SoapErrorHandler.ThrowSoap("Unable to UpdateRestoreJob: {0}" + ex.Message);
			}
			finally
			{
				LeaveMethod("UpdateRestoreJob");
			}
		}
	}
}
