using System.IO;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport
{
    /// <summary>A real directory shown through a link (e.g. a folder on the Desktop).</summary>
    public class FSSymbolicDirectory : FSDirectoryNode, ISymbolicLink
    {
        private readonly string _fakePath;

        public FSSymbolicDirectory(DirectoryInfo source, string fakePath)
            : base(source)
        {
            _fakePath = fakePath;
        }

        public string FakePath
        {
            get { return _fakePath; }
        }
    }
}
