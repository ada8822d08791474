namespace Zalvitec.CatalogManager.Consumable
{
	/// <summary>
	/// Factory to create catalogManager
	/// </summary>
	public interface ICatalogManagerFactory
	{
		/// <summary>
		/// The returned manager is IDisposable, so the caller disposes it.
		/// </summary>
		ICatalogManager CreateCatalogService();
	}
}
