/*
 * Filters the stage data for incremental or differential loads by the cabinet IDs in the manifest
 * descriptor, using the upsert service. When the ID array is null or empty, the step skips the
 * work and reports success. Otherwise an unsuccessful result or an exception is logged and fails
 * the step.
 */
using System;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.Logging;
using System.Collections.Generic;

namespace Zalvitec.CatalogManager.Workflow.Modules.Save
{
    class FilterCatalogStageModule : SaveModule
    {
        private readonly IUpsertCatalogData _catalogDataUpdater;

        public FilterCatalogStageModule(IUpsertCatalogData _catalogDataUpdater)
        {
            this._catalogDataUpdater = _catalogDataUpdater;
        }

        public override bool DoWork()
        {
            try
            {
                if (Manifest.Descriptor.CatalogCabinetIDs == null || Manifest.Descriptor.CatalogCabinetIDs.Length == 0)
                {
                    Logger.Get().WriteMessage("{0} will not be ran to filter stage incremental data as no IDs were available to filter by.", this.Step.Name);
                    return true;
                }

                // The descriptor's array is copied into a new List<Guid> holding the same IDs in
                // the same order, and that list is what the service receives.
                List<Guid> cabinetIds = new List<Guid>(this.Manifest.Descriptor.CatalogCabinetIDs);

                var results = this._catalogDataUpdater.FilterStageDataForIncrementalnDifferential(cabinetIds);
                if (!results.Success)
                {
                    Logger.Get().WriteError("{0} failure filtering stage incremental data: {1} Exception text:\r\n{2}", this.Step.Name, this.Manifest.Descriptor.CatalogCabinetIDs, Convert.ToString(results.ExceptionText));
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("{0} failure", ex, this.Step.Name);
                return false;
            }
            return true;
        }
    }
}
