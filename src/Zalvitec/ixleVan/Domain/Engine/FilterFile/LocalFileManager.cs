/*
 * Runs filter file operations on the local file system. Writes replace any existing file, and
 * removals ignore missing files.
 */
using System;
using System.IO;

namespace Zalvitec.ixleVan.Domain.Engine.FilterFile
{
    /// <summary>
    /// This class will handle all the file operations for a file manager implemented locally
    /// </summary>
    internal class LocalFileManager : IFilterFileManager
    {
        protected string BaseDir
        {
            get
            {
                // Yields the application data folder plus a backslash, since the prefix is empty,
                // e.g. "<appdata>\".
                string baseDir = Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData );
                string prefix = string.Empty;
                return string.Format("{0}\\{1}", baseDir, prefix);
            }
        }

        public void WriteFile( string fileName, byte[] bitmap )
        {
            // Deleting first means any file of the same name is gone before the new bitmap is
            // written.
            RemoveFile( fileName );
            FileStream fs = new FileStream( fileName, FileMode.Create, FileAccess.Write );
            BinaryWriter bw = new BinaryWriter( fs );
            bw.Write( bitmap );
            bw.Close();
            fs.Close();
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
            return string.Format("{0}{1}", BaseDir, fileName);
        }
    }
}
