/*
 * Uploads the stage search data through the upsert service, using a command timeout in seconds
 * read from the SqlCommandTimeoutSeconds attribute. The result is stored as
 * Manifest.SearchDataUploadResults. An exception or an unsuccessful result is logged and fails the
 * step; on success, the uploaded row count is logged.
 */
using System;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.Workflow.Modules.Save
{
    class UploadCatalogSearchDataModule : SaveModule
    {
        private readonly IUpsertCatalogData _catalogDataUpdater;

        public UploadCatalogSearchDataModule(IUpsertCatalogData _catalogDataUpdater)
        {
            this._catalogDataUpdater = _catalogDataUpdater;
        }

        public override bool DoWork()
        {
            // Starts at -1 so that a conversion failure, which leaves the value unchanged, falls
            // through to the 300-second default below.
            int sqlCommandTimeout = -1;
            try
            {
                sqlCommandTimeout = Convert.ToInt32(this.Step.GetModuleAttributeValue("SqlCommandTimeoutSeconds"));
            }
            catch(Exception ex)
            {
                Logger.Get().WriteError("{0} failure reading SqlCommandTimeoutSeconds module attribute defaulting to 300 seconds, Exception Text:\r\n{1}", this.Step.Name, ex.Message);
            }

            // Zero and negative values are replaced as well: "0" becomes 300, while "600" stays
            // 600.
            if (sqlCommandTimeout <= 0)
                sqlCommandTimeout = 300;

            try
            {
                this.Manifest.SearchDataUploadResults = this._catalogDataUpdater.UploadStageSearchData(sqlCommandTimeout);
            }
            catch(Exception ex)
            {
                Logger.Get().WriteError("{0} failure uploading stage search data", ex, this.Step.Name);
                return false;
            }
        
            if( !this.Manifest.SearchDataUploadResults.Success)
            {
                Logger.Get().WriteError("{0} failure uploading stage search data, Exception Text:\r\n{1}", this.Step.Name, this.Manifest.SearchDataUploadResults.ExceptionText);
                return false;
            }

            Logger.Get().WriteDebug("{0} {1} rows successfully uploaded", this.Step.Name, this.Manifest.SearchDataUploadResults.NumberOfRows);
            return true;
        }
    }
}
