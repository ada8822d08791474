using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport
{
    /// <summary>
    /// A node of the file-system tree / list: a caption, a path (also its key), its images and the thing it stands for
    /// (<see cref="SourceFromBase"/>: a DirectoryInfo, FileInfo, Shell32 folder ...). Filling children raises
    /// ChildAddStart, ChildAdded for each child and ChildAddEnds, so that views can show them as they come.
    /// </summary>
    public class FSNode : IDisposable
    {
        public class NodeEventArgs : EventArgs
        {
            public NodeEventArgs(FSNode node)
            {
                Node = node;
            }

            public FSNode Node { get; private set; }
        }

        public class ChildAddedEventArgs : EventArgs
        {
            public ChildAddedEventArgs(FSNode parent, FSNode childAdded)
            {
                Parent = parent;
                ChildAdded = childAdded;
            }

            public FSNode Parent { get; private set; }

            public FSNode ChildAdded { get; private set; }
        }

        public event EventHandler<NodeEventArgs> ChildAddStart;
        public event EventHandler<ChildAddedEventArgs> ChildAdded;
        public event EventHandler<NodeEventArgs> ChildAddEnds;

        public FSNode()
        {
            Caption = string.Empty;
            Path = string.Empty;
            Key = string.Empty;
        }

        public FSNode(object source)
            : this()
        {
            SourceFromBase = source;
        }

        /// <summary>What the node stands for (DirectoryInfo, FileInfo, a Shell32 folder or item ...).</summary>
        public object SourceFromBase { get; protected set; }

        public string Caption { get; set; }

        public string Path { get; set; }

        public string Key { get; set; }

        public Bitmap NodeImage { get; set; }

        public Bitmap ExpandedNodeImage { get; set; }

        public FSNode Parent { get; set; }

        /// <summary>Set to stop filling the children.</summary>
        public bool Cancel { get; set; }

        public object Tag { get; set; }

        public bool IsDisposed { get; private set; }

        public virtual List<FSNode> GetChildDirectories()
        {
            return new List<FSNode>();
        }

        public virtual List<FSNode> GetChildDirectories(bool showHiddenFiles)
        {
            return GetChildDirectories();
        }

        public virtual List<FSNode> GetFiles()
        {
            return new List<FSNode>();
        }

        /// <summary>The child directories, then the files, with the Child* events raised around them.</summary>
        public virtual List<FSNode> GetAllChildren()
        {
            OnChildAddStart();
            var children = new List<FSNode>(GetChildDirectories());
            if (!Cancel)
                children.AddRange(GetFiles());
            OnChildAddEnds();
            return children;
        }

        /// <summary>Reads the child directories (raising the Child* events); run on a worker thread.</summary>
        public void ASyncGetDirectoryChildren()
        {
            OnChildAddStart();
            GetChildDirectories();
            OnChildAddEnds();
        }

        /// <summary>Reads all the children (raising the Child* events); run on a worker thread.</summary>
        public void ASyncGetAllChildren()
        {
            GetAllChildren();
        }

        public virtual FSNode GetParent()
        {
            return Parent;
        }

        public virtual bool PhysicallyExists()
        {
            if (SourceFromBase is FileSystemInfo)
            {
                ((FileSystemInfo)SourceFromBase).Refresh();
                return ((FileSystemInfo)SourceFromBase).Exists;
            }
            return System.IO.Directory.Exists(Path) || System.IO.File.Exists(Path);
        }

        public virtual FileSystemInfo ToFileSystemInfo()
        {
            if (SourceFromBase is FileSystemInfo)
                return (FileSystemInfo)SourceFromBase;
            if (System.IO.File.Exists(Path))
                return new FileInfo(Path);
            return new DirectoryInfo(Path);
        }

        /// <summary>The type shown in the list: "XYZ File" from the extension ("File" without one).</summary>
        public virtual string GetFileType()
        {
            string extension = System.IO.Path.GetExtension(Path ?? string.Empty);
            return string.IsNullOrEmpty(extension) ? "File" : extension.TrimStart('.').ToUpperInvariant() + " File";
        }

        /// <summary>The attributes shown in the list, as Explorer shows them (R, H, S, A, C, E).</summary>
        public virtual string GetAttributeDisplayString()
        {
            FileSystemInfo info = ToFileSystemInfo();
            if (info == null || !info.Exists)
                return string.Empty;
            FileAttributes attributes = info.Attributes;
            var text = new System.Text.StringBuilder();
            if ((attributes & FileAttributes.ReadOnly) != 0) text.Append('R');
            if ((attributes & FileAttributes.Hidden) != 0) text.Append('H');
            if ((attributes & FileAttributes.System) != 0) text.Append('S');
            if ((attributes & FileAttributes.Archive) != 0) text.Append('A');
            if ((attributes & FileAttributes.Compressed) != 0) text.Append('C');
            if ((attributes & FileAttributes.Encrypted) != 0) text.Append('E');
            return text.ToString();
        }

        protected virtual void OnChildAddStart()
        {
            Cancel = false;
            if (ChildAddStart != null)
                ChildAddStart(this, new NodeEventArgs(this));
        }

        protected virtual void OnChildAdded(FSNode child)
        {
            if (child.Parent == null)
                child.Parent = this;
            if (ChildAdded != null)
                ChildAdded(this, new ChildAddedEventArgs(this, child));
        }

        protected virtual void OnChildAddEnds()
        {
            if (ChildAddEnds != null)
                ChildAddEnds(this, new NodeEventArgs(this));
        }

        public override string ToString()
        {
            return Caption;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (IsDisposed)
                return;
            IsDisposed = true;
            Cancel = true;
            ChildAddStart = null;
            ChildAdded = null;
            ChildAddEnds = null;
        }
    }
}
