/*
 * Builds VMware inventory trees for one connection by running query builders through QueryShop and
 * turning the results into InventoryNodeDTO nodes. GetAllInventory either queries the whole
 * inventory or, when the "UseInventoryFilter" setting is on, reads datacenter names from a text
 * file, fetches the datacenter tree, replaces each listed datacenter with a full per-datacenter
 * query and removes the rest. Every public query ends in GetDisconnectedNode on failure or on an
 * empty result, so callers get a node marked Disconnected instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder;
using Zalvitec.Vmware.Vim20;
using Zalvitec.Vmware.Vim40;
using Zalvitec.Vmware.Vim50;
using ConnectionDTO = Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
	public class InventoryVao : VaoBase, IInventoryVao
	{
		public InventoryVao(ConnectionDTO info) : base(info) { }

		public string GetParentDatacenterName(string virtualizationObjectRefId)
		{
			// The whole inventory is rebuilt on each call; if it falls back to a disconnected
			// node, the flattened list lacks the id and null is returned.
			var invDTO = GetAllInventory();
			List<InventoryNodeDTO> inventory = invDTO.Flatten();
			InventoryNodeDTO currentNode = inventory.Find(i => i.VirtualizationObjectRefID == virtualizationObjectRefId);
			if (currentNode == null)
			{
				return null;
			}
			// The loop moves to Parent before testing, so the starting node is never returned
			// itself; the walk ends with null once it passes the root.
			do
			{
				currentNode = currentNode.Parent;
				if (currentNode is DatacenterNodeDTO)
				{
					return currentNode.Name;
				}
			} while (currentNode != null);

			return null;
		}

		public InventoryNodeDTO GetAllInventory()
		{
			try
			{
				string version;
				// The version string chooses the query builder variant and which binding's
				// ManagedObjectReference is used below.
				VimConnector.GetConnectionVersion(ConnectionDTO, out version);
				if (AppConfigHelper.GetValue("UseInventoryFilter", false))
				{
					var dcNames = new List<string>();
					// A relative path, so it resolves against the process's current directory.
					const string path = @"DatacenterFilter.txt";
					if (!File.Exists(path))
					{
						Logger.Get().WriteDebug("InventoryVAO::GetAllInventory--> {0} does not exist.", path);
						return GetDisconnectedNode();
					}
					using (StreamReader reader = File.OpenText(path))
					{
						string line;
						while ((line = reader.ReadLine()) != null)
						{
							// Blank and whitespace-only lines are skipped; a line such as "DC1,
							// DC2" adds "DC1" and "DC2".
							if (!string.IsNullOrEmpty(line) && !string.IsNullOrEmpty(line.Trim()))
							{
								dcNames.AddRange(Array.ConvertAll(line.Split(','), s => s.Trim()));
							}
						}
					}
					if (dcNames.Count == 0)
					{
						return GetDisconnectedNode();
					}

					/* Get datacenters only */
					var rootQuery = new DatacenterQueryBuilder(ConnectionDTO, version);
					QueryShop.Construct(rootQuery);
					var sw = System.Diagnostics.Stopwatch.StartNew();
					VirtualizationDTO[] queryRoot = rootQuery.ExecuteQuery();
					sw.Stop();
					Logger.Get().WriteDebug("InventoryVAO::GetAllInventory--> Datacenter query time: {0} for {1}",
						FormatTime(sw.Elapsed), ConnectionDTO.Host);

					if (queryRoot == null || queryRoot.Length == 0)
					{
						return GetDisconnectedNode();
					}

					// The first result is assumed to be the root; a failed cast is caught below
					// and yields a disconnected node.
					var rootNode = (VirtualCenterRootNodeDTO)queryRoot[0];
					var datacenters = new List<InventoryNodeDTO>();
					FindDatacenters(rootNode.Children, datacenters);

					var selected = new List<VirtualizationDTO>();
					// Names match case-insensitively and unknown names are dropped; a name listed
					// twice selects and queries the same datacenter twice.
					foreach (string dcName in dcNames)
					{
						string name = dcName;
						InventoryNodeDTO dc = datacenters.Find(dc2 => dc2.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
						if (dc != null)
						{
							selected.Add(dc);
						}
					}

					foreach (VirtualizationDTO dto in selected)
					{
						var query = new InventoryQueryBuilder(ConnectionDTO, version);
						// Any version other than "5.0" or "4.0" falls back to the Vim20 reference
						// type.
						switch (version)
						{
							case "5.0":
								var dc5 = new Zalvitec.Vmware.Vim50.ManagedObjectReference { type = "Datacenter", Value = dto.VirtualizationObjectRefID };
								QueryShop.Construct(query, dc5);
								break;
							case "4.0":
								var dc4 = new Zalvitec.Vmware.Vim40.ManagedObjectReference { type = "Datacenter", Value = dto.VirtualizationObjectRefID };
								QueryShop.Construct(query, dc4);
								break;
							default:
								var dc20 = new Zalvitec.Vmware.Vim20.ManagedObjectReference { type = "Datacenter", Value = dto.VirtualizationObjectRefID };
								QueryShop.Construct(query, dc20);
								break;
						}
						VirtualizationDTO[] queryResult = query.ExecuteQuery();
						Logger.Get().WriteDebug("InventoryVAO::GetAllInventory--> Inventory query time: {0} for {1} DC: {2}",
							FormatTime(sw.Elapsed), ConnectionDTO.Host, dto.Name);

						// The first query result is taken as the full datacenter subtree and
						// handed to ReplaceChild on the root.
						rootNode.ReplaceChild((InventoryNodeDTO)queryResult[0]);
					}

					//cleanup
					var dcs = new List<DatacenterNodeDTO>();
					// Datacenters whose ref id is not among the selected ones are removed, so only
					// listed datacenters stay under the root.
					InventoryNodeDTO.FindNodesByInventoryType(rootNode, dcs);
					foreach (DatacenterNodeDTO nodeToSearchFor in dcs)
					{
						VirtualizationDTO foundNode = selected.Find(dc => dc.VirtualizationObjectRefID == nodeToSearchFor.VirtualizationObjectRefID);
						if (foundNode == null)
						{
							nodeToSearchFor.Remove();
						}
					}

					// If filtering left no children, the result is reported as disconnected.
					if (rootNode.Children.Count > 0)
					{
						rootNode.LocalConnectionState = ClientConnectionState.Connected;
						return rootNode;
					}
					return GetDisconnectedNode();
				}
				else
				{
					// Unfiltered path: one query for the entire inventory.
					var query = new InventoryQueryBuilder(ConnectionDTO, version);
					QueryShop.Construct(query);
					return GetInventory(query);
				}
			}
			catch (Exception)
			{
				// Any failure, including file reads, casts or queries, becomes a disconnected
				// node.
				return GetDisconnectedNode();
			}
		}

		/// <summary>
		/// Recursion stops at a datacenter, so a datacenter nested inside another is not collected;
		/// only non-datacenter nodes with children are descended into.
		/// </summary>
		private static void FindDatacenters(IEnumerable<InventoryNodeDTO> nodes, ICollection<InventoryNodeDTO> datacenters)
		{
			foreach (InventoryNodeDTO node in nodes)
			{
				if (node is DatacenterNodeDTO)
				{
					datacenters.Add(node as DatacenterNodeDTO);
				}
				else if (node.Children.Count > 0)
				{
					FindDatacenters(node.Children, datacenters);
				}
			}
		}

		private static string FormatTime(TimeSpan ts)
		{
			// Shows hundredths, not milliseconds, and drops days: 1234 ms gives Seconds 1 and
			// Milliseconds 234, so "00:00:01.23".
			return string.Format("{0:00}:{1:00}:{2:00}.{3:00}", ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds / 10);
		}

		/// <summary>
		/// Unlike GetInventoryNodeNonRecursive, these overloads build the query without a
		/// connection version.
		/// </summary>
		public InventoryNodeDTO GetInventoryNode(InventoryNodeDTO parentDTO)
		{
			// query for inventory, return connected dto
			QueryBuilder query = new InventoryQueryBuilder(ConnectionDTO);
			QueryShop.Construct(query, parentDTO);
			return GetInventory(query);
		}

		public InventoryNodeDTO GetInventoryNode(string type, string name)
		{
			QueryBuilder query = new InventoryQueryBuilder(ConnectionDTO);
			QueryShop.Construct(query, type, name);
			return GetInventory(query);
		}

		public InventoryNodeDTO GetInventoryNode(string name)
		{
			QueryBuilder query = new InventoryQueryBuilder(ConnectionDTO);
			QueryShop.Construct(query, name, ConnectionDTO);
			return GetInventory(query);
		}

		public InventoryNodeDTO GetInventoryNodeNonRecursive(string name)
		{
			string version;
			VimConnector.GetConnectionVersion(ConnectionDTO, out version);

			QueryBuilder query = new InventoryNonRecursiveQueryBuilder(ConnectionDTO, version);
			QueryShop.Construct(query, name, ConnectionDTO);
			return GetInventory(query);
		}

		/// <summary>
		/// A null result from GetConnectedNode is treated like an exception and turned into a
		/// disconnected node.
		/// </summary>
		private InventoryNodeDTO GetInventory(QueryBuilder builder)
		{
			try
			{
				InventoryNodeDTO nodeDTO = GetConnectedNode(builder) ??
				                           GetDisconnectedNode();
				return nodeDTO;
			}
			catch (WebException)
			{
				return GetDisconnectedNode();
			}
			catch (Exception)
			{
				return GetDisconnectedNode();
			}
		}

		private InventoryNodeDTO GetConnectedNode(QueryBuilder builder)
		{
			VirtualizationDTO[] result = builder.ExecuteQuery();
			InventoryNodeDTO inventoryNodeDTO = null;
			if (result != null)
			{
				// Only the first element is used; an empty non-null array throws here and
				// GetInventory catches it.
				inventoryNodeDTO = (InventoryNodeDTO)result[0];
				// Only nodes implementing IInventoryClientConnection are marked Connected; others
				// are returned unchanged.
				if (inventoryNodeDTO is IInventoryClientConnection)
				{
					((IInventoryClientConnection)inventoryNodeDTO).LocalConnectionState = ClientConnectionState.Connected;
				}

			}
			return inventoryNodeDTO;
		}

		private InventoryNodeDTO GetDisconnectedNode()
		{
			// return dto with connection state offline.
			InventoryNodeDTO inventoryNodeDTO = null;
			// A VcConnectionDTO gets a virtual center root node, and any other connection gets a
			// host system node, named after the connection's host.
			if (ConnectionDTO is VcConnectionDTO)
			{
				inventoryNodeDTO = new VirtualCenterRootNodeDTO();
			}
			else
			{
				inventoryNodeDTO = new HostSystemNodeDTO();
			}

			inventoryNodeDTO.ConnectionName = ConnectionDTO.Host;
            inventoryNodeDTO.VirtualizationObjectRefID = String.Empty;
            ((IInventoryClientConnection)inventoryNodeDTO).LocalConnectionState = ClientConnectionState.Disconnected;

			return inventoryNodeDTO;
		}
	}
}
