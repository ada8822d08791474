/*
 * Builds a folder path for each distinct parent file reference number on the manifest by calling
 * the upsert service's CreatePath with a loop limit from the PathLoopLimit attribute. Only results
 * that succeed with a non-empty path are kept; the others are written to the debug log and
 * dropped. The kept results become Manifest.PathResults, which the path filter and save paths
 * steps read.
 */
using System;
using Zalvitec.CatalogManager.CoreLibrary.Results;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.Workflow.Modules.Save
{
    class PathConstructionModule : SaveModule
    {
        private readonly IUpsertCatalogData _catalogDataUpdater;

        public PathConstructionModule(IUpsertCatalogData _catalogDataUpdater)
        {
            this._catalogDataUpdater = _catalogDataUpdater;
        }
        public override bool DoWork()
        {
            int pathLoopLimit;
            PathResults results = new PathResults();

            try
            {
                // Only a conversion exception brings in the default of 25. Any value that
                // converts, including zero or a negative number, goes to CreatePath as read.
                pathLoopLimit = Convert.ToInt32(this.Step.GetModuleAttributeValue("PathLoopLimit"));
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("{0} cannot read PathLoopLimit config value, defaulting to 25.", ex, this.Step.Name);
                pathLoopLimit = 25;
            }

            try
            {
                foreach (Int32 parentFRN in this.Manifest.ParentFileReferenceNumberResults.ParentFileReferenceNumbers)
                {
                    PathResult savePathResult = this._catalogDataUpdater.CreatePath(parentFRN, pathLoopLimit);

                    if(!savePathResult.Success || String.IsNullOrEmpty(savePathResult.Path))
                    {
                        Logger.Get().WriteDebug("{0} could not create path for parent FRN: {1}", this.Step.Name, savePathResult.ParentFRN);
                        continue;
                    }

                    results.Add(savePathResult);
                }
            }
            catch (Exception ex)
            {
                // An exception from any CreatePath call fails the whole step and leaves
                // PathResults unassigned, so paths already built are discarded.
                Logger.Get().WriteError("{0} failure", ex, this.Step.Name);
                return false;
            }

            this.Manifest.PathResults = results;
            Logger.Get().WriteDebug("{0} processed {1} distinct parentFRNs; {2} of {3} successful", this.Step.Name, this.Manifest.PathResults.Count, this.Manifest.PathResults.GetCount(true), this.Manifest.PathResults.Count);
            
            return true;
        }
        
    }
}
