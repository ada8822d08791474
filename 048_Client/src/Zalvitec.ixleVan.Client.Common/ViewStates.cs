namespace Zalvitec.ixleVan.Client.Common
{
	public enum ViewStates
	{
		Unloaded,
		Loading,
		Loaded,
        Refreshing
	}
}
