/*
 * Writes, deletes and names filter files on the local file system, under the current user's
 * application data folder.
 */
using System;
using System.IO;

namespace Zalvitec.Core.Domain.Vmware.FilterFile
{
    internal class LocalFileManager : IFilterFileManager
    {
        private const string _subFolder = @"";

        protected string BaseDir
        {
            get
            {
                string specialFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                return string.Format(@"{0}\{1}", specialFolder, _subFolder);
            }
        }

        public void WriteFile(string fileName, byte[] bitmap)
        {
            // Any existing file is deleted first, then FileMode.Create writes the whole bitmap as
            // a fresh file.
            RemoveFile(fileName);
            var fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            var fileWriter = new BinaryWriter(fileStream);
            fileWriter.Write(bitmap);
            fileWriter.Close();
            fileStream.Close();
        }

        public void RemoveFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
        }

        public string GetFullFileName(string fileName)
        {
            // The file name is appended directly to BaseDir, which already ends with the backslash
            // and _subFolder.
            return string.Format("{0}{1}", BaseDir, fileName);
        }
    }
}
