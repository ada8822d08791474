/*
 * Empties the stage database through the catalog maintenance service and turns the outcome into
 * the step result. The step returns true only when the call comes back with a successful
 * ActionResult. It returns false when the result is unsuccessful or a non-MySQL exception is
 * thrown, and both of those cases are logged with the step name.
 */
using System;
using Zalvitec.CatalogManager.CoreLibrary.Results;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.Workflow.Modules
{
    class TruncateStageDbModule : Save.SaveModule
    {
        private readonly IMaintainCatalogData _catalogDataMaintainer;

        public TruncateStageDbModule(IMaintainCatalogData _catalogDataMaintainer)
        {
            this._catalogDataMaintainer = _catalogDataMaintainer;
        }

        public override bool DoWork()
        {
            ActionResult truncateResult;

            try
            {
                truncateResult = _catalogDataMaintainer.TruncateStageDatabase();
            }
            catch (MySqlConnector.MySqlException)
            {
                // MySQL errors are rethrown without logging, so they reach the caller of DoWork
                // instead of becoming a false result. This clause has to stay ahead of the general
                // Exception clause for that to happen.
                throw;
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("{0} failure truncating stage, Exception Text:\r\n{1}", this.Step.Name, Convert.ToString(ex));
                return false;
            }

            if (!truncateResult.Success)
            {
                Logger.Get().WriteError("{0} failure truncating stage, Exception Text:\r\n{1}", this.Step.Name, truncateResult.ExceptionText);
                return false;
            }

            Logger.Get().WriteMessage("{0} truncation successful.", this.Step.Name);
            return true;
        }
    }
}
