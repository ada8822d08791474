using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport
{
    /// <summary>
    /// A folder of a mounted virtual machine (file-level restore): before its children are read it raises
    /// <see cref="Mount"/>, so that the disk or volume behind it gets mounted; its child folders show
    /// <see cref="ChildImage"/>.
    /// </summary>
    public class FSVirtualMachineNode : FSDirectoryNode
    {
        public event EventHandler Mount;

        public FSVirtualMachineNode(string path)
            : base(new DirectoryInfo(path))
        {
            Path = path;
            Key = path;
        }

        /// <summary>The image of the child folders (disks, volumes).</summary>
        public Bitmap ChildImage { get; set; }

        public override List<FSNode> GetChildDirectories(bool showHiddenFiles)
        {
            if (Mount != null)
                Mount(this, EventArgs.Empty);

            var children = new List<FSNode>();
            var source = new DirectoryInfo(Path);
            if (!source.Exists)
                return children;

            foreach (DirectoryInfo directory in source.GetDirectories())
            {
                if (!showHiddenFiles && (directory.Attributes & FileAttributes.Hidden) != 0)
                    continue;
                Bitmap image = ChildImage ?? Utility.IconExtractor.GetSmallIconImage(directory.FullName);
                var node = new FSVirtualMachineNode(directory.FullName)
                {
                    Caption = directory.Name,
                    NodeImage = image,
                    ExpandedNodeImage = image,
                    Parent = this
                };
                children.Add(node);
                OnChildAdded(node);
                if (Cancel)
                    break;
            }
            return children;
        }
    }
}
