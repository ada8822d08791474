/*
 * Base manifest for work on catalog cabinets. It keeps the list of cabinet IDs passed in (the same
 * list object, not a copy). It also holds a list of catalog IDs that starts empty and grows only
 * through AddCatalogIDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvitec.CatalogManager.Workflow.Manifest
{
    [Serializable]
    public abstract class UpdateManifest : WorkflowManifest
    {
        protected UpdateManifest(List<Guid> catalogCabinetIDs)
        {
            this._catalogCabinetIDs = catalogCabinetIDs;
            this._catalogIDs = new List<int>();
        }

        protected List<Guid> _catalogCabinetIDs;
        private List<int> _catalogIDs;


        public List<Guid> CatalogCabinetIDs { get { return _catalogCabinetIDs; } }

        public IList<int> CatalogIDs { get { return _catalogIDs; } }

        /// <summary>
        /// Appends in order without removing duplicates.
        /// </summary>
        public void AddCatalogIDs(IEnumerable<int> catalogIDs)
        {
            this._catalogIDs.AddRange(catalogIDs);
        }

        public override string ToString()
        {
            // Joins the cabinet GUIDs with commas, so two IDs give "id1,id2" and an empty list
            // gives an empty string.
            return string.Join(",", this.CatalogCabinetIDs.Select(g => g.ToString()).ToArray());
        }
    }
}
