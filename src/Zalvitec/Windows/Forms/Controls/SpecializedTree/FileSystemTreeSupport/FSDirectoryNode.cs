/*
 * Builds tree nodes for a directory from either a DirectoryInfo or a Shell32 Folder, and lists its
 * child directories, files and parent as new nodes. Both listings go through GetFileSystemInfo,
 * which chooses a path by the kind of source the base holds. Shell sources are walked with Items()
 * and a per-item converter. DirectoryInfo sources get their children from a lister delegate and
 * turn each child into a node with a builder delegate. Each child found raises OnChildAdded, and
 * the Cancel flag can stop a DirectoryInfo listing part way.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Shell32;
using Zalvitec.Windows.Forms.Utility;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport
{
    public partial class FSDirectoryNode : FSNode
    {
        /// <summary>
        /// Converts one shell item to a node, or returns null to leave that item out of the result.
        /// </summary>
        private delegate FSNode GetFSNodeFromFolderItem(FolderItem fi);
        /// <summary>
        /// Set lazily on the first call to GetChildDirectories and then shared by all instances.
        /// </summary>
        private static GetFSNodeFromFolderItem getfsNodeFromFolderItemOp;

        /// <summary>
        /// Lists a directory's children; a null return means the directory could not be read and
        /// yields no nodes.
        /// </summary>
        private delegate List<FileSystemInfo> GetChildrenFromSource(DirectoryInfo source);
        private static GetChildrenFromSource getChildrenFromSource;

        /// <summary>
        /// Builds a node from a DirectoryInfo, FileInfo or Folder and the images to show; null
        /// leaves that child out.
        /// </summary>
        private delegate FSNode GetFSNode(object source, Bitmap nodeImage, Bitmap expandedNodeImage);
        private static GetFSNodeFromFolderItem getfsNodeOpFromFolderItem;
        private static GetFSNode getfsNodeOpFromInfo;

        /// <summary>
        /// The same small shell icon serves the collapsed and expanded states, and the full path is
        /// both Path and Key, so two nodes for one directory get the same key.
        /// </summary>
        public FSDirectoryNode(DirectoryInfo source)
            : base(source)
        {
            Caption = source.Name;
            Path = source.FullName;
            Key = source.FullName;
            NodeImage = IconExtractor.GetSmallIconImage(source.FullName);
            ExpandedNodeImage = IconExtractor.GetSmallIconImage(source.FullName);
        }

        public FSDirectoryNode(string path)
            : this(new DirectoryInfo(path))
        {
        }

        /// <summary>
        /// Reads the path through Folder2.Self, so the source must be a Folder2 at run time or the
        /// casts throw. Key keeps the shell path even when no directory exists there, while Path is
        /// left empty in that case.
        /// </summary>
        public FSDirectoryNode(Folder source)
            : base(source)
        {
            Caption = source.Title;
            Path = Directory.Exists(((Folder2)SourceFromBase).Self.Path)
                       ? ((Folder2)SourceFromBase).Self.Path
                       : string.Empty;
            Key = ((Folder2)SourceFromBase).Self.Path;
        }

        public override List<FSNode> GetChildDirectories()
        {
            // Includes hidden directories by default.
            return GetChildDirectories(true);
        }

        public override List<FSNode> GetChildDirectories(bool showHiddenFiles)
        {
            // The shell branch of GetFileSystemInfo uses this cached converter, so showHiddenFiles
            // does not filter shell items.
            if (getfsNodeFromFolderItemOp == null)
            {
                getfsNodeFromFolderItemOp = GetNodeFromFolderItem;
            }
            return (GetFileSystemInfo(getfsNodeFromFolderItemOp, delegate(object source, Bitmap nodeImage, Bitmap expandedNodeImage)
            {
                if (source is DirectoryInfo)
                {
                    // Hidden directories are dropped only for DirectoryInfo sources; a null return
                    // keeps the child out of the list.
                    if (!showHiddenFiles)
                    {
                        var fileInfo = (DirectoryInfo)source;
                        if ((fileInfo.Attributes & FileAttributes.Hidden) != 0)
                        {
                            return (null);
                        }

                    }
                    return (new FSDirectoryNode((DirectoryInfo)source) { NodeImage = nodeImage, ExpandedNodeImage = expandedNodeImage });
                }
                if (source is Folder)
                {
                    return (new FSDirectoryNode((Folder)source) { NodeImage = nodeImage, ExpandedNodeImage = expandedNodeImage });
                }
                // Any other source type yields no node.
                return (null);
            }, delegate(DirectoryInfo source)
            {
                var children = new List<FileSystemInfo>();
                try
                {
                    // A directory that no longer exists gives an empty list, not null.
                    DirectoryInfo[] directories = source.Exists ? source.GetDirectories() : null;

                    if (directories != null)
                        children.AddRange(directories);
                }
                catch (DirectoryNotFoundException)
                {
                    //connection problems/dissapears etc. just return a next node as "non-existent"
                    return (null);
                }
                catch (UnauthorizedAccessException)
                {
                    // Returning null rather than throwing makes GetFileSystemInfo return an empty
                    // list for an unreadable directory.
                    return (null);
                }
                return (children);
            }));
        }

        public override List<FSNode> GetFiles()
        {
            return (GetFileSystemInfo(delegate(FolderItem childFolderItem)
            {
                FSFileNode node;
                // Only items that are not folders, are backed by the file system and convert to
                // FSFileNode become file nodes; everything else is skipped.
                if (!childFolderItem.IsFolder && childFolderItem.IsFileSystem && FSNodeSupport.TryConvertToFSFileNode(childFolderItem, out node))
                {
                    return (node);
                }
                return (null);
            }, delegate(object source, Bitmap nodeImage, Bitmap expandedNodeImage)
            {
                // Children here come only from the file lister below, so the source is always a
                // FileInfo.
                return (new FSFileNode((FileInfo)source) { NodeImage = nodeImage, ExpandedNodeImage = expandedNodeImage });
            }, delegate(DirectoryInfo source)
            {
                var children = new List<FileSystemInfo>();

                FileInfo[] filesArray;
                try
                {
                    // Any failure, such as access being refused, is treated as no files.
                    filesArray = source.GetFiles();
                }
                catch
                {
                    filesArray = null;
                }

                if (filesArray != null)
                {
                    foreach (var child in filesArray)
                    {
                        // A cancel during copying empties the list, so a cancelled listing returns
                        // no files at all rather than a partial set.
                        if (Cancel)
                        {
                            children.Clear();
                            break;
                        }

                        children.Add(child);
                    }
                }
                return (children);
            }));
        }

        public override FSNode GetParent()
        {
            var di = SourceFromBase as DirectoryInfo;
            if (di != null)
            {
                // A parent is returned only if it still exists; a drive root has no parent and
                // gives null.
                if ((di.Parent != null) && (di.Parent.Exists))
                {
                    return (new FSDirectoryNode(di.Parent));
                }
            }
            else
            {
                var fi = SourceFromBase as Folder;
                if (fi != null)
                {
                    // For shell folders, a null ParentFolder gives a null result.
                    if (fi.ParentFolder != null)
                    {
                        return (new FSDirectoryNode(fi.ParentFolder));
                    }
                }
            }
            return (null);
        }

        public override bool PhysicallyExists()
        {
            // Shell folders count as existing only when Self.Path names a disk directory; any
            // error, including a failed Folder2 cast, reads as false.
            if (SourceFromBase is Folder)
            {
                try
                {
                    return (Directory.Exists(((Folder2)SourceFromBase).Self.Path));
                }
                catch (Exception)
                {
                    return (false);
                }
            }

            return (base.PhysicallyExists());
        }

        /// <summary>
        /// The getfsNodeOpFromInfo parameter hides the static field of the same name, so the
        /// caller's builder is the one used.
        /// </summary>
        private List<FSNode> GetFileSystemInfo(GetFSNodeFromFolderItem getFsNodeOp, GetFSNode getfsNodeOpFromInfo, GetChildrenFromSource getChildrenOp)
        {
            var childList = new List<FSNode>();

            // No source gives an empty list.
            if (SourceFromBase == null)
                return (childList);

            // && binds tighter than ||, so this matches a FolderItem that is a folder, or any
            // Folder. A FolderItem that is not a folder fails both tests and returns an empty
            // list.
            if (SourceFromBase is FolderItem && ((FolderItem)SourceFromBase).IsFolder || SourceFromBase is Folder)
            {
                var fi = SourceFromBase is FolderItem ? (Folder)((FolderItem)SourceFromBase).GetFolder : (Folder)SourceFromBase;
                // Shell children are added without setting Parent and without checking Cancel.
                foreach (FolderItem childFolderItem in fi.Items())
                {
                    FSNode node = getFsNodeOp(childFolderItem);
                    if (node != null)
                    {
                        childList.Add(node);
                        OnChildAdded(node);
                    }
                }
            }
            else if (SourceFromBase is DirectoryInfo)
            {
                List<FileSystemInfo> cil = getChildrenOp((DirectoryInfo)SourceFromBase);
                if (cil != null)
                {
                    foreach (FileSystemInfo childInfo in cil)
                    {
                        // One bitmap serves as both the collapsed and the expanded image.
                        var nodeImage = IconExtractor.GetSmallIconImage(childInfo.FullName);
                        FSNode node = getfsNodeOpFromInfo(childInfo, nodeImage, nodeImage);

                        if (node != null)
                        {
                            node.Parent = this;
                            childList.Add(node);
                            // The cancel check comes after the node is added, so the node that
                            // sees the cancel stays in the list but gets no OnChildAdded.
                            if (Cancel)
                            {
                                break;
                            }
                            OnChildAdded(node);
                        }
                    }
                }
            }
            return (childList);
        }
    }
}
