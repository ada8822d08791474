/*
 * Manifest for saving a catalog file. It adds one result slot for each stage of the save,
 * including the rollback stages. Modules fill these in as they run, so later steps can inspect the
 * outcomes of earlier ones.
 */
using System;
using System.IO;
using Zalvitec.CatalogManager.CoreLibrary.WCF;
using Zalvitec.CatalogManager.CoreLibrary.Results;

namespace Zalvitec.CatalogManager.Workflow.Manifest
{
    [Serializable]
    public class SaveManifest : ImportManifest
    {
        public SaveManifest(CatalogDescriptor descriptor, string catalogFileName, DirectoryInfo workingFolder)
            : base(descriptor)
        {
            this.CatalogFileName = catalogFileName;
            this.WorkingFolder = workingFolder;
        }

        public ActionResult ImportResults { get; set; }
        public DeleteTokenResults FileFilterResults { get; set; }
        public ParentFrnResults ParentFileReferenceNumberResults { get; set; }
        public PathResults PathResults { get; set; }
        public ActionResults PathFilterResults { get; set; }
        public SavePathResults SavePathResults { get; set; }
        public ActionResult SetIdentifierResults { get; set; }
        public ActionResult SearchDataUploadResults { get; set; }
        public ActionResult PathDataUploadResults { get; set; }
        public ActionResult RollbackCatalogResults { get; set; } 
        public ActionResult RollbackCatalogSearchDataResults { get; set; }
        public ActionResult RollbackCatalogPathDataResults { get; set; }

        public override string ToString()
        {
            // Produces text such as "Save: 42 - (catalog.dat)" from the descriptor's catalog ID
            // and the file name.
            return String.Format("Save: {0} - ({1})", Descriptor.CatalogID, CatalogFileName);
        }
    }
}
