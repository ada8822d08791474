using System;
using System.IO;
using Zalvitec.CatalogManager.CoreLibrary.Results;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.Workflow.Modules
{
    /// <summary>
    /// Deletes the catalog file after import and records whether it is gone. Always returns true.
    /// </summary>
    class DeleteCatalogFileModule : Save.SaveModule
    {
        //IMPORTANT!!! If you PARSE the same file twice, WHILE the file is still LOCKED and try and import it twice = SQL ERROR about already locked/opened! SO dont do it, just delete post-import
        
        public override bool DoWork()
        { 
            try
            {
                try
                {
                    if (File.Exists(this.Manifest.CatalogFileName))
                    {
                        // Delete errors are swallowed; the finally block decides the outcome from
                        // whether the file still exists.
                        File.Delete(this.Manifest.CatalogFileName);
                    }
                }
                catch (Exception)
                {}
            }
            finally
            {
                // Also true when the file never existed.
                if (!File.Exists(this.Manifest.CatalogFileName))
                    this.Manifest.CatalogFileDeleted = true;
            }

            return true;
        }
    }
}
