/*
 * Removes the path data stored for the catalog identified by CreateCatalogResults.CatalogID and
 * records the outcome as Manifest.RollbackCatalogPathDataResults. Every path returns true, so a
 * thrown exception or an unsuccessful deletion is only logged, and the workflow carries on.
 */
using System;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.Workflow.Modules.Save
{
    class RollbackCatalogPathDataModule : SaveModule
    {
        private readonly IDeleteCatalogData _catalogDataDeleter;
        public RollbackCatalogPathDataModule(IDeleteCatalogData catalogDataDeleter)
        {
            this._catalogDataDeleter = catalogDataDeleter;
        }

        public override bool DoWork()
        {
            try
            {
                // If this call throws, this step does not assign RollbackCatalogPathDataResults,
                // and the early return skips the success check below.
                this.Manifest.RollbackCatalogPathDataResults = this._catalogDataDeleter.DeleteCatalogPathData(this.Manifest.CreateCatalogResults.CatalogID);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("{0} failure rolling back catalog, Exception Text:\r\n{1}", this.Step.Name, Convert.ToString(ex));
                return true;
            }

            if (!this.Manifest.RollbackCatalogPathDataResults.Success)
            {
                Logger.Get().WriteError("{0} failure rolling back catalog Exception Text:\r\n{1}", this.Step.Name, this.Manifest.RollbackCatalogPathDataResults.ExceptionText);
                return true;
            }

            Logger.Get().WriteDebug("{0} rollback successful.", this.Step.Name);
            return true;
        }
    }
}
