/*
 * Creates a catalog for the import's descriptor and stores the full result on the manifest whether
 * or not it succeeded, so later steps can read the new catalog ID.
 */
using Zalvitec.Logging;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.CatalogManager.Workflow.Manifest;

namespace Zalvitec.CatalogManager.Workflow.Modules
{
    class CreateCatalogModule : Module<ImportManifest>
    {
		IUpsertCatalogData _catalogUpdater;

		public CreateCatalogModule(IUpsertCatalogData catalogUpdater)
		{
			this._catalogUpdater = catalogUpdater;
		}

		public override bool DoWork()
        {
			this.Manifest.CreateCatalogResults = this._catalogUpdater.CreateCatalog(this.Manifest.Descriptor.CatalogID);
			// A successful call still counts as a failure unless the returned catalog ID is
			// positive, e.g. Success with ID 0 returns false.
			if (this.Manifest.CreateCatalogResults.Success && this.Manifest.CreateCatalogResults.CatalogID > 0)
            {
                // Log lines are grouped under the descriptor's catalog ID, used as the session
                // key.
                Logger.Get().WriteDebugWithSession(this.Manifest.Descriptor.CatalogID.ToString(), "{0} New Catalog ID: {1}", this.Step.Name, this.Manifest.CreateCatalogResults.CatalogID);
                return true;
            }
            Logger.Get().WriteDebugWithSession(this.Manifest.Descriptor.CatalogID.ToString(), "{0} Failure creating catalog ID, Return Value: {1} ExceptionText:\r\n{2}", this.Step.Name, this.Manifest.CreateCatalogResults.ReturnValue, this.Manifest.CreateCatalogResults.ExceptionText);
            return false;
        }
    }
}
