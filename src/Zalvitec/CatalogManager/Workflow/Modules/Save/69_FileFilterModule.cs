/*
 * Deletes catalog entries by file token, reading one token per line from the file named by the
 * FileFilterTokensFile attribute in the entry assembly's folder. Each line is passed unchanged to
 * DeleteCatalogEntriesByFile, and each result is collected. The collection is stored as
 * FileFilterResults, and its counts are written to the debug log.
 */
using System;
using System.Reflection;
using System.IO;
using Zalvitec.CatalogManager.CoreLibrary.Results;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.Workflow.Modules.Save
{
    class FileFilterModule : SaveModule
    {
        private readonly IDeleteCatalogData _catalogDataDeleter;

        public FileFilterModule(IDeleteCatalogData _catalogDataDeleter)
        {
            this._catalogDataDeleter = _catalogDataDeleter;
        }
        public override bool DoWork()
        {
            DeleteTokenResults results = new DeleteTokenResults();

            try
            {
                var filterTokensFilename = Convert.ToString(this.Step.GetModuleAttributeValue("FileFilterTokensFile"));
                var binaryPath = new FileInfo(Assembly.GetEntryAssembly().Location).DirectoryName;
                var filterTokensFilepath = Path.Combine(binaryPath, filterTokensFilename);

                using (var file = new StreamReader(filterTokensFilepath))
                {
                    string token;
                    while ((token = file.ReadLine()) != null)
                    {
                        // Deletion happens line by line while the file is being read. An exception
                        // part way through therefore leaves earlier deletions in place, skips the
                        // remaining lines, and fails the step without setting FileFilterResults.
                        DeleteTokenResult result = this._catalogDataDeleter.DeleteCatalogEntriesByFile(token);

                        results.Add(result);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("{0} exception occurred", ex, this.Step.Name);
                return false;
            }

            this.Manifest.FileFilterResults = results;
            Logger.Get().WriteDebug("{0} Filtered {1} tokens; {2} of {3} successful; {4} items filtered.", this.Step.Name, results.Count, results.GetCount(true), results.Count, results.NumberOfRows);

            return true;
        }
    }
}
