namespace Zalvitec.ixleVan.Client.Common
{
	public enum ViewStates
	{
		Unloaded,
		Loading,
		Loaded,
        Refreshing,
		DisconnectedWhileLoading,
		FinishedLoading,
		HostLoad,
		HostLoadWithReload,
		Idle,
		LoadingCompletedWithInventory,
		LoadingPartialInventory,
		NoconnectionRegistered,
		Normal,
		NormalLoaded,
		PartialConnectionLoad,
		PartialLoadAndDisplayLoaded,
		RefreshingInventory,
		Reloading
	}
}
