/*
 * Wraps a Shell32 folder as a directory node, like its base, and also keeps a second path given at
 * construction, readable through FakePath for ISymbolicLink.
 */
using Shell32;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport
{
    public class FSDesktopSpecialDirectoryNode : FSDirectoryNode, ISymbolicLink
    {
        private readonly string _fakePath;

        public string FakePath
        {
            get { return _fakePath; }
        }

        public FSDesktopSpecialDirectoryNode(Shell32.Folder source, string fakePath)
            : base(source)
        {
            _fakePath = fakePath;
        }
    }
}
