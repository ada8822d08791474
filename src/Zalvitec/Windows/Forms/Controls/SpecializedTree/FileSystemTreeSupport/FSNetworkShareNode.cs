using System.IO;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport
{
    /// <summary>A share of a network machine (\\server\share): a directory node with what is known of its permission.</summary>
    public class FSNetworkShareNode : FSDirectoryNode
    {
        public enum PermissionType
        {
            Unknown,
            Allowed,
            Denied
        }

        public FSNetworkShareNode(string path, PermissionType permission)
            : base(new DirectoryInfo(path))
        {
            Permission = permission;
            Path = path;
            Key = path;
            Caption = System.IO.Path.GetFileName(path.TrimEnd('\\', '/'));
        }

        public PermissionType Permission { get; set; }
    }
}
