/*
 * Asks the catalog maintenance service to shrink the catalog database, but at most once every 24
 * hours for each module instance, keeping the time of the last attempt in a field. Every path
 * through DoWork returns true, so shrink errors are only logged and never fail the step.
 */
using System;
using Zalvitec.CatalogManager.CoreLibrary.Results;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.Workflow.Modules
{
    class ShrinkCatalogDbModule : Save.SaveModule
    {
        private readonly IMaintainCatalogData _catalogDataMaintainer;
        DateTime lastShrink;
        TimeSpan nextShrinkAttempt = new TimeSpan(24, 0,0); //once per day

        public ShrinkCatalogDbModule(IMaintainCatalogData _catalogDataMaintainer)
        {
            this._catalogDataMaintainer = _catalogDataMaintainer;
            // The clock starts when the module is built, so nothing is shrunk until more than a
            // day later. For example, a module built at 08:00 first shrinks on a call made after
            // 08:00 the next day.
            lastShrink = DateTime.Now;
        }

        public override bool DoWork()
        {
            if(DateTime.Now > lastShrink + nextShrinkAttempt)
            {
                ActionResult results;
                try
                {
                    results = _catalogDataMaintainer.ShrinkCatalogDatabase();
                    lastShrink = DateTime.Now;
                }
                catch (Exception ex)
                {
                    // The attempt time is recorded even when the call throws, so a failing shrink
                    // is tried again no sooner than a day later rather than on every call.
                    lastShrink = DateTime.Now;
                    Logger.Get().WriteError("{0} failure shrinking", ex, this.Step.Name);
                    return true;
                }

                if (!results.Success)
                {
                    Logger.Get().WriteError("{0} failure shrinking, Exception Text:\r\n{1}", this.Step.Name, results.ExceptionText);
                    return true;
                }

                Logger.Get().WriteMessage("{0} shrink successful.", this.Step.Name);
            }

            return true; //just ignore all this, its not important
        }
    }
}
