using System.IO;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport
{
    public static partial class FSNodeSupport
    {
        /// <summary>Makes a directory node of a Shell32 folder item that is a folder.</summary>
        public static bool TryConvertToFSDirectoryNode(Shell32.FolderItem source, out FSDirectoryNode destination)
        {
            destination = null;
            if (source == null || !source.IsFolder)
                return false;

            if (source.IsFileSystem && Directory.Exists(source.Path))
                destination = new FSDirectoryNode(new DirectoryInfo(source.Path));
            else if (source.GetFolder is Shell32.Folder)
                destination = new FSDirectoryNode((Shell32.Folder)source.GetFolder);
            return destination != null;
        }

        /// <summary>Makes a file node of a Shell32 folder item that is a file of the file system.</summary>
        public static bool TryConvertToFSFileNode(Shell32.FolderItem source, out FSFileNode destination)
        {
            destination = null;
            if (source == null || source.IsFolder || !source.IsFileSystem || !File.Exists(source.Path))
                return false;

            System.Drawing.Bitmap image = Utility.IconExtractor.GetSmallIconImage(source.Path);
            destination = new FSFileNode(source.Path) { NodeImage = image, ExpandedNodeImage = image };
            return true;
        }
    }
}
