/*
 * Reads the distinct parent file reference numbers through the catalog data reader and stores them
 * on the manifest as ParentFileReferenceNumberResults, which the path construction step later
 * loops over. A read exception is logged and fails the step. On success, the number of distinct
 * values is written to the debug log.
 */
using System;
using Zalvitec.CatalogManager.CoreLibrary.Results;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.Workflow.Modules.Save
{
    class GetParentReferenceNumbersModule : SaveModule
    {
        private readonly IReadCatalogData _catalogDataReader;

        public GetParentReferenceNumbersModule(IReadCatalogData catalogDataReader)
        {
            this._catalogDataReader = catalogDataReader;
        }
        public override bool DoWork()
        {
            try
            {
                this.Manifest.ParentFileReferenceNumberResults = _catalogDataReader.GetDistinctParentFRNs();
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("{0} failure; Exception text:\r\n{1}\r\n", this.Step.Name, ex.ToString());
                return false;
            }

            Logger.Get().WriteDebug("{0} number of distinct parentFRNs: {1}", this.Step.Name, this.Manifest.ParentFileReferenceNumberResults.ParentFileReferenceNumbers.Count);
            return true;
        }
    }
}
