/*
 * Builds a per-run log path in a FileLevelRestore folder under UserLogRootPath, creates that
 * folder if it is missing, and passes the path to the UserLogger base.
 */
using System;
using System.IO;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Common
{
	internal class FileLevelRestoreUserLogger : UserLogger 
	{
        public FileLevelRestoreUserLogger() : base(CreateDirectory(FileLevelRestoreUserLoggerPath))
        {            
        }
		private static string FileLevelRestoreUserLoggerPath
        {
            get
            {
				string path = Path.Combine(UserLogRootPath, "FileLevelRestore");
                // The empty quoted literals run the date and time digits together, with only a
                // literal T between them, so loggers created in different seconds write to
                // separate files.
                return Path.Combine(path, string.Format("{0}_{1}.log", "FileLevelRestore", DateTime.Now.ToString("yyyy''MM''dd'T'HH''mm''ss")));
            }
        }
		private static string CreateDirectory(string filePath)
        {
            if (!string.IsNullOrEmpty(filePath))
            {
                if (!Directory.Exists(Path.GetDirectoryName(filePath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                }
            }

            return filePath;
        }
	}
}
