namespace Zalvitec.ixleVan.Client.Common
{
	public enum ViewStates
	{
		Unloaded,
		Loading,
		Loaded,
        Refreshing,
		Idle,
		LoadingCompletedWithInventory,
		LoadingPartialInventory,
		NoconnectionRegistered,
		NormalLoaded,
		RefreshingInventory,
		// names the inventory views use for the same states: the virtual tree's, then the physical tree's
		DisconnectedWhileLoading = Idle,
		FinishedLoading = LoadingCompletedWithInventory,
		PartialLoadAndDisplayLoaded = LoadingPartialInventory,
		PartialConnectionLoad = RefreshingInventory,
		Normal = NoconnectionRegistered,
		Reloading = NormalLoaded,
		HostLoad = Refreshing,
		HostLoadWithReload = Loading
	}
}
