using System;
using System.IO;
using Zalvitec.CatalogManager.CoreLibrary.Results;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.CatalogManager.Workflow.Manifest;
using Zalvitec.Logging;
using System.Reflection;
using System.Text;

namespace Zalvitec.CatalogManager.Workflow.Modules.Save
{
    /// <summary>
    /// Re-encodes the catalog file to UTF-16 and bulk imports it using a per-run copy of the format
    /// file.
    /// </summary>
    class ImportCatalogModule : SaveModule
    {
        private readonly IUpsertCatalogData _catalogDataUpdater;
        public ImportCatalogModule(IUpsertCatalogData _catalogDataUpdater)
        {
            this._catalogDataUpdater = _catalogDataUpdater;
        }

        public override bool DoWork()
        {
            var binaryPath = new FileInfo(Assembly.GetEntryAssembly().Location).DirectoryName;
            
            // The format file sits beside the executable and is named by the ImportFormatFile
            // attribute.
            var importFormatPath = new FileInfo(Path.Combine(binaryPath, this.Step.GetModuleAttributeValue("ImportFormatFile")));
            var newImportFormatPath = new FileInfo(Path.Combine(this.Manifest.WorkingFolder.FullName, importFormatPath.Name));
            // The temp file name is the catalog name with "utf16" appended, e.g. "cat.csv" becomes
            // "cat.csvutf16".
            string tempPath = this.Manifest.CatalogFileName + "utf16";

            try
            {
                // copy the Import format file to the data collection path so it doesn't get locked and have other instances of import runs fail
                importFormatPath.CopyTo(newImportFormatPath.FullName, true);

                // The reader decodes UTF-8 and consumes any byte-order mark. The writer below
                // emits little-endian UTF-16 with its own mark.
                using (StreamReader sr = new StreamReader(this.Manifest.CatalogFileName, Encoding.UTF8))
                {
                    // Create a new file to re-encode the catalog file while copying to a temp file
                    // Note the BULK INSERT is not setup to auto detect UNICODE (utf-16).  You must specify the file type as follow:
                    //-t,< field_terminator >   Specifies the field terminator to be used for char and widechar data files. The default field terminator is \t (tab character).

                    using (StreamWriter sw = new StreamWriter(tempPath, false, Encoding.Unicode))
                    {
                        // Copying in 8192-char chunks keeps memory flat for large catalog files.
                        Char[] buffer = new Char[8192];
                        int length;
                        while ((length = sr.Read(buffer, 0, buffer.Length)) != 0)
                        {
                            sw.Write(buffer, 0, length);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("Error preparing files for bulk import", ex);
                
                // Removes a partly written temp file so the failed run leaves nothing behind.
                if (File.Exists(tempPath))
                    File.Delete(tempPath);
                
                return false;
            }

            try
            {
                // A non-numeric value throws and fails the step through the catch below.
                var timeout = Convert.ToInt32(this.Step.GetModuleAttributeValue("SqlCommandTimeoutSeconds"));
                this.Manifest.ImportResults = this._catalogDataUpdater.ImportCatalogFromFile(tempPath,  newImportFormatPath.FullName, timeout);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("{0} failure, Exception Text:\r\n{1}", this.Step.Name, ex);
                return false;
            }
            finally
            {
                // The temp file is removed whether the import succeeded, failed or threw.
                if (File.Exists(tempPath))
                    File.Delete(tempPath);
            }

            Logger.Get().WriteDebug("{0} {1}; Number of Records: {2}", this.Step.Name, this.Manifest.ImportResults.Success ? "succeeded" : "failed", this.Manifest.ImportResults.NumberOfRows);
            if (!this.Manifest.ImportResults.Success)
            {
                Logger.Get().WriteError("{0} Exception Text:\r\n{1}", this.Step.Name, this.Manifest.ImportResults.ExceptionText);
            }

            // The step's result follows the import result, so a failed import stops the workflow.
            return this.Manifest.ImportResults.Success;
        }
    }
}
