/*
 * Deletes the catalog identified by the manifest's CreateCatalogResults.CatalogID and stores the
 * deletion result on the manifest. Every path returns true, so a rollback that fails or throws is
 * logged but never stops the workflow.
 */
using System;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.Workflow.Modules.Save
{
    class RollbackCatalogModule : SaveModule
    {
        private readonly IDeleteCatalogData _catalogDataDeleter;

        public RollbackCatalogModule(IDeleteCatalogData catalogDataDeleter)
        {
            this._catalogDataDeleter = catalogDataDeleter;
        }
        public override bool DoWork()
        {
            try
            {
                // This needs CreateCatalogResults to be set on the manifest beforehand. If the
                // call throws, this step leaves RollbackCatalogResults unassigned.
                this.Manifest.RollbackCatalogResults = this._catalogDataDeleter.DeleteCatalog(this.Manifest.CreateCatalogResults.CatalogID);
            }
            catch(Exception ex)
            {
                Logger.Get().WriteError("{0} failure rolling back catalog, Exception Text:\r\n{1}", this.Step.Name, Convert.ToString(ex));
                return true;
            }

            if(!this.Manifest.RollbackCatalogResults.Success)
            {
                Logger.Get().WriteError("{0} failure rolling back catalog Exception Text:\r\n{1}", this.Step.Name, this.Manifest.RollbackCatalogResults.ExceptionText);
                return true;
            }

            Logger.Get().WriteDebug("{0} rollback successful.", this.Step.Name);
            return true;
        }
    }
}
