using Shell32;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport
{
    public partial class FSDirectoryNode
    {
        /// <summary>The node of a Shell32 item that is a folder (null for anything else).</summary>
        private static FSNode GetNodeFromFolderItem(FolderItem folderItem)
        {
            FSDirectoryNode node;
            return FSNodeSupport.TryConvertToFSDirectoryNode(folderItem, out node) ? node : null;
        }
    }
}
