/*
 * Manifest for activating catalogs. It adds the list of catalog IDs that were switched active, and
 * its text form is prefixed with "Activate: ", e.g. "Activate: id1,id2".
 */
using System;
using System.Collections.Generic;
using Zalvitec.CatalogManager.CoreLibrary;

namespace Zalvitec.CatalogManager.Workflow.Manifest
{
    [Serializable]
    public class ActivateManifest : UpdateManifest
    {
        public ActivateManifest(List<Guid> catalogCabinetIDs)
            : base(catalogCabinetIDs)
        {
            this.ActivatedCatalogs = new List<int>();
        }

        public List<int> ActivatedCatalogs { get; private set; }

        public override string ToString()
        {
            return String.Format("Activate: {0}", base.ToString());
        }
    }
}
