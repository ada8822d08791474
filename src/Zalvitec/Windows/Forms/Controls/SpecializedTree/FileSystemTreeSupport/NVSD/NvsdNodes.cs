using System;
using System.Collections.Generic;
using System.Drawing;
using Zalvitec.NVSD;
using Zalvitec.Windows.Forms.Utility;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.NVSD
{
    /// <summary>A node of a save point on an NVSD server (file-level restore from NVSD): its entity and its server.</summary>
    public abstract class NvsdNode : FSNode
    {
        protected NvsdNode(NvsdServer server, NvsdFileSystemEntity entity)
            : base(entity)
        {
            Server = server;
            Entity = entity;
            if (entity != null)
            {
                Caption = entity.Name;
                Path = entity.FullName;
                Key = entity.FullName;
            }
        }

        public NvsdServer Server { get; private set; }

        public NvsdFileSystemEntity Entity { get; private set; }

        /// <summary>Copies the item from the server to the local <paramref name="destinationPath"/>.</summary>
        public virtual void Restore(string destinationPath)
        {
            Server.Restore(Entity, System.IO.Path.GetDirectoryName(destinationPath));
        }

        public override bool PhysicallyExists()
        {
            return true;
        }
    }

    /// <summary>A folder on the NVSD server.</summary>
    public class NvsdDirectoryNode : NvsdNode
    {
        public NvsdDirectoryNode(NvsdServer server, NvsdFolder folder)
            : base(server, folder)
        {
            NodeImage = IconExtractor.GetSmallIconImage(System.IO.Path.GetTempPath());
            ExpandedNodeImage = NodeImage;
        }

        /// <summary>A fresh node for the same folder (its own events and children).</summary>
        public NvsdDirectoryNode(NvsdDirectoryNode source)
            : base(source.Server, source.Entity)
        {
            Caption = source.Caption;
            Path = source.Path;
            Key = source.Key;
            NodeImage = source.NodeImage;
            ExpandedNodeImage = source.ExpandedNodeImage;
            Parent = source.Parent;
        }

        public override List<FSNode> GetChildDirectories()
        {
            return GetChildren(true);
        }

        public override List<FSNode> GetFiles()
        {
            return GetChildren(false);
        }

        private List<FSNode> GetChildren(bool folders)
        {
            var children = new List<FSNode>();
            foreach (NvsdFileSystemEntity entity in Server.GetChildren(Path, true))
            {
                if (Cancel)
                    break;
                NvsdNode node;
                if (entity is NvsdFolder && folders)
                    node = new NvsdDirectoryNode(Server, (NvsdFolder)entity);
                else if (entity is NvsdFile && !folders)
                    node = new NvsdFileNode(Server, (NvsdFile)entity);
                else
                    continue;
                node.Parent = this;
                children.Add(node);
                OnChildAdded(node);
            }
            return children;
        }
    }

    /// <summary>A file on the NVSD server.</summary>
    public class NvsdFileNode : NvsdNode
    {
        public NvsdFileNode(NvsdServer server, NvsdFile file)
            : base(server, file)
        {
            NodeImage = IconExtractor.GetSmallIconImage(file.FullName);
            ExpandedNodeImage = NodeImage;
        }

        public string Size
        {
            get { return ((NvsdFile)Entity).Size; }
        }

        public DateTime? LastModifiedTime
        {
            get { return ((NvsdFile)Entity).LastModifiedTime; }
        }
    }

    /// <summary>The root of a virtual machine's save point on the NVSD server: the folder of its metadata.</summary>
    public class NvsdVmNode : NvsdDirectoryNode
    {
        public NvsdVmNode(NvsdServer server, string metadataPath, string vmName)
            : base(server, new NvsdFolder { Name = vmName, FullName = metadataPath })
        {
        }
    }
}
