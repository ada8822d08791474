namespace Zalvitec.Windows.Forms.Controls.SpecializedTree
{
    /// <summary>How the tree and the list of a file-system view are split.</summary>
    public enum FSViewOrientation
    {
        Horizontal,
        Vertical,
        HorizontalSplit = Horizontal
    }

    /// <summary>What a file-system view shows: the list, the tree and the list, or the tree.</summary>
    public enum FSViewDisplayStyle
    {
        ListView,
        SplitView,
        TreeView,
        List = ListView,
        Tree = SplitView, // the folder tree with its list of the selected folder's files (the file-level restore source)
        ShowFilesAndFolders = SplitView,
        ExplorerBrowser = SplitView
    }
}

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport
{
    /// <summary>A part of a file-system view (the view, its tree, its address bar).</summary>
    public interface IFileSystemViewComponent
    {
    }

    /// <summary>What a file copy callback asks the copy to do next.</summary>
    public enum CopyFileCallbackAction
    {
        Continue = 0,
        Cancel = 1,
        Stop = 2,
        Quiet = 3
    }
}
