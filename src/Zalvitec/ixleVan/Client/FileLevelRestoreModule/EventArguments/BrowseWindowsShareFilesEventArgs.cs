using System;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.EventArguments
{
    /// <summary>
    /// EventArguments to the  BrowseWindowsShareFilesEventArgs event so that the WorkItem is able to 
    /// determine where we have selected a windows file.
    /// </summary>
    public class BrowseWindowsShareFilesEventArgs : EventArgs
    {
        /// <summary>
        /// The file name is stored as given, with no check; null passes through.
        /// </summary>
        public BrowseWindowsShareFilesEventArgs(string fileName)
        {
            SelectedFile = fileName;
        }

        public string SelectedFile { get; private set; }
    }
}
