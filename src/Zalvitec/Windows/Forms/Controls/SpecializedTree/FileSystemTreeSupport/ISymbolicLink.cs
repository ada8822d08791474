namespace Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport
{
    /// <summary>A node shown under a name that is not its real path (the Desktop, its special folders, links).</summary>
    public interface ISymbolicLink
    {
        string FakePath { get; }
    }
}
