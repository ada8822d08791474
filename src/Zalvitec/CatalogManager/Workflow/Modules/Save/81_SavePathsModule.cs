/*
 * Saves each constructed path against the catalog created earlier, reading Manifest.PathResults
 * and the catalog ID from CreateCatalogResults. Unsuccessful path results are logged and skipped,
 * and paths the path filter flagged are skipped without logging. Every SavePath result, failures
 * included, is collected into SavePathResults, and its success count and row total are logged.
 */
using System;
using Zalvitec.CatalogManager.CoreLibrary.Results;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.Workflow.Modules.Save
{
    class SavePathsModule : SaveModule
    {
        private readonly IUpsertCatalogData _catalogDataUpdater;

        public SavePathsModule(IUpsertCatalogData _catalogDataUpdater)
        {
            this._catalogDataUpdater = _catalogDataUpdater;
        }

        public override bool DoWork()
        {
            SavePathResults results = new SavePathResults();

            try
            {
                foreach(PathResult result in this.Manifest.PathResults)
                {
                    if(!result.Success)
                    {
                        Logger.Get().WriteError("{0} path construction failure detected skipping save path for:\r\n{1} path: {2}", this.Step.Name, result.ParentFRN, result.Path);
                        continue;
                    }

                    if (result.Filter)
                        continue;

                    SavePathResult savePathResult = this._catalogDataUpdater.SavePath(this.Manifest.CreateCatalogResults.CatalogID, result.ParentFRN, result.Path);
                    // A failed save is logged but neither stops the loop nor fails the step. It is
                    // still added to the results, so the logged success count reflects it, for
                    // example 9 of 10 successful.
                    if (!savePathResult.Success)
                    {
                        Logger.Get().WriteError("{0} failure saving parentFRN: {1} path: {2} Exception text:\r\n{3}", this.Step.Name, savePathResult.ParentFRN, result.Path, Convert.ToString(savePathResult.ExceptionText));
                    }

                    results.Add(savePathResult);
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop with the paths already saved left in place, and
                // SavePathResults stays unassigned.
                Logger.Get().WriteError("{0} failure", ex, this.Step.Name);
                return false;
            }

            this.Manifest.SavePathResults = results;
            Logger.Get().WriteDebug("{0} Result: {1} of {2} successful; {3} rows updated.", this.Step.Name, results.GetCount(true), results.Count, results.NumberOfRows);
            return true;
        }
    }
}
