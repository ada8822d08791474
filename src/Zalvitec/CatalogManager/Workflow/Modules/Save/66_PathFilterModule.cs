/*
 * Flags constructed paths that match tokens from a configured file and deletes the catalog entries
 * under them. DoWork reads the file named by the PathFilterTokensFile attribute from the entry
 * assembly's folder and upper-cases each line into _tokens. It then tests every entry in
 * Manifest.PathResults with MatchPath. A match sets Filter on that PathResult, which makes the
 * save paths step skip it, and deletes the entries under its parent folder. Each deletion result
 * is collected into PathFilterResults, and any exception fails the step.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using Zalvitec.CatalogManager.CoreLibrary.Results;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.Workflow.Modules.Save
{
    class PathFilterModule : SaveModule
    {
        private readonly IDeleteCatalogData _catalogDataDeleter;
        /// <summary>
        /// Holds the upper-cased tokens that MatchPath compares against. DoWork appends to this
        /// list on each call.
        /// </summary>
        protected List<string> _tokens = new List<string>();

        public PathFilterModule(IDeleteCatalogData _catalogDataDeleter)
        {
            this._catalogDataDeleter = _catalogDataDeleter;
        }
        public override bool DoWork()
        {
            ActionResults results = new ActionResults();

            try
            {
                var binaryPath = new FileInfo(Assembly.GetEntryAssembly().Location).DirectoryName;
                var filterTokensFilename = Convert.ToString(this.Step.GetModuleAttributeValue("PathFilterTokensFile"));
                var filterTokensFilepath = Path.Combine(binaryPath, filterTokensFilename);

                using (var file = new StreamReader(filterTokensFilepath))
                {
                    string token;
                    while ((token = file.ReadLine()) != null)
                    {
                        this._tokens.Add(token.ToUpper());
                    }
                }

                foreach (PathResult result in this.Manifest.PathResults)
                {
                    if (this.MatchPath(result.Path))
                    {
                        result.Filter = true;

                        ActionResult r = _catalogDataDeleter.DeleteCatalogEntriesByParentFolder(result.ParentFRN);
                        results.Add(r);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("{0} exception occurred", ex, this.Step.Name);
                return false;
            }

            this.Manifest.PathFilterResults = results;
            Logger.Get().WriteDebug("{0} Found {1} matches; {2} of {3} successful; {4} items filtered.", this.Step.Name, results.Count, results.GetCount(true), results.Count, results.NumberOfRows);

            return true;
        }

        /// <summary>
        /// Case-insensitive substring test: both the path and the tokens are upper-cased, so the
        /// token "TEMP" matches "Archive\temp\logs". An empty line in the token file becomes an
        /// empty token, and Contains treats that as matching every path.
        /// </summary>
        protected bool MatchPath(string path)
        {
            foreach (var token in this._tokens)
            {
                if (path.ToUpper().Contains(token))
                    return true;
            }
            return false;
        }
    }
}
