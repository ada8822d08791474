/*
 * Base manifest for imports. It keeps the catalog descriptor given at construction, the catalog
 * file name and working folder, whether the file has been deleted (false at first), and the result
 * of creating the catalog.
 */
using System;
using System.IO;
using Zalvitec.CatalogManager.CoreLibrary.WCF;
using Zalvitec.CatalogManager.CoreLibrary.Results;

namespace Zalvitec.CatalogManager.Workflow.Manifest
{
    [Serializable]
    public abstract class ImportManifest : WorkflowManifest
    {
        protected ImportManifest(CatalogDescriptor descriptor)
        {
            this._descriptor = descriptor;
            this.CatalogFileDeleted = false;
        }

        protected int _catalogID;

        protected CatalogDescriptor _descriptor;
        public CatalogDescriptor Descriptor { get { return _descriptor; } }

        public string CatalogFileName { get; set; }
        public bool CatalogFileDeleted { get; set; }
        public CreateCatalogResult CreateCatalogResults { get; set; } 

        public DirectoryInfo WorkingFolder { get; set; }
    }
}
