/*
 * Part of the API host that turns caller input into service calls and restore or replication
 * mappings. Transport failover lists are merged against the global list before being saved.
 * Monitoring log queries turn sentinel dates and ids into "no filter". Host and vCenter
 * connections are looked up by name. Save point disks and adapters are bound to target datastores
 * and networks, either appended to the shared `rsp` restore state or returned as replication
 * mappings. The user-list variants rely on `ValidateDatastores` (and `ValidateNetworkNames`)
 * running first, because they index into `_dsList` and `_nwList` by position.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.ServiceModel;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Common.FileSystem.Unix;
using Zalvitec.Loggers;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Replication;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using ixleVan.API.Services.Common;
using ixleVan.API.Services.Mapping;
using ixleVan.API.Types.Common;
using ixleVan.API.Types.Inventory;
using ixleVan.API.Types.Job;

namespace ixleVan.API.Services
{
	public partial class VAPIHost : IVAPIHost
	{
		#region Methods

		#region Global Transport Failovers
		/// <summary>
		/// The output follows the order of the global list, and caller entries whose id is not in
		/// it are dropped. For example, with global [A, B, C] and caller [B (rank 1)], the result
		/// is A with a null rank, the caller's B with its name taken from the global entry, and C
		/// with a null rank.
		/// </summary>
		public List<TransportTypeDTO> CreateTransportFailoverList(List<TransportType> failoverList)
		{
			List<TransportTypeDTO> dtoList = new List<TransportTypeDTO>();
			foreach (var type in GetGlobalTransportFailover())
			{
				TransportType entry = failoverList.Find(x => x.TransportTypeId == type.TransportTypeId);
				if (entry == null)
				{
					type.Rank = null;
					dtoList.Add(type.ToDTO<TransportTypeDTO>());
				}
				else
				{
					entry.Name = GetTransportFailoverById(type.TransportTypeId).Name;
					dtoList.Add(entry.ToDTO<TransportTypeDTO>());
				}
			}
			return dtoList;
		}

		/// <summary>
		/// Saves the merged list, then rereads the global list so the caller sees the stored state.
		/// </summary>
		public List<TransportType> UpdateGlobalTransportFailover(List<TransportType> failoverList)
		{
			List<TransportTypeDTO> list = CreateTransportFailoverList(failoverList);
			configOptionsService.UpdateTransportFailover(list.ToArray());
			return GetGlobalTransportFailover();
		}

		public List<VirtualApplianceService.TemplateTransport> GetTemplateTransportByTemplateVersionId(string tempId)
		{
			var list = jobService.GetTemplateTransportByTemplateVersionId(new Guid(tempId));
			var returnList = new List<VirtualApplianceService.TemplateTransport>();
			foreach (var dto in list)
			{
				var type = GetTransportFailoverById(dto.TransportTypeId);
				// The transport name is looked up by id and put on each entry, replacing the id as
				// the displayed type.
				var template = dto.FromDTO<VirtualApplianceService.TemplateTransport>(false);
				template.TransportType = type.Name;
				returnList.Add(template);
			}
			return returnList;
		}
		#endregion

		#region Log
		public List<MonitoringLogEntry> GetMonitoringEntriesByEventId(int eventId)
		{
			// `DateTime.MinValue` for both bounds means no date filter in `GetMonitoringEntries`.
			return GetMonitoringEntries(eventId, DateTime.MinValue, DateTime.MinValue);
		}

		public List<MonitoringLogEntry> GetMonitoringEntriesByStartEndDateTime(DateTime startDateTime, DateTime endDataTime)
		{
			// An id of -1 falls under the `> 0` check, so only the dates filter.
			return GetMonitoringEntries(-1, startDateTime, endDataTime);
		}

		public List<MonitoringLogEntry> GetMonitoringEntries(int eventLogId, DateTime startDateTime, DateTime endDataTime)
		{
			List<MonitoringLogEntry> returnEntries = new List<MonitoringLogEntry>();

			try
			{
				EnterMethod("GetMonitoringEntries");

				int? nullableEventLogId = null;
				DateTime? nullableStartDateTime = null;
				DateTime? nullableEndDateTime = null;

				// An id of zero or less, or a date equal to `MinValue` or `MaxValue`, stays null,
				// and that filter is not applied.
				if (eventLogId > 0)
				{
					nullableEventLogId = eventLogId;
				}
				if (startDateTime != DateTime.MinValue && startDateTime != DateTime.MaxValue)
				{
					nullableStartDateTime = startDateTime;
				}
				if (endDataTime != DateTime.MinValue && endDataTime != DateTime.MaxValue)
				{
					nullableEndDateTime = endDataTime;
				}

				List<EventRecord> entries = EventLogger.GetEntries(nullableEventLogId, nullableStartDateTime, nullableEndDateTime);
				entries.ForEach(rec => returnEntries.Add(new MonitoringLogEntry(rec)));
			}
			catch (Exception ex)
			{
				LogException(ex);
				SoapErrorHandler.ThrowSoap("Unable to retrieve monitoring event log entries. Reason: " + ex.Message);
			}
			finally
			{
				LeaveMethod("GetMonitoringEntries");
			}

			return returnEntries;
		}
		#endregion

		#region SearchForHostCredentials
		/// <summary>
		/// Returns null when no connection matches the name. Otherwise the user and SSH port come
		/// from the first SSH credential, and the SDK port from the first web service credential.
		/// </summary>
		private Connection SearchForHostConnection(string name)
		{
			var retVal = new Connection(ConnectableType.EsxHost);

			try
			{
				EnterMethod("SearchForHostCredentials");

				WriteDebug("Getting HostConnectionInfo from connectionService by name.");
				HostConnectionDTO connection = connectionService.SearchForHostCredentials(name);
				WriteDebug("OK.");

				if (connection == null)
				{
					WriteDebug("No HostConnection found for the name provided:{0}" + name);
					retVal = null;
				}
				else
				{
					WriteDebug("{Connection found.");
					var sshCreds = connection.Get<SshCredentialsDTO>();
					var webCreds = connection.Get<WebServiceCredentialsDTO>();

					retVal.Host = connection.Host;
					retVal.User = sshCreds[0].User;
					retVal.SshPort = sshCreds[0].Port;
					retVal.SdkPort = webCreds[0].Port;
					retVal.Id = connection.ID.ToString();
				}
			}
			catch (Exception ex)
			{
				LogException(ex);
				SoapErrorHandler.ThrowSoap(String.Format("Unable to find host connection with name: {0}. Message{1} ", name, ex.Message));
			}
			finally
			{
				LeaveMethod("SearchForHostCredentials");
			}
			return retVal;
		}
		#endregion

		#region SearchForVCCredentials
		private Connection SearchForVCConnection(string name)
		{
			var retVal = new Connection(ConnectableType.VirtualCenter);

			try
			{
				EnterMethod("SearchForVirtualCenterCredentials");

				WriteDebug("Getting VcConnectionInfo from connectionService by name.");
				var connection = connectionService.SearchForVcCredentials(name);
				WriteDebug("OK.");

				if (connection == null)
				{
					WriteDebug("No VcConnection found for the name provided:{0}" + name);
					retVal = null;
				}
				else
				{
					WriteDebug("{Connection found.");
					// The connection is rebuilt from the first web service credential, replacing
					// the empty one created above.
					var sdkCreds = connection.Get<WebServiceCredentialsDTO>();
					retVal = new Connection(ConnectableType.VirtualCenter, connection.Host, sdkCreds[0].User, sdkCreds[0].Port);

					retVal.User = sdkCreds[0].User;
					retVal.SdkPort = sdkCreds[0].Port;
				}
			}
			catch (Exception ex)
			{
				LogException(ex);
				SoapErrorHandler.ThrowSoap(String.Format("Unable to find virtual center connection with name: {0}. Message{1} ", name, ex.Message));
			}
			finally
			{
				LeaveMethod("SearchForVirtualCenterCredentials");
			}
			return retVal;
		}
		#endregion

		#region primaryTargetDatastore

		/// <summary>
		/// A given name is matched case-insensitively against datastore UUIDs first, then names,
		/// and an unmatched name throws. An empty name falls back to the host's first datastore, or
		/// null if the host has none.
		/// </summary>
		private DatastoreDTO SetPrimaryDatastore(string primaryDatastore, HostSystemNodeDTO targethostconnection)
		{
			DatastoreDTO primaryDatastoreDTO = null;
			if (!String.IsNullOrEmpty(primaryDatastore))
			{
				primaryDatastoreDTO = targethostconnection.Datastores.Find(d => d.UUID.ToUpperInvariant() == primaryDatastore.ToUpperInvariant());
				if (primaryDatastoreDTO == null)
				{
					primaryDatastoreDTO = targethostconnection.Datastores.Find(d => d.Name.ToUpperInvariant() == primaryDatastore.ToUpperInvariant());
					if (primaryDatastoreDTO == null)
					{
						throw new Exception("Primary Target Datastore not found");
					}
				}
			}
			if (primaryDatastoreDTO == null)
			{
				primaryDatastoreDTO = targethostconnection.Datastores.FirstOrDefault();
			}
			return primaryDatastoreDTO;
		}

		#endregion

		#region InventoryNodeDTOToInventoryEntity

		private static List<Entity> MapInventory(IEnumerable<InventoryNodeDTO> inventory)
		{
			// Only nodes with `IsDrawnVisible` set become entities.
			return inventory.Where(dto => dto.IsDrawnVisible).Select(dto => InventoryService.InventoryEntityFactory.Create(dto, false)).ToList();
		}
		#endregion

		/// <summary>
		/// Turns the skip indexes into ints. `Int32.Parse` throws on any non-numeric entry.
		/// </summary>
		private List<int> validateSkipList(List<String> skipString)
		{
			var skipList = new List<int>();
			if (skipString.Count == 0)
			{
				return skipList;
			}

			foreach (var s in skipString)
			{
				skipList.Add(Int32.Parse(s));
			}

			return skipList;
		}

		/// <summary>
		/// True when `i` is not in the skip list.
		/// </summary>
		private bool toAdd(int i, List<int> sList)
		{
			foreach (var entry in sList)
			{
				if (i == entry)
				{
					return false;
				}
			}

			return true;
		}

		#region PopulateDatastores
		/// <summary>
		/// Disks are sorted by `FriendlyName`, and `i` counts only manifest disks, so skip indexes
		/// and `_dsList` positions refer to that sorted manifest order. For example, with names [X,
		/// Y] and skip [0], the first disk is skipped and the second gets `_dsList[1]` (Y). A
		/// single name binds every disk to it.
		/// </summary>
		private void PopulateDatastoresWithUserList(List<string> dsNames, List<DatastoreDTO> hostDsList, List<VirtualMachineDisk> spDiskList, List<int> skipDList)
		{
			ValidateDatastores(dsNames, hostDsList);
			int i = 0;

			var disksortedList = spDiskList.OrderBy(d => d.FriendlyName).ToList();
			foreach (var spDisk in disksortedList)
			{
				if (IsDiskInManifest(spDisk))
				{
					if (toAdd(i, skipDList))
					{
						var restoreDisk = new RestoreDisk(spDisk);
						if (dsNames.Count == 1)
						{
							restoreDisk.DiskDatastore = hostDsList.Where(ds => ds.Name.ToUpperInvariant() == dsNames[0].ToUpperInvariant()).FirstOrDefault();
						}
						else
						{
							restoreDisk.DiskDatastore = _dsList[i];
						}
						rsp.RestoreDisks.Add(restoreDisk);
					}
					i++;
				}
			}
		}

		private void PopulateDatastoresWithFirstDS(DatastoreDTO ds, List<VirtualMachineDisk> spDiskList, List<int> skipDList)
		{
			// Here the disks are not sorted, and `i` advances for every disk, manifest or not, so
			// skip indexes count all disks.
			int i = 0;
			//Bind to first availberable DS            
			foreach (var disk in spDiskList)
			{

				if (IsDiskInManifest(disk))
				{
					if (toAdd(i, skipDList))
					{
						var restoreDisk = new RestoreDisk(disk);
						restoreDisk.DiskDatastore = ds;
						rsp.RestoreDisks.Add(restoreDisk);
					}
				}
				i++;
			}
		}

		/// <summary>
		/// `i` is the position in the sorted disk list and `includedDisks` holds the positions to
		/// map. `j` counts mapped disks: the first `dsNames.Count` take `_dsList[j]` and the rest
		/// take the primary datastore. For example, with included [0, 2] and names [X], disk 0 goes
		/// to X and disk 2 to the primary datastore.
		/// </summary>
		private List<ReplicationDiskMapping> PopulateDatastoresWithUserListforReplication(List<string> dsNames, DatastoreDTO primaryTargetDatastore, List<DatastoreDTO> hostDsList, List<VirtualMachineDisk> spDiskList, List<int> includedDisks)
		{
			ValidateDatastores(dsNames, hostDsList);
			var diskMappingList = new List<ReplicationDiskMapping>();

			var disksortedList = spDiskList.OrderBy(d => d.FriendlyName).ToList();
			int j = 0;
			for (int i = 0; i < disksortedList.Count; i++)
			{
				if (includedDisks.Contains(i))
				{
					if (j < dsNames.Count)
					{
						diskMappingList.Add(new ReplicationDiskMapping(disksortedList[i].DeviceKey, _dsList[j].UUID));
					}
					else
					{
						diskMappingList.Add(new ReplicationDiskMapping(disksortedList[i].DeviceKey, primaryTargetDatastore.UUID));
					}
					j++;
				}
			}
			return diskMappingList;
		}

		/// <summary>
		/// Every included disk, by its sorted position, maps to the same datastore UUID.
		/// </summary>
		private List<ReplicationDiskMapping> PopulateDatastoresWithFirstDSforReplication(DatastoreDTO ds,
			IEnumerable<VirtualMachineDisk> spDiskList, List<int> includedDisks)
		{
			var diskMappingList = new List<ReplicationDiskMapping>();
			var disksortedList = spDiskList.OrderBy(d => d.FriendlyName).ToList();
			for (int i = 0; i < disksortedList.Count; i++)
			{
				if (includedDisks.Contains(i))
				{
					diskMappingList.Add(new ReplicationDiskMapping(disksortedList[i].DeviceKey, ds.UUID));
				}
			}
			return diskMappingList;
		}

		private void PopulateDatastoresWithOriginal(List<DatastoreDTO> hostDsList, List<VirtualMachineDisk> spDiskList, List<int> skipDList)
		{
			int i = 0;
			//Bind to original DS or first one if match not found           
			foreach (var disk in spDiskList)
			{
				if (IsDiskInManifest(disk))
				{
					if (toAdd(i, skipDList))
					{
						var restoreDisk = new RestoreDisk(disk);
						// Matches the datastore the disk came from by virtualization reference id.
						// When none is found, the host's first datastore is used.
						restoreDisk.DiskDatastore = hostDsList.FirstOrDefault(ds => ds.VirtualizationObjectRefID == disk.DatastoreVirtualizationObjectRefID);
						//Need to take into account the case where the original datastore cannot be found in the target host
						if (restoreDisk.DiskDatastore == null)
						{
							restoreDisk.DiskDatastore = hostDsList[0];
						}
						rsp.RestoreDisks.Add(restoreDisk);
					}
					i++;
				}
			}
		}
		#endregion

		/// <summary>
		/// Rapid access save points are rejected. Otherwise the stub's file name is compared,
		/// ignoring case, with each manifest source file name stripped of a trailing quote and of
		/// "-flat", "-delta" and "-rdm". For example, "vm/disk-flat.vmdk" reduces to "disk.vmdk".
		/// </summary>
		private bool IsDiskInManifest(VirtualMachineDisk entry)
		{
			string vmdkName;
			if (rsp.SavePoint.SavePointTypeID == SavePointTypes.RapidAccess)
			{
				throw new NotSupportedException();
			}
			else
			{
				vmdkName = new Zalvitec.Vmware.Vim.DatastorePath(entry.StubFileName).Filename;
			}

			foreach (var name in rsp.SavePoint.ManifestFileDTO.FileMaps)
			{
				String vmdkNameImg = UnixPath.GetFileName(name.SourceFile).TrimEnd('\'').Replace("-flat", "").Replace("-delta", "").Replace("-rdm", "");
				if (vmdkNameImg.Equals(vmdkName, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}

			return false;
		}

		#region validateDatastores + networkname +  populateNetworkname
		/// <summary>
		/// Each name is matched case-insensitively, and the first matching host datastore is
		/// appended to `_dsList` in the order of `dsNames`. Any unmatched name throws an
		/// `ArgumentException` naming the restore target host.
		/// </summary>
		private void ValidateDatastores(List<string> dsNames, List<DatastoreDTO> hostDsList)
		{
			//Validate if the Ds selected by user are attached to the Host
			foreach (string dsName in dsNames)
			{
				var found = false;
				foreach (var hostDs in hostDsList)
				{
					if (dsName.ToUpperInvariant() == hostDs.Name.ToUpperInvariant())
					{
						found = true;
						_dsList.Add(hostDs);
						break;
					}
				}
				if (!found)
				{
					throw new ArgumentException(String.Format("Datastore{0} is not attached to the host {1} or not valid.",
															  dsName,
															  rsp.RestoreTargetHost.Name));
				}
			}
		}

		private void AssignNetworksWithUserList(List<string> nwNames, List<NetworkDTO> hostNetworkList, List<VirtualMachineAdapter> spAdapterList, List<int> skipList)
		{
			//Validate if the Network selected by user are attached to the Host
			ValidateNetworkNames(nwNames, hostNetworkList);
			int i = 0;
			foreach (var spAdapter in spAdapterList)
			{
				if (toAdd(i, skipList))
				{
					var restoreAdapter = new RestoreAdapter(spAdapter);
					if (nwNames.Count == 1)
					{
						// Unlike the datastore lookup, this network name comparison is
						// case-sensitive.
						restoreAdapter.AdapterNetwork = hostNetworkList.Where(nw => nw.Name == nwNames[0]).FirstOrDefault();
					}
					else
					{
						// `i` counts every adapter, including skipped ones, so it selects the
						// network at the adapter's own position.
						restoreAdapter.AdapterNetwork = _nwList[i];
					}
					rsp.NetworkMapping.Add(restoreAdapter);
				}
				i++;
			}
		}

		private void AssignNetworksWithFirstNW(NetworkDTO hostNetwork, List<VirtualMachineAdapter> spAdapterList, List<int> skipList)
		{
			int j = 0;
			foreach (var spAdapter in spAdapterList)
			{
				if (toAdd(j, skipList))
				{
					var restoreAdapter = new RestoreAdapter(spAdapter);
					restoreAdapter.AdapterNetwork = hostNetwork;
					rsp.NetworkMapping.Add(restoreAdapter);
				}
				j++;
			}
		}

		private List<ReplicationNetworkMapping> AssignNetworksWithUserListforReplication(List<string> nwNames, List<NetworkDTO> hostNetworkList, List<VirtualMachineAdapter> spAdapterList)
		{
			ValidateNetworkNames(nwNames, hostNetworkList);
			int i = 0;
			var networkMappings = new List<ReplicationNetworkMapping>();

			// Read before the loop, so `_nwList` must hold at least one entry.
			var nwDto = _nwList[i];
			foreach (var spAdapter in spAdapterList)
			{
				// With a single name, only the first adapter gets a mapping before the loop exits.
				if (nwNames.Count == 1)
				{
					var replMap = new ReplicationNetworkMapping(spAdapter.key, nwDto.Name);
					networkMappings.Add(replMap);
					break;
				}
				else
				{
					// With several names, adapters beyond the count of names get no mapping.
					if (i < nwNames.Count)
					{
						var replMap = new ReplicationNetworkMapping(spAdapter.key, _nwList[i].Name);
						networkMappings.Add(replMap);
					}
				}
				i++;
			}
			return networkMappings;
		}
		#endregion
		#endregion
	}
}
