/*
 * Uploads the stage path data through the upsert service's UploadStagePathData and stores the
 * result as Manifest.PathDataUploadResults. The step fails on an exception or an unsuccessful
 * result, and logs the uploaded row count on success.
 */
using System;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.Workflow.Modules.Save
{
    class UploadCatalogPathDataModule : SaveModule
    {
        private readonly IUpsertCatalogData _catalogDataUpdater;
        public UploadCatalogPathDataModule(IUpsertCatalogData _catalogDataUpdater)
        {
            this._catalogDataUpdater = _catalogDataUpdater;
        }
        public override bool DoWork()
        {
            // Starts at -1 so that, when the SqlCommandTimeoutSeconds attribute cannot be
            // converted, the check below puts in 300 seconds.
            int sqlCommandTimeout = -1;
            try
            {
                sqlCommandTimeout = Convert.ToInt32(this.Step.GetModuleAttributeValue("SqlCommandTimeoutSeconds"));
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("{0} failure reading SqlCommandTimeoutSeconds module attribute defaulting to 300 seconds", ex, this.Step.Name);
            }

            // Any value of zero or less becomes 300; for example, "-5" gives 300. A positive value
            // such as "120" is used as read.
            if (sqlCommandTimeout <= 0)
                sqlCommandTimeout = 300;

            try
            {
                this.Manifest.PathDataUploadResults = this._catalogDataUpdater.UploadStagePathData(sqlCommandTimeout);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("{0} failure uploading stage search data, Exception Text:\r\n{1}", ex, this.Step.Name);
                return false;
            }

            if (!this.Manifest.PathDataUploadResults.Success)
            {
                Logger.Get().WriteError("{0} failure uploading stage search data, Exception Text:\r\n{1}", this.Step.Name, this.Manifest.PathDataUploadResults.ExceptionText);
                return false;
            }

            Logger.Get().WriteDebug("{0} {1} rows successfully uploaded", this.Step.Name, this.Manifest.PathDataUploadResults.NumberOfRows);
            return true;
        }
    }
}
