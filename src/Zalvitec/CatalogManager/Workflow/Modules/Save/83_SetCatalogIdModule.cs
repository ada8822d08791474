/*
 * Applies the created catalog's ID through the upsert service's SetCatalogID and stores the result
 * as Manifest.SetIdentifierResults. An unsuccessful result fails the step after logging only the
 * step name, without the result's exception text. An exception is logged in full and also fails
 * the step. On success, the number of updated rows is logged.
 */
using System;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.Workflow.Modules.Save
{
    class SetCatalogIdModule : SaveModule
    {
        private readonly IUpsertCatalogData _catalogDataUpdater;

        public SetCatalogIdModule(IUpsertCatalogData catalogDataUpdater)
        {
            this._catalogDataUpdater = catalogDataUpdater;
        }
        public override bool DoWork()
        {
            try
            {
                // This requires CreateCatalogResults to have been set on the manifest by an
                // earlier step.
                this.Manifest.SetIdentifierResults = this._catalogDataUpdater.SetCatalogID(this.Manifest.CreateCatalogResults.CatalogID);
                if (!this.Manifest.SetIdentifierResults.Success)
                {
                    Logger.Get().WriteError("{0} failure setting catalog id.", this.Step.Name);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("{0} exception setting identifiers; Exception text:\r\n{1}", this.Step.Name, Convert.ToString(ex));
                return false;
            }

            Logger.Get().WriteDebug("{0} Success: {1} Rows Updated: {2}", this.Step.Name, this.Manifest.SetIdentifierResults.Success, this.Manifest.SetIdentifierResults.NumberOfRows);
            return true;
        }
    }
}
