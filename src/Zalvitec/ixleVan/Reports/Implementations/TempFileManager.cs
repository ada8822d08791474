using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Reports.Implementations
{
    public class TempFileManager : IDisposable
    {
        #region public variables
        public const string PDF_EXT = "pdf";
        public const string EXCEL_EXT = "xls";
        #endregion

        #region private variables
        private static TempFileManager _instance = new TempFileManager();            
        
        public const string DEFAULT_NAME = "Report";
        public const string DEFAULT_EXT = PDF_EXT;

        public const string NAME_SEPARATOR = "_";
        public const string EXT_SEPARATOR = ".";

        private object _syncRoot = new object();
        private List<string> _tempFilenames = new List<string>();
        private bool _isDisposed;
        #endregion

        #region properties
        public static TempFileManager Instance
        {
            get
            {
                //Creates a singleton of TempFileManager in the instance of _instance is null
                //at first creation _instance is a global class variable which is created 
                //See: private static TempFileManager _instance = new TempFileManager();
                if (_instance == null)
                {
                    _instance = new TempFileManager();
                }
                return _instance;
            }
        }

        public static string PdfExt
        {
            get { return PDF_EXT; }
        }

        public static string ExcelExt
        {
            get { return EXCEL_EXT; }
        }
        #endregion

        #region public methods
        public static TempFileManager Get()
        {
            // Return singleton
            return Instance;
        }

        private TempFileManager()
        {
        }
        
        /// <summary>
        /// The destructor.
        /// </summary>
        ~TempFileManager()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose all temp files that were created with this object
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed == false)
            {
                // Remove everything in the temp file list.
                List<string> tempFilenames = new List<string>();
                lock (_syncRoot)
                {
                    tempFilenames.AddRange(_tempFilenames);
                }
            
                foreach(var filename in tempFilenames)
                {
                    RemoveTemp(filename);
                }
            }

            _isDisposed = true;
        }

        /// <summary>
        /// Retrieve a filename that will be unique for a limited duration
        /// </summary>
        /// <returns>unique filename or null upon faulure</returns>
        public string GetFilename()
        {
            return GetFilename(null, null, null);
        }

        /// <summary>
        /// Retrieve a filename that will be unique for a limited duration
        /// </summary>
        /// <param name="name">templates for the file name</param>
        /// <returns>unique filename or null upon faulure</returns>
        public string GetFilename(string name)
        {
            return GetFilename(null, name, null);
        }

        /// <summary>
        /// Retrieve a filename that will be unique for a limited duration
        /// </summary>
        /// <param name="name">template name for the file name (uses default if null)</param>
        /// <param name="ext">template extension for the file name (default PDF if null)</param>
        /// <returns>unique filename or null upon faulure</returns>
        public string GetFilename(string name, string ext)
        {
            return GetFilename(null, name, ext);
        }

        /// <summary>
        /// Retrieve a filename that will be unique for a limited duration
        /// </summary>
        /// <param name="directory">template directory for the file (default if null)</param>
        /// <param name="name">template name for the file name (uses default if null)</param>
        /// <param name="ext">template extension for the file name (default PDF if null)</param>
        /// <returns>unique filename or null upon faulure</returns>
        public string GetFilename(string directory, string name, string ext)
        {

            // Buffer for temp file name
            StringBuilder buffer = new StringBuilder();

            // Get directory, name, extension
            if (string.IsNullOrEmpty(directory))
            {
                directory = System.IO.Path.GetTempPath();
                if (string.IsNullOrEmpty(directory))
                {
                    directory = @"c:\";
                }
            }
            if (Directory.Exists(directory) != true)
            {
                LogIt("Invalid directory " + directory);
                return null;
            }
            if (string.IsNullOrEmpty(name))
            {
                name = DEFAULT_NAME;
            }
            if (string.IsNullOrEmpty(ext))
            {
                ext = DEFAULT_EXT;
            }

            // Create file name
            buffer.Append(directory);
            int lastChar = directory.LastIndexOf(Path.DirectorySeparatorChar);
            if (lastChar != directory.Length - 1)
            {
                buffer.Append(Path.DirectorySeparatorChar);
            }
            buffer.Append(name);
            buffer.Append(NAME_SEPARATOR);
            buffer.Append(Guid.NewGuid().ToString("N"));
            buffer.Append(EXT_SEPARATOR);
            buffer.Append(ext);

            // Add to look-up
            string newName = buffer.ToString();
            lock (_syncRoot)
            {
                if (_tempFilenames.Contains(newName) == false)
                {
                    _tempFilenames.Add(newName);
                }
                else
                {
                    LogIt("Temporary filename already exists " + newName);
                    return null;
                }
            }

            // Finish
            return newName;
        }

        /// <summary>
        /// Remove a temporary filename that has been returned by GetFilename
        /// </summary>
        /// <param name="filename">Filename to be removed</param>
        /// <returns>true upon success, or false otherwise</returns>
        public bool RemoveTemp(string filename)
        {
            // Return flag
            bool success = true;

            if (string.IsNullOrEmpty(filename))
            {
                return false;
            }

            // Delete file on disk
            if (File.Exists(filename) == true)
            {
                try
                {
                    File.Delete(filename);
                }
                catch (Exception ex)
                {
                    success = false;
                    LogIt("Failed to remove temporary file " + filename);
                    LogIt(ex.Message);
                    LogIt(ex.StackTrace);
                }
            }

            // Remove from list
            if (success == true)
            {
                lock (_syncRoot)
                {
                    _tempFilenames.Remove(filename);
                }
            }

            // Finish
            return success;
        }

        #endregion

        #region helpers
        /// <summary>
        /// Log the txt if it is non-null
        /// </summary>
        /// <param name="txt">string to be logged</param>
        private static void LogIt(string txt)
        {
            if (string.IsNullOrEmpty(txt) == false)
            {
                Logger.Get().WriteMessage(Thread.CurrentThread.Name + ": " + txt);
            }
        }
        #endregion



    }



}
