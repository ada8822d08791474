/*
 * Asks the upsert service to remove duplicate rows from the stage data. A result without Success
 * logs its exception text and fails the step. A thrown exception also fails it and is logged as
 * two entries, the step name first and then the exception itself.
 */
using System;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.Workflow.Modules.Save
{
    class RemoveStageDataDuplicatesModule : SaveModule
    {
        private readonly IUpsertCatalogData _catalogDataUpdater;
        public RemoveStageDataDuplicatesModule(IUpsertCatalogData _catalogDataUpdater)
        {
            this._catalogDataUpdater = _catalogDataUpdater;
        }

        public override bool DoWork()
        {
            try
            {
                var results = this._catalogDataUpdater.RemoveStageDuplicates();
                if (!results.Success)
                {
                    Logger.Get().WriteError("{0} failure removing stage duplicate data. Exception text:\r\n{1}", this.Step.Name, Convert.ToString(results.ExceptionText));
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("{0} failure", this.Step.Name);
                Logger.Get().WriteError(ex);
                return false;
            }
            return true;
        }
    }
}
