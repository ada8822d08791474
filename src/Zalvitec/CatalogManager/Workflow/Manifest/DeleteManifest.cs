/*
 * Manifest for deleting catalogs that records the catalog IDs actually deleted. Callers read these
 * as a sequence and can only add to it through AddDeletedCatalogID. Its text form is "Delete: "
 * followed by the cabinet IDs.
 */
using System;
using System.Collections.Generic;
using Zalvitec.CatalogManager.CoreLibrary;

namespace Zalvitec.CatalogManager.Workflow.Manifest
{
    [Serializable]
    public class DeleteManifest : UpdateManifest
    {
        public DeleteManifest(List<Guid> catalogCabinetIDs)
            : base (catalogCabinetIDs)
        {
            this._deletedCatalogIDs = new List<int>();
        }

        private List<int> _deletedCatalogIDs;

        public IEnumerable<int> DeletedCatalogIDs { get { return _deletedCatalogIDs; } }

        public void AddDeletedCatalogID(int deletedCatalogID)
        {
            this._deletedCatalogIDs.Add(deletedCatalogID);
        }

        public override string ToString()
        {
            return String.Format("Delete: {0}", base.ToString());
        }
    }
}
