/*
 * Checks that every cabinet named in the manifest is known, using one bulk status lookup for all
 * of them. Whether a cabinet is active is only logged. The step fails only when a cabinet is
 * missing from the returned statuses, and all cabinets are still checked and logged.
 */
using System;
using System.Collections.Generic;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.Workflow.Modules.Activate
{
    internal class ValidateActivateManifestModule : ActivateModule
    {
        private readonly IReadCatalogData _catalogReader;
        
        public ValidateActivateManifestModule(IReadCatalogData catalogReader)
        {
            this._catalogReader = catalogReader;
        }

        public override bool DoWork()
        {
            bool isValid = true;
            Dictionary<Guid, bool> statuses = _catalogReader.GetCatalogStatus(this.Manifest.CatalogCabinetIDs);

            bool status;
            // For example, with cabinets A and B where only A comes back, A's status is logged and
            // B is reported missing, so the step returns false.
            foreach (Guid catalogCabinetID in this.Manifest.CatalogCabinetIDs)
            {
                if (statuses.TryGetValue(catalogCabinetID, out status))
                {
                    Logger.Get().WriteDebug("Cabinet (ID: {0}) is {1}", catalogCabinetID, status ? "active" : "not active");
                }
                else
                {
                    Logger.Get().WriteError("Cabinet (ID: {0}) could not be found", catalogCabinetID);
                    isValid = false;
                }
            }

            return isValid;
        }
    }
}
