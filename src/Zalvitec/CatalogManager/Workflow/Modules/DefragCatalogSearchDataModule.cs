/*
 * Defragments catalog search data with a timeout read from SqlCommandTimeoutSeconds and a
 * 300-second fallback. Most failures are logged and still return true. A MySqlException from the
 * maintainer instead propagates out of DoWork to whoever called Execute.
 */
using System;
using Zalvitec.CatalogManager.CoreLibrary.Results;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.CatalogManager.Workflow.Modules.Save;
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.Workflow.Modules
{
    class DefragCatalogSearchDataModule : SaveModule
    {
        private readonly IMaintainCatalogData _catalogDataMaintainer;

        public DefragCatalogSearchDataModule(IMaintainCatalogData _catalogDataMaintainer)
        {
            this._catalogDataMaintainer = _catalogDataMaintainer;
        }

        public override bool DoWork()
        {
            ActionResult result;
            int timeoutSeconds = -1;
            try
            {
                // For example, "600" gives 600. An absent attribute gives 0, and "abc" throws and
                // leaves -1; both end up as 300.
                timeoutSeconds = Convert.ToInt32(this.Step.GetModuleAttributeValue("SqlCommandTimeoutSeconds"));
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("{0} failure reading SqlCommandTimeoutSeconds module attribute defaulting to 300 seconds", ex, this.Step.Name);
            }
            if (timeoutSeconds <= 0)
                timeoutSeconds = 300;
            try
            {
                result = this._catalogDataMaintainer.DefragCatalogSearchData(timeoutSeconds);
            }
            catch (MySqlConnector.MySqlException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("{0} failure defragmenting", ex, this.Step.Name);
                return true;
            }
            if (!result.Success)
            {
                Logger.Get().WriteError("{0} failure defragmenting, Exception Text:\r\n{1}", this.Step.Name, result.ExceptionText);
                // The step reports success even here, so an unsuccessful defragment does not stop
                // the workflow.
                return true;
            }
            Logger.Get().WriteMessage("{0} defragment successful.", this.Step.Name); 
            return true;
        }
    }
}
