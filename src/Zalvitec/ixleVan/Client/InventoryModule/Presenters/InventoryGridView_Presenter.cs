/*
 * Shows virtual center inventory as a grid with one row per connection name, backed by a
 * BindingList that the view binds to. Initialize loads the inventory from the inventory provider
 * once and builds the rows. It then counts hosts for each row in the background, and each finished
 * count asks the view to refresh. Global inventory events add or drop rows. Remove and edit
 * requests are matched to stored connections through the connection provider, then passed to it or
 * published as wizard events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
using Zalvitec.ixleVan.Client.InventoryModule.Items;
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Facade.Arguments;
using Microsoft.Practices.CompositeUI.Utility;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using System.ComponentModel;
using Zalvitec.ixleVan.Client.InventoryModule.WorkItems.Arguments;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Client.Common.Interfaces;
namespace Zalvitec.ixleVan.Client.InventoryModule.Presenters
{
	public class InventoryGridView_Presenter : CredentialPresenterBase<IInventoryGridView, InventoryNodeDTO>
	{
		private IInventoryProvider _inventoryService;
		private IConnectionProvider _connectionService;
		/// <summary>
		/// Rows shown by the grid; Initialize swaps in a new instance, and root-added events rebind
		/// the view to the current one.
		/// </summary>
		private BindingList<InventoryVCItem> _mainlist = new BindingList<InventoryVCItem>();
		/// <summary>
		/// Taken only by AddToBindingList; other members read and change _mainlist without it.
		/// </summary>
		private object _listLock = new object();
		/// <summary>
		/// Cached inventory; while it holds nodes, later Initialize calls skip reloading and reuse
		/// the current rows.
		/// </summary>
		private IList<InventoryNodeDTO> _vcInventory;
	
		[EventPublication("local://EditWizConnection", PublicationScope.Global)]
		public event EventHandler<DataEventArgs<WebServiceConnectionDTO>> EditWizConnection;
	
		[EventPublication("local://AddWizConnection", PublicationScope.Global)]
		public event EventHandler<DataEventArgs<WebServiceConnectionDTO>> AddWizConnection;

	
		public InventoryGridView_Presenter(WorkItem workItem) : base(workItem) { }

		[ServiceDependency]
		public IInventoryProvider InventoryService
		{
			private get { return _inventoryService; }
			set { _inventoryService = value; }
		}
	
		[ServiceDependency]
		public IConnectionProvider ConnectionService
		{
			set { _connectionService = value; }
		}
	
		/// <summary>
		/// A row with the same connection name is replaced by a fresh "Loading" row unless it is
		/// marked as an error, in which case it stays. When no row matches, the new one is
		/// appended. Host counting starts after the lock is released.
		/// </summary>
		private void AddToBindingList(InventoryNodeDTO dto, bool countHosts)
		{
			bool bEntryExists = false;
			InventoryVCItem tmpItem = new InventoryVCItem(dto);
			tmpItem.HostCount = ixleVanCommonStrings.Loading;
			tmpItem.Checked = false;
			lock (_listLock)
			{
				int count = _mainlist.Count;
				for (int i = 0; i < count; i++)
				{
					if (_mainlist[i].NodeDTO.ConnectionName == dto.ConnectionName)
					{
						if (!_mainlist[i].IsError)
						{
							_mainlist[i] = tmpItem;
						}
						bEntryExists = true;
						break;
					}
				}
				if ((count == _mainlist.Count) && !bEntryExists)
					_mainlist.Add(tmpItem);
			}
			if (countHosts)
				CountHostsAsync(tmpItem);
		}
	
		public override void Initialize()
		{
			base.Initialize();

			// Duplicate names collapse here: two nodes with the same ConnectionName yield one row,
			// built from the first node.
			if (_vcInventory == null || _vcInventory.Count == 0)
			{
				_vcInventory = _inventoryService.GetVCInventory();
			     BindingList<InventoryVCItem> mainlistTmp = new BindingList<InventoryVCItem>();
			     foreach (InventoryNodeDTO inventoryNode in _vcInventory)
			     {
                    string vcName = inventoryNode.ConnectionName;
                    bool found = mainlistTmp.Where(node => vcName == node.VirtualCenterName).Count() > 0;
                    if (!found)
                    {
                        InventoryVCItem tmpItem = new InventoryVCItem(inventoryNode);
                        tmpItem.HostCount = ixleVanCommonStrings.Loading;
                        mainlistTmp.Add(tmpItem);
                        CountHostsAsync(tmpItem);
                    }
                }
                // The list is filled before it is assigned, so the view never binds to a
                // half-built list.
                _mainlist = mainlistTmp;
			}

            // Wizard input args pick the wizard layout of the grid.
            if(InputArgs is HostAndVCInformationViewInputArgs)
            {
                View.InitializeForWizard(_mainlist);
            }
            else
            {
                View.Initialize(_mainlist);
            }
		}
	
		private delegate void HostCountRetriever(InventoryVCItem item);
		private void SetHostChildrenCount(InventoryVCItem item)
		{
			item.HostCount = GetHostChildrenCount(item.NodeDTO).ToString();
		}
	
		/// <summary>
		/// Recursively counts every HostSystemNodeDTO in the subtree, including the node itself. A
		/// root with two clusters of one host each, plus a standalone host, gives 3.
		/// </summary>
		private int GetHostChildrenCount(InventoryNodeDTO dto)
		{
			int hostChildrenCount = 0;
			if (dto.Children != null && dto.Children.Count > 0)
			{
				foreach (InventoryNodeDTO node in dto.Children)
				{
					hostChildrenCount += GetHostChildrenCount(node);
				}
			}
		
			if (dto is HostSystemNodeDTO)
			{
				hostChildrenCount += 1;
			}
			return hostChildrenCount;
		}
	
		/// <summary>
		/// BeginInvoke runs SetHostChildrenCount on a thread-pool thread, and the callback runs
		/// there as well, so RefreshRows is called off the UI thread.
		/// </summary>
		private void CountHostsAsync(InventoryVCItem item)
		{
			HostCountRetriever myacyncCaller = new HostCountRetriever(this.SetHostChildrenCount);
			IAsyncResult _result = myacyncCaller.BeginInvoke(item, new AsyncCallback(CountHostsCallback), null);
		}
	
		private void CountHostsCallback(IAsyncResult result)
		{
			View.RefreshRows();
		}
	
		/// <summary>
		/// Credentials are searched by connection name first, then by matching Host among virtual
		/// center connections; if neither is found, nothing happens. The provider is asked to
		/// remove the connection only when a row has the same ID, and the row itself stays.
		/// </summary>
		public void RemoveConnection(InventoryNodeDTO item)
		{
			WebServiceConnectionDTO connectionDTO = _connectionService.SearchForCredentials(item.ConnectionName);
			if (connectionDTO == null)
			{
				WebServiceConnectionDTO[] connections = _connectionService.GetVirtualCenterConnections();
				connectionDTO = connections.FirstOrDefault(vc => vc.Host == item.ConnectionName);
				if (connectionDTO == null) return;
			}

			foreach (InventoryVCItem node in _mainlist)
			{
                if (node.NodeDTO.ID == item.ID)
                {
	                ConnectionDTOEventArgs args = new ConnectionDTOEventArgs(NotificationTypes.Remove, connectionDTO);
	                _connectionService.Remove(args);
	                break;
                }
			}
		}
	
		public void UpdateConnection(InventoryNodeDTO item)
		{
			WebServiceConnectionDTO connectionDTO = _connectionService.SearchForCredentials(item.ConnectionName);
			// Without stored credentials no edit event is raised.
			if (connectionDTO == null) return;
		
			if (EditWizConnection != null)
			{
				EditWizConnection(this, new DataEventArgs<WebServiceConnectionDTO>(connectionDTO));
			}
		}

        public void ResetConnection()
        {
            if (AddWizConnection != null)
            {
                // The published args are null, so subscribers get no connection data.
                AddWizConnection(this, null);
            }
        }
	
		[EventPublication("Global::ixleVan//Client//ShowVCModifyDialog", PublicationScope.Global)]
		public event EventHandler<ConnectionModifyEventArgs<InventoryNodeDTO>> ShowVCModifyDialogEvent;
	
		[EventSubscription("Global::ixleVan//Client//InventoryRootAdded", ThreadOption.UserInterface)]
		public void OnInventoryRootAddedHandler(object sender, InventoryNodeEventArgs e)
		{
			// Only virtual center roots become rows. After adding with host counting, the view is
			// rebound and refreshed, and its toolbar state is synced.
			if (e.Inventory is VirtualCenterRootNodeDTO)
			{
				AddToBindingList((InventoryNodeDTO)e.Inventory, true);
				View.SetData(_mainlist);
				View.Initialize();
				View.RefreshRows();
				View.SyncToolbarButtons();
			}
		}
		
		
		[EventSubscription("Global::ixleVan//Client//InventoryRootRemoved", ThreadOption.UserInterface)]
		public void OnInventoryRootRemovedHandler(object sender, InventoryNodeEventArgs e)
		{
			InventoryVCItem addVCItem = null;
			foreach (InventoryVCItem tmpVCItem in _mainlist)
			{
				if (tmpVCItem.NodeDTO.ConnectionName == e.Inventory.ConnectionName)
				{
					addVCItem = tmpVCItem;
					break;
				}
			}
		
			// Rows flagged IsModify are kept, so a root removed while its modify dialog is in use
			// keeps its row.
			if (addVCItem != null && !addVCItem.IsModify)
			{
				_mainlist.Remove(addVCItem);
				View.RefreshRows();
			}
		}

		public List<InventoryVCItem> GetSelectedItems()
		{
			return View.GetSelectedItems();
		}

		/// <summary>
		/// Flags each selected item as being modified, which protects it from the root-removed
		/// handler until RemoveConnections clears the flag.
		/// </summary>
		internal override List<InventoryNodeDTO> ConvertListToDTOs<TItem>(List<TItem> selectedItems)
		{
			return selectedItems.ConvertAll<InventoryNodeDTO>(each=>
				{
					each.IsModify = true;
					return each.NodeDTO;
				});
		}

        internal override void ShowModifyDialog<TItem>(ConnectionTypes type, List<TItem> selectedItems)
        {
			List<InventoryNodeDTO> list = ConvertListToDTOs(selectedItems);
			if (list != null)
			{
				ShowVCModifyDialogEvent(this, new ConnectionModifyEventArgs<InventoryNodeDTO>(list, type));
			}
        }
		
		public void ModifyVCItemStatusByDTO(InventoryNodeDTO dto, string status, AsyncResultArgs state)
		{
			// For an unknown connection name, a row is added without host counting, and the status
			// is not applied to the view.
			if (!_mainlist.Any(each=>each.VirtualCenterName == dto.ConnectionName))
			{
				AddToBindingList(dto, false);
				return;
			}
			View.ModifyVCItemStatus(dto, status, state);
		}
	
		/// <summary>
		/// Each item's flag is cleared first, so the removed handler drops its row. The provider
		/// removal is requested before the row is taken out of the list.
		/// </summary>
		public void RemoveConnections(List<InventoryVCItem> items)
		{
			foreach (InventoryVCItem item in items)
			{
				item.IsModify = false;
				RemoveConnection(item.NodeDTO);
				InventoryNodeEventArgs e = new InventoryNodeEventArgs(item.NodeDTO);
				OnInventoryRootRemovedHandler(null, e);
			}
		}
	}
}
